/*
 * Holds typed handles to a confirm dialog's background, its cancel and confirm buttons, its text
 * and arrow, plus the group at child 5. The button casts require the AlertCancelButton and
 * AlertConfirmButton extensions to be registered before creation.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertConfirmNode : GComponent
	{
		public GImage background;
		public AlertCancelButton cancelButton;
		public AlertConfirmButton sureButton;
		public GTextField contentLabel;
		public GImage arrowIcon;
		public GGroup alert;
		public const string URL = "ui://qplaitbvc19017";

		public static AlertConfirmNode CreateInstance()
		{
			return (AlertConfirmNode)UIPackage.CreateObject("CommonUI", "AlertConfirmNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GImage)GetChildAt(0);
			cancelButton = (AlertCancelButton)GetChildAt(1);
			sureButton = (AlertConfirmButton)GetChildAt(2);
			contentLabel = (GTextField)GetChildAt(3);
			arrowIcon = (GImage)GetChildAt(4);
			alert = (GGroup)GetChildAt(5);
		}
	}
}
