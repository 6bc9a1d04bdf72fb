/*
 * Caches a popup's CommonAlertNode background, close button, rich text content, AlertConfirmButton
 * and the group mainGruop at children 0 to 4, in that order.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertSurePopupNode : GComponent
	{
		public CommonAlertNode background;
		public GButton closeButton;
		public GRichTextField contentLabel;
		public AlertConfirmButton confirmButton;
		public GGroup mainGruop;
		public const string URL = "ui://qplaitbvpfu212";

		public static AlertSurePopupNode CreateInstance()
		{
			return (AlertSurePopupNode)UIPackage.CreateObject("CommonUI", "AlertSurePopupNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (CommonAlertNode)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			contentLabel = (GRichTextField)GetChildAt(2);
			confirmButton = (AlertConfirmButton)GetChildAt(3);
			mainGruop = (GGroup)GetChildAt(4);
		}
	}
}
