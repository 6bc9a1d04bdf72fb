/*
 * Renders one reward tier of the cup-rank rewards table: a rank range label, rank icon, background
 * and a list of reward nodes. reload stores the CupRankRewardConfig and sets numItems. Setting
 * numItems makes the list call renderRewardsListItem for each reward, which reads _cupRankData at
 * that index.
 */
using FairyGUI;
using FairyGUI.Utils;
using CommonUI;


namespace ChampionBoardUI
{
	public class ChampionRewardsCellNode : GComponent
	{
	    private CupRankRewardConfig _cupRankData;

		public int index;

		public Controller rankStatus;
		public Controller bgStatus;
		public GLoader bg;
		public GLoader rankIcon;
		public GList rewardsList;
		public GTextField rankLabel;

		public const string URL = "ui://nqyh9sctqbwfq";
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			
			// Set once, so each numItems change renders from whatever _cupRankData holds at that
			// moment.
			rewardsList.itemRenderer = renderRewardsListItem;
		}
		
		public void reload(CupRankRewardConfig cupRankData, int length)
		{
            _cupRankData = cupRankData;
			
			rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(_cupRankData.MaxRank);
			
			int maxRank = _cupRankData.MaxRank;
			int minRank = _cupRankData.MinRank;
			// The range reads min～max, for example 4～10; the tier whose background is
			// RankingCommon.Down shows min+ instead, for example 51+.
			rankLabel.text = minRank + "～" + maxRank;
			rewardsList.numItems = _cupRankData.RewardList.Count;
			
			// Uses the index field set by the owning list, not a rank value.
			string uiBg = RankingCommon.judgmentCellNodeBg(index, length, true);
			if (uiBg == RankingCommon.Down)
			{
				rankLabel.text = minRank + "+";
			}
			bgStatus.selectedPage = uiBg;
		}
		
		private void renderRewardsListItem(int index, GObject obj)
		{
			CommonRewardNode rewardNode = obj as CommonRewardNode;
			ObjectKeyCount okc = _cupRankData.RewardList[index];
			rewardNode.reload(okc);
		}

		public static ChampionRewardsCellNode CreateInstance()
		{
			return (ChampionRewardsCellNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionRewardsCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			rankStatus = GetControllerAt(0);
			bgStatus = GetControllerAt(1);
			bg = (GLoader)GetChildAt(0);
			rankIcon = (GLoader)GetChildAt(1);
			rewardsList = (GList)GetChildAt(2);
			rankLabel = (GTextField)GetChildAt(3);
		}
	}
}
