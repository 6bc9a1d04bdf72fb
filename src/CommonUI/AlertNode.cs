/*
 * Wraps only an AlertContentNode at child index 0, so callers reach the alert's buttons through
 * contentNode.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertNode : GComponent
	{
		public AlertContentNode contentNode;
		public const string URL = "ui://qplaitbvg7oo0";

		public static AlertNode CreateInstance()
		{
			return (AlertNode)UIPackage.CreateObject("CommonUI", "AlertNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			contentNode = (AlertContentNode)GetChildAt(0);
		}
	}
}
