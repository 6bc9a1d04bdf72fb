/*
 * Caches the parts of an alliance mail form: a background, two images, prompt texts, confirm and
 * close buttons, and two GTextInput fields for title and content. The content input sits at child
 * 6 and the title input at child 9, with 7 and 8 unbound, so the fields are not declared in index
 * order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AllianceEmailNode : GComponent
	{
		public CommonAlertNode background;
		public GImage popbg;
		public GImage popbg1;
		public GTextField titlePromptLabel;
		public AlertConfirmButton confirmButton;
		public GButton closeButton;
		public GTextInput contentLabel;
		public GTextInput titleLabel;
		public GTextField contentPromptLabel;
		public GGroup mainGroup;
		public const string URL = "ui://qplaitbvfxjxtaay";

		public static AllianceEmailNode CreateInstance()
		{
			return (AllianceEmailNode)UIPackage.CreateObject("CommonUI", "AllianceEmailNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (CommonAlertNode)GetChildAt(0);
			popbg = (GImage)GetChildAt(1);
			popbg1 = (GImage)GetChildAt(2);
			titlePromptLabel = (GTextField)GetChildAt(3);
			confirmButton = (AlertConfirmButton)GetChildAt(4);
			closeButton = (GButton)GetChildAt(5);
			contentLabel = (GTextInput)GetChildAt(6);
			titleLabel = (GTextInput)GetChildAt(9);
			contentPromptLabel = (GTextField)GetChildAt(10);
			mainGroup = (GGroup)GetChildAt(11);
		}
	}
}
