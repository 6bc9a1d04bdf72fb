/*
 * Maps every LeagueUI item URL listed here to its class through UIObjectFactory. BindAll must run
 * before these items are created, because parents such as LeagueMainNode and LeagueNode cast their
 * children to these types while they are being built.
 */
namespace LeagueUI
{
	public class LeagueUIBinder
	{
		public static void BindAll()
		{
			// Items without a URL constant in reach are registered by literal strings, and each
			// must match its package item exactly.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://085xc59t5vgh9z", typeof(LeagueSegmentInfoCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://085xc59t9jbcp", typeof(LeagueDefenseLogCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueAllSegmentsNode.URL, typeof(LeagueAllSegmentsNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueBattleButton.URL, typeof(LeagueBattleButton));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueMainNode.URL, typeof(LeagueMainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://085xc59tpg2og", typeof(LeagueTopBarNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueTopBarRewardNode.URL, typeof(LeagueTopBarRewardNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://085xc59tpg2oj", typeof(LeagueRewardNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://085xc59tpg2ok", typeof(LeagueInfoNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://085xc59tpg2om", typeof(LeagueBattleCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueBadgeNode.URL, typeof(LeagueBadgeNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueNode.URL, typeof(LeagueNode));
			// BattleButton and LeagueBattleButton are registered separately: one derives from
			// GComponent, the other from GButton.
			FairyGUI.UIObjectFactory.SetPackageItemExtension(BattleButton.URL, typeof(BattleButton));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueObtainNode.URL, typeof(LeagueObtainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueDefenseLogNode.URL, typeof(LeagueDefenseLogNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueGetRewardMainNode.URL, typeof(LeagueGetRewardMainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(LeagueCongratulationNode.URL, typeof(LeagueCongratulationNode));
		}
	}
}
