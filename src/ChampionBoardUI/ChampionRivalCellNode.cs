/*
 * Renders one rival in the cup-rank match list and starts a match against them. reload caches the
 * rival's data and user id, fills avatar, name, cups and power, picks the background, and shows
 * the ticket cost on the fight button. The fight handler first posts a guide-step notification.
 * With no tickets left and IsFriend false it shows an alert; otherwise it posts
 * CupRankGotoMatchBattle with the enemy id and name. The button handler is added at construction
 * and removed at disposal.
 */
using FairyGUI;
using FairyGUI.Utils;
using CommonUI;

namespace ChampionBoardUI
{
	public class ChampionRivalCellNode : GComponent
	{
		/// <summary>
		/// Set by the owning list before reload; it picks the background for rivals that are not
		/// friend matches.
		/// </summary>
		public int rivalIndex;
		private int _enemyId;
		/// <summary>
		/// Set from outside and not by reload; when true the ticket check in the fight handler is
		/// skipped.
		/// </summary>
		public bool IsFriend;
		
		private CupRankMatchData _cupRankMatchData;

		public Controller bgStatus;
		public GLoader bg;
		public GLabel rankNameNode;
		public GButton avatarNode;
		public ChampionCupNode cupNode;
		public ChampionFightingButton fightingBtn;
		public GComponent powerNode;

		public const string URL = "ui://nqyh9sctqbwfn";
		
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}
		
		private void awake()
		{
			fightingBtn.onClick.Add(ticketBtnEvent);
			
			_enemyId = 0;
		}

		public override void Dispose()
		{
			onDestroy();
			
			base.Dispose();
		}
		
		private void onDestroy()
		{
			fightingBtn.onClick.Remove(ticketBtnEvent);
		}

		public void reload(CupRankMatchData cupRankMatchData, int length)
		{
			_cupRankMatchData = cupRankMatchData;

			PlayerData data = _cupRankMatchData.PlayerData;
			_enemyId = data.userId;

			AvatarNode avatar = avatarNode as AvatarNode; 
			avatar.Reload(data, data.vipLevel > 0);
			
			CommonNameNode nameNode = rankNameNode as CommonNameNode;
			string uiStatus = data.isFriend ? "friend" : "none";
			nameNode.reloadView(data.userName, uiStatus);
			
			cupNode.countLabel.text = data.cup.toString();
			
			CowboyCombatNode node = powerNode as CowboyCombatNode;
			if (ConfigHandler<CupRankDataHandler>.Instance.IsGuide || data.usingTeam.isEmpty())
			{
				node.valueLabel.text = ConfigHandler<CupRankMatchEnemyDataHandler>.Instance.calculatePower(BattleModeType.CupRank);
			}
			else
			{
				node.valueLabel.text = data.Power.toPowerString();
			}
			
			// Friend matches always use the Single background; other rivals get a page from
			// judgmentCellNodeBg by their position.
			string uiBg = cupRankMatchData.IsFriend ? RankingCommon.Single : RankingCommon.judgmentCellNodeBg(rivalIndex, length, true);
			bgStatus.selectedPage = uiBg;
			
			fightingBtn.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), ConfigHandler<CupRankDataHandler>.Instance.battleCostCostData.Count);
			// Reference comparison: only the exact friendMatchData object switches the button to
			// the duel page.
			if (cupRankMatchData == ConfigHandler<CupRankDataHandler>.Instance.friendMatchData) {
				fightingBtn.status.selectedPage = "duel";
			}
		}
		
		private void ticketBtnEvent()
		{
			// Posted before the ticket check, so the guide step is signalled even when the fight
			// is then blocked.
			GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideStepChampionRivalBattleNotification");

			ResourceData countData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(PresetResourceType.Ticket);
			long ticket = countData.ShowCount;
			if(ticket <= 0 && IsFriend == false)
			{
				string title = Common.LocalizedStringForKey("NO ENOUGH TICKETS", true);
				string descStr = string.Format(Common.LocalizedStringForKey("NEED MORE {0} TO FIGHT!", true), RankingCommon.TicktIcon);
				string sureStr = Common.LocalizedStringForKey("OK", true);
				AlertSurePopupWindow tingWindow = new AlertSurePopupWindow(title, descStr, sureStr);
				SingletonData<PopupManager>.Instance.ShowWindow(tingWindow);
				return;
			}
			
			// _enemyId stays 0 until reload, so taps before it post nothing.
			if (_enemyId != 0)
			{
				System.Collections.Generic.Dictionary<string, object> userInfo = new System.Collections.Generic.Dictionary<string, object> {
					{"enemyId", _enemyId}, 
					{"enemyName", _cupRankMatchData.PlayerData.userName}
				};
				GameLib.NotificationCenter.NotificationCenter.Default.Post("CupRankGotoMatchBattle", null, userInfo);
			}
		}

		public static ChampionRivalCellNode CreateInstance()
		{
			return (ChampionRivalCellNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionRivalCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bgStatus = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			rankNameNode = (GLabel)GetChildAt(1);
			avatarNode = (GButton)GetChildAt(2);
			cupNode = (ChampionCupNode)GetChildAt(3);
			fightingBtn = (ChampionFightingButton)GetChildAt(4);
			powerNode = (GComponent)GetChildAt(5);
		}
	}
}
