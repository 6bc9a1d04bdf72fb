/*
 * Typed FairyGUI binding for a popup with a background, close and confirm buttons, a title, a
 * rich-text content field and a group.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class UnlockedSlotPopupWindow : GComponent
	{
		public GImage background;

		public GButton closeButton;

		public GTextField titleLabel;

		public GRichTextField contentLabel;

		public GButton confirmButton;

		public GGroup mainGruop;

		public const string URL = "ui://i5c3g3lsm1watadipg";

		public UnlockedSlotPopupWindow()
		{
		}

		public static UnlockedSlotPopupWindow CreateInstance()
		{
			return (UnlockedSlotPopupWindow)UIPackage.CreateObject("EducationUI", "UnlockedSlotPopupWindow");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GImage)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			titleLabel = (GTextField)GetChildAt(2);
			contentLabel = (GRichTextField)GetChildAt(3);
			confirmButton = (GButton)GetChildAt(4);
			// Children 0 to 5 are bound in order, and because the two buttons share a type,
			// swapping them in the editor would go unnoticed by the casts.
			mainGruop = (GGroup)GetChildAt(5);
		}
	}
}
