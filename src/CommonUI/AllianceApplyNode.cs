/*
 * Binds an alliance application dialog: a background, an image, and confirm and close buttons at
 * children 0 to 3, a text input at 5 and the group at 6. Child 4 has no field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AllianceApplyNode : GComponent
	{
		public CommonAlertNode background;
		public GImage popbg;
		public AlertConfirmButton confirmButton;
		public GButton closeButton;
		public GTextInput applyDesLabel;
		public GGroup mainGroup;
		public const string URL = "ui://qplaitbvgof3tab2";

		public static AllianceApplyNode CreateInstance()
		{
			return (AllianceApplyNode)UIPackage.CreateObject("CommonUI", "AllianceApplyNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (CommonAlertNode)GetChildAt(0);
			popbg = (GImage)GetChildAt(1);
			confirmButton = (AlertConfirmButton)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			// applyDesLabel is a GTextInput, so its text property holds what the user typed.
			applyDesLabel = (GTextInput)GetChildAt(5);
			mainGroup = (GGroup)GetChildAt(6);
		}
	}
}
