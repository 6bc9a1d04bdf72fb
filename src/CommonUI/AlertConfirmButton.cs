/*
 * Exposes the confirm button's first controller, inner button and two text fields at children 0, 2
 * and 4, while children 1 and 3 have no field.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertConfirmButton : GButton
	{
		public Controller status;
		public GButton bg;
		public GTextField unlockLabel;
		public GTextField costLabel;
		public const string URL = "ui://qplaitbvpfu211";

		public static AlertConfirmButton CreateInstance()
		{
			return (AlertConfirmButton)UIPackage.CreateObject("CommonUI", "AlertConfirmButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			bg = (GButton)GetChildAt(0);
			unlockLabel = (GTextField)GetChildAt(2);
			costLabel = (GTextField)GetChildAt(4);
		}
	}
}
