/*
 * Wraps one AlerSellCellNode at child 0 along with the first controller, so the sell cell's fields
 * are reached through cellNode.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertSellNode : GComponent
	{
		public Controller status;
		public AlerSellCellNode cellNode;
		public const string URL = "ui://qplaitbvlkedta9g";

		public static AlertSellNode CreateInstance()
		{
			return (AlertSellNode)UIPackage.CreateObject("CommonUI", "AlertSellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			cellNode = (AlerSellCellNode)GetChildAt(0);
		}
	}
}
