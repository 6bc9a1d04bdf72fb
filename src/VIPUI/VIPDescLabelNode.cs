/*
 * Shows how many more VIP points are needed and the icon of the level they unlock. The count is
 * the gap between the next and current score, and the icon is the next level unless the player is
 * already at the maximum.
 */
namespace VIPUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	using UnityEngine;

	public class VIPDescLabelNode : GComponent
	{
		public GRichTextField descLabel;
		public GButton vipNode;
		private const string bucksIcon = "<img src='ui://CommonUI/DollarIcon' width='120' height='120'/>";

		public const string URL = "ui://rp2ll7lbh7sk7";

		public VIPDescLabelNode()
		{
		}
		
		public void reload(VipScoreData data)
		{
			// Clamped at 0 so that a score past the threshold never shows a negative count. The
			// same number fills both the bucks slot and the points slot.
			int pointsNeeded = Mathf.Max(0, data.NextScore - data.CurrentScore);
			descLabel.text = string.Format(Common.LocalizedStringForKey("Buy {0} {1} or {2} vip points to"), pointsNeeded, bucksIcon, pointsNeeded);
			int level = data.Level;
			// For example, level 3 with a maximum of 10 shows the level-4 icon, and level 10 shows
			// 10.
			int iconLevel = (level == data.ConfigData.MaxLevel) ? level : (level + 1);
			var vipIconNode = vipNode as CommonUI.VipIconNode;
			vipIconNode.reload(iconLevel);
		}

		public static VIPDescLabelNode CreateInstance()
		{
			return (VIPDescLabelNode)UIPackage.CreateObject("VIPUI", nameof(VIPDescLabelNode));
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			descLabel = (GRichTextField)GetChildAt(0);
			vipNode = (GButton)GetChildAt(1);
		}
	}
}
