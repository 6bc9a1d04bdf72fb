/*
 * Binds an alert body made of the first controller, a CommonAlertNode background, rich text
 * content, and confirm and cancel buttons at children 0 to 3. AlertNode embeds this component as
 * its only field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertContentNode : GComponent
	{
		public Controller status;
		public CommonAlertNode background;
		public GRichTextField contentLabel;
		public AlertConfirmButton confirmButton;
		public AlertCancelButton cancelButton;
		public const string URL = "ui://qplaitbvm5umta7d";

		public static AlertContentNode CreateInstance()
		{
			return (AlertContentNode)UIPackage.CreateObject("CommonUI", "AlertContentNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			background = (CommonAlertNode)GetChildAt(0);
			contentLabel = (GRichTextField)GetChildAt(1);
			confirmButton = (AlertConfirmButton)GetChildAt(2);
			cancelButton = (AlertCancelButton)GetChildAt(3);
		}
	}
}
