/*
 * Binds the layout of the welcome mail panel to typed fields. CreateInstance builds the panel from
 * the EmailUI package, and ConstructFromXML casts controller 0 and the children by index into
 * those fields. The class attaches no handlers and sets no text of its own.
 */
using FairyGUI;
using DG.Tweening;
using UnityEngine;

namespace EmailUI
{
	/// <summary>
	/// EmailWelcomeNode
	/// </summary>
	public class EmailWelcomeNode : GComponent
	{
		public Controller status;
		public GComponent dollarNode;
		public GImage background;
		public GImage line1;
		public GImage line2;
		public GImage line3;
		public GImage line4;
		public GImage line5;
		public GImage line6;
		public GImage line7;
		public GTextField title1;
		public GLabel richTitle1;
		public GLabel richTitle2;
		public GLabel richTitle3;
		public GGroup group;
		public GTextField title;
		public InstagramButton instagramFollowBtn;
		public GButton closeButton;
		public FacebookButton facebookLikeBtn;
		public GGroup facebookLikeGroup;
		public const string URL = "ui://4okvlew2he287";

		public EmailWelcomeNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public static EmailWelcomeNode CreateInstance()
		{
			return (EmailWelcomeNode)UIPackage.CreateObject("EmailUI", "EmailWelcomeNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Each cast depends on the child order in the package, so a reordered layout makes
			// these casts fail during construction.
			status = GetControllerAt(0);
			dollarNode = (GComponent)GetChildAt(0);
			background = (GImage)GetChildAt(1);
			line1 = (GImage)GetChildAt(2);
			line2 = (GImage)GetChildAt(3);
			line3 = (GImage)GetChildAt(4);
			line4 = (GImage)GetChildAt(5);
			line5 = (GImage)GetChildAt(6);
			line6 = (GImage)GetChildAt(7);
			line7 = (GImage)GetChildAt(8);
			title1 = (GTextField)GetChildAt(9);
			richTitle1 = (GLabel)GetChildAt(10);
			richTitle2 = (GLabel)GetChildAt(11);
			richTitle3 = (GLabel)GetChildAt(12);
			group = (GGroup)GetChildAt(13);
			title = (GTextField)GetChildAt(14);
			instagramFollowBtn = (InstagramButton)GetChildAt(15);
			closeButton = (GButton)GetChildAt(16);
			facebookLikeBtn = (FacebookButton)GetChildAt(17);
			// Child 18 is left unbound, and the last field takes child 19.
			facebookLikeGroup = (GGroup)GetChildAt(19);
		}
	}
}
