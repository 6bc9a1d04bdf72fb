/*
 * Wraps the ChampionSettlementRewardNode item of the ChampionBoardUI package in typed fields.
 * CreateInstance builds it from the package, and FairyGUI then runs ConstructFromXML. That method
 * caches the first controller and children 0 to 11 by display-list position, so the fields stay
 * null until it has run.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace ChampionBoardUI
{
	public class ChampionSettlementRewardNode : GComponent
	{
		public Controller rankStatus;
		public GLabel background;
		public GImage ContentBackground;
		public GImage rewardBg;
		public GButton closeButton;
		public GTextField promptInfo;
		public GButton okButton;
		public GLoader rankIcon;
		public GTextField rankLabel;
		public GTextField infoLabel;
		public GList rewardsList;
		public GTextField rewardLabel;
		public GGroup mainGroup;
		public const string URL = "ui://nqyh9sctmjf4t";

		public static ChampionSettlementRewardNode CreateInstance()
		{
			// The cast holds only if this class was registered for URL through UIObjectFactory
			// before this call.
			return (ChampionSettlementRewardNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionSettlementRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			rankStatus = GetControllerAt(0);
			background = (GLabel)GetChildAt(0);
			ContentBackground = (GImage)GetChildAt(1);
			rewardBg = (GImage)GetChildAt(2);
			closeButton = (GButton)GetChildAt(3);
			promptInfo = (GTextField)GetChildAt(4);
			okButton = (GButton)GetChildAt(5);
			rankIcon = (GLoader)GetChildAt(6);
			rankLabel = (GTextField)GetChildAt(7);
			infoLabel = (GTextField)GetChildAt(8);
			rewardsList = (GList)GetChildAt(9);
			rewardLabel = (GTextField)GetChildAt(10);
			mainGroup = (GGroup)GetChildAt(11);
		}
	}
}
