/*
 * Wraps a single CommonAlertNode at child index 0 and gives callers a typed handle to it after
 * ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertBackgroundNode : GComponent
	{
		public CommonAlertNode background;
		public const string URL = "ui://qplaitbv95gmtacw";

		public static AlertBackgroundNode CreateInstance()
		{
			return (AlertBackgroundNode)UIPackage.CreateObject("CommonUI", "AlertBackgroundNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (CommonAlertNode)GetChildAt(0);
		}
	}
}
