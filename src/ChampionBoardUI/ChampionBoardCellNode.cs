/*
 * Renders one row of the cup-rank board from a CupRankUserData: avatar, name with friend state,
 * power, cup count, rank text and icon, and a background page. reload keeps the row in
 * _cupRankUserData, and the mask click handler uses it to visit that player. Only rows for other
 * players get that handler. RankingCommon picks the rank icon page and the background page, and
 * the length argument goes to the background choice.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using CommonUI;


namespace ChampionBoardUI
{
	public class ChampionBoardCellNode : GButton
	{
		private CupRankUserData _cupRankUserData;

		public Controller bgStatus;
		public Controller rankStatus;
		public GLoader bg;
		public ChampionCupNode cupNode;
		public GLabel rankNameNode;
		public GLoader rankIcon;
		public GTextField rankLabel;
		public GGroup topGroup;
		public GButton mask;
		public GButton avatarNode;
		public GLoader allianceIcon;
		public GTextField allianceNameLabel;
		public GComponent powerNode;
		public GTextField noAllianceNameLabel;

		public const string URL = "ui://nqyh9sctqbwf8";
		
		public void reload(CupRankUserData cupRankUserData, int length, bool isTotal = false)
		{
			_cupRankUserData = cupRankUserData;
			
			if (_cupRankUserData.IsMySelf == false)
			{
				// Removing before adding keeps a single handler when a reused cell is reloaded
				// many times.
				mask.onClick.Remove(lookPlayerInfo);
				mask.onClick.Add(lookPlayerInfo);
			}
			
			AvatarNode avatar = avatarNode as AvatarNode;
			
			PlayerData data = cupRankUserData.PlayerData;
			avatar.Reload(data, data.vipLevel > 0);
			
			CommonNameNode nameNode = rankNameNode as CommonNameNode;
 			string uiStatus = data.isFriend ? "friend" : "none";
			nameNode.reloadView(data.userName, uiStatus);
			
			CowboyCombatNode powerNode = this.powerNode as CowboyCombatNode;
			// Outside the total board, during the guide or when the player's team is empty, power
			// is computed by CupRankMatchEnemyDataHandler instead of read from the player's data.
			if (!isTotal && (ConfigHandler<CupRankDataHandler>.Instance.IsGuide || data.usingTeam.isEmpty()))
			{
				powerNode.valueLabel.text = ConfigHandler<CupRankMatchEnemyDataHandler>.Instance.calculatePower(BattleModeType.CupRank);
			}
			else
			{
				powerNode.valueLabel.text = data.Power.toPowerString();
			}
			cupNode.countLabel.text = data.cup.toString();
			
			rankLabel.text = cupRankUserData.Rank.toString();
			// The rank also picks the rank icon page, so text and icon come from the same value.
			rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(cupRankUserData.Rank);
			
			string uiBg = RankingCommon.judgmentCellNodeBg(cupRankUserData.Rank, length, false);
			if (cupRankUserData != null && cupRankUserData.IsMySelf)
			{
				// The local player's row uses the Checked variant of the page chosen by
				// judgmentCellNodeBg.
				uiBg += "Checked";
			}
			bgStatus.selectedPage = uiBg;
		}
		
		private void lookPlayerInfo()
		{
			DataHandler<UserDataHandler>.Instance.WebVisit(_cupRankUserData.PlayerData.userId);
		}

		public static ChampionBoardCellNode CreateInstance()
		{
			return (ChampionBoardCellNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionBoardCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Indices follow the package layout of this component.
			bgStatus = GetControllerAt(0);
			rankStatus = GetControllerAt(1);
			bg = (GLoader)GetChildAt(0);
			cupNode = (ChampionCupNode)GetChildAt(1);
			rankNameNode = (GLabel)GetChildAt(2);
			rankIcon = (GLoader)GetChildAt(3);
			rankLabel = (GTextField)GetChildAt(4);
			topGroup = (GGroup)GetChildAt(5);
			mask = (GButton)GetChildAt(6);
			avatarNode = (GButton)GetChildAt(7);
			allianceIcon = (GLoader)GetChildAt(8);
			allianceNameLabel = (GTextField)GetChildAt(9);
			powerNode = (GComponent)GetChildAt(10);
			noAllianceNameLabel = (GTextField)GetChildAt(11);
		}
	}
}
