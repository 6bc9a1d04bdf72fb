/*
 * A GButton subclass whose first controller and inner GButton background at child 0 are cached by
 * ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertCancelButton : GButton
	{
		public Controller status;
		public GButton background;
		public const string URL = "ui://qplaitbvm3bp1c";

		public static AlertCancelButton CreateInstance()
		{
			return (AlertCancelButton)UIPackage.CreateObject("CommonUI", "AlertCancelButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			background = (GButton)GetChildAt(0);
		}
	}
}
