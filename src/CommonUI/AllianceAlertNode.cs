/*
 * Caches an alliance alert's first controller and children 0 to 5. noButton and confirmButton are
 * both cast to AlertConfirmButton, while okButton is cast to AlertCancelButton, so each cast must
 * match the type created at that index.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AllianceAlertNode : GComponent
	{
		public Controller status;
		public CommonAlertNode background;
		public GTextField desLabel;
		public AlertConfirmButton noButton;
		public AlertCancelButton okButton;
		public AlertConfirmButton confirmButton;
		public GGroup mainGroup;
		public const string URL = "ui://qplaitbv7rw5tab0";

		public static AllianceAlertNode CreateInstance()
		{
			return (AllianceAlertNode)UIPackage.CreateObject("CommonUI", "AllianceAlertNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			background = (CommonAlertNode)GetChildAt(0);
			desLabel = (GTextField)GetChildAt(1);
			noButton = (AlertConfirmButton)GetChildAt(2);
			okButton = (AlertCancelButton)GetChildAt(3);
			confirmButton = (AlertConfirmButton)GetChildAt(4);
			mainGroup = (GGroup)GetChildAt(5);
		}
	}
}
