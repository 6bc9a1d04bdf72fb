/*
 * Maps a reward cell's three children (title text, icon loader and count text) to fields in index
 * order 0 to 2 during ConstructFromXML.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
	public class AlertRewardCellNode : GComponent
	{
		public GTextField title;
		public GLoader icon;
		public GTextField countLabel;
		public const string URL = "ui://qplaitbvmb18ta7m";

		public static AlertRewardCellNode CreateInstance()
		{
			return (AlertRewardCellNode)UIPackage.CreateObject("CommonUI", "AlertRewardCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			title = (GTextField)GetChildAt(0);
			icon = (GLoader)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
		}
	}
}
