/*
 * Header cell for a visited player. Assigning visitData fills the avatar, name, level, league,
 * power, alliance, and building images matching the visited player's npc level, and starts a
 * 60-second timer that rewrites the last-login text. The cowboy list has one slot per cup-rank
 * team and leaves slots empty past the player's shown teams. The arrow buttons page the list in
 * steps of 630.
 */
using System;
using UIWidgets;
using FairyGUI;
using EducationUI;
using CommonUI;
using ConfigData;
using GameLib.NotificationCenter;
using ConfigData;

namespace VisitUI
{
    public class PlayerInfoCellNode : GComponent
    {
		/// <summary>
		/// Login time is copied here so timer ticks do not read visitData.
		/// </summary>
		int _lastLoginTime;
		int _userNpcLevel;
		int _visitNpcLevel;
		DateTimeFormatter _dateTimeFormatter;
		VisitData _visitData;
		/// <summary>
		/// Current page of the cowboy list; the arrow handlers keep it between 0 and 2.
		/// </summary>
		int _swithIndex;
		public VisitData visitData { 
			get {
				return _visitData;
			}
			set{
				_visitData = value;
				Reload ();
			}
		}

		public const string URL = "ui://a7hat09kdcx51";

		public Controller hasAlliance;
		public GImage ground;
		public GLoader teamBuildingLoader;
		public GLoader depotBuildingLoader;
		public GTextField onlineInfoLabel;
		public GList cowboyList;
		public GButton avatarNode;
		public GTextField playerNameLabel;
		public GTextField playerLevelLabel;
		public GTextField leagueLevelLabel;
		public GLoader leagueIcon;
		public GGroup leagueGroup;
		public GLoader allianceIcon;
		public GTextField allianceNameLabel;
		public GComponent powerNode;
		public GButton rightBtn;
		public GButton leftBtn;
		public override void ConstructFromResource() {
			base.ConstructFromResource();
			Awake ();
		}
		public override void Dispose ()
		{
			OnDestroy ();
			base.Dispose ();
		}

		void Awake ()
		{
			// Built once per cell and reused on every timer tick; the elapsed time goes into {0}
			// of the localized last-login text.
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter (DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
			_dateTimeFormatter.FormatString = Common.LocalizedStringForKey ("LAST LOGIN: {0} AGO");
			cowboyList.itemRenderer = ListItemRenderer;
			allianceIcon.onClick.Add (showAllianceWindow);
			leftBtn.onClick.Add (onLeftBtnClick);
			rightBtn.onClick.Add (onRightBtnClick);
		}

		void OnDestroy ()
		{
			// Repeats the level comparison from Reload, so the package is removed under the same
			// condition that added it for the last loaded player.
			Timers.inst.Remove (ReloadTime);
			if (_userNpcLevel != _visitNpcLevel) {
				CacheManager.RemovePackage (string.Format ("Level{0}UI", _visitNpcLevel));
			}
			_dateTimeFormatter.Dispose ();
			_dateTimeFormatter = null;
			NotificationCenter.Default.RemoveRegister ("AddFriendResult", this);
		}

		void Reload ()
		{
			PlayerData playerData = _visitData.PlayerData;
			// Both levels are kept for OnDestroy to compare again.
			_userNpcLevel = DataHandler<UserDataHandler>.Instance.GameUserData.npcLevel;
			_visitNpcLevel = playerData.npcLevel;
			_lastLoginTime = playerData.lastLoginTime;
			AvatarNode avatarNode1 = avatarNode as AvatarNode;
			avatarNode1.Reload (playerData,true);
			playerNameLabel.text = playerData.userName;
			playerLevelLabel.text = string.Format (Common.LocalizedStringForKey ("LV.{0}"), playerData.userLevel);
			// The visited level's UI package is added only when it differs from the user's own
			// level. The loader urls below refer to it in either case.
			if (_userNpcLevel != _visitNpcLevel) {
				CacheManager.AddPackage (string.Format ("Level{0}UI", _visitNpcLevel), null);
			}
			teamBuildingLoader.url = string.Format ("ui://Level{0}UI/MailBoxUnselected{0}", _visitNpcLevel);
			depotBuildingLoader.url = string.Format ("ui://Level{0}UI/DepotUnselected{0}", _visitNpcLevel);
			LeagueConfig leagueConfig = ConfigHandler<LeagueDataHandler>.Instance.getLeagueData (playerData.leagueId);
			leagueIcon.icon = leagueConfig.ResourceUrl;
			leagueLevelLabel.text = ObjectConvert.toString (leagueConfig.Level);
			CowboyCombatNode powerNode1 = powerNode as CowboyCombatNode;
			powerNode1.valueLabel.text = ObjectConvert.toPowerString (playerData.Power);
			var has_alliance = playerData.hadAlliance;
			hasAlliance.selectedPage = has_alliance ? "true" : "false";
			if (has_alliance) {
				// The alliance icon is a local file named from the player's symbol, such as
				// "AllianceIcon4.png".
				allianceIcon.icon = SingletonData<FileUtils>.Instance.GetFullPath (string.Format ("AllianceIcon{0}.png", playerData.symbol));
				allianceNameLabel.text = playerData.allianceName;
			}
			// Removing before adding keeps a single timer across reloads. The direct call fills
			// the text without waiting for the first 60-second tick.
			Timers.inst.Remove (ReloadTime);
			ReloadTime (null);
			Timers.inst.Add (60, 0, ReloadTime);

			// The slot count comes from the local user's cup-rank team count, not from the visited
			// player's team list.
			cowboyList.numItems = DataHandler<BattlePrepareDataHandler>.Instance.GetTeamCountByBattleModeType (BattleModeType.CupRank);
		}

		void ListItemRenderer (int index, GObject obj)
		{
			ForemanEquipmentNode cell = obj as ForemanEquipmentNode;
			// Indices past ShowBattleTeam render an empty slot by passing null.
			if (index < visitData.PlayerData.ShowBattleTeam.Count) {
				cell.reloadData (visitData.PlayerData.ShowBattleTeam [index]);
			} else {
				cell.reloadData (null);
			}
		}

		void ReloadTime (object param = null)
		{
			// Example: NTP time 10000 and last login 6400 give 3600 for the formatter.
			int time = NTPManger.Instance.time - _lastLoginTime;
			onlineInfoLabel.text = _dateTimeFormatter.GetFormatString (time);
		}

		void showAllianceWindow ()
		{
			// Clicking the icon does nothing when the player has no alliance.
			if (!_visitData.PlayerData.hadAlliance) {
				return;
			}
			AllianceWindow window = new AllianceWindow (_visitData.PlayerData.allianceId);
			SingletonData<PopupManager>.Instance.ShowWindow (window);
		}

		void onLeftBtnClick ()
		{
			// Left stops at page 0 and right stops at page 2, so the list scrolls to x = 0, 630 or
			// 1260 with animation.
			if (_swithIndex > 0) {
				_swithIndex--;
			}
			cowboyList.scrollPane.SetPosX (_swithIndex * 630, true);
		}

		void onRightBtnClick ()
		{
			if (_swithIndex >= 0 && _swithIndex < 2) {
				_swithIndex++;
			}
			cowboyList.scrollPane.SetPosX (_swithIndex * 630, true);
		}

		public static PlayerInfoCellNode CreateInstance ()
		{
			return (PlayerInfoCellNode)UIPackage.CreateObject("VisitUI", "PlayerInfoCellNode");
		} 

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Only the children the code uses are bound; indices such as 1, 2 and 6 are skipped.
			hasAlliance = GetControllerAt(0);
			ground = (GImage)GetChildAt(3);
			teamBuildingLoader = (GLoader)GetChildAt(4);
			depotBuildingLoader = (GLoader)GetChildAt(5);
			onlineInfoLabel = (GTextField)GetChildAt(7);
			cowboyList = (GList)GetChildAt(8);
			avatarNode = (GButton)GetChildAt(9);
			playerNameLabel = (GTextField)GetChildAt(10);
			playerLevelLabel = (GTextField)GetChildAt(12);
			leagueLevelLabel = (GTextField)GetChildAt(15);
			leagueIcon = (GLoader)GetChildAt(16);
			leagueGroup = (GGroup)GetChildAt(17);
			allianceIcon = (GLoader)GetChildAt(18);
			allianceNameLabel = (GTextField)GetChildAt(19);
			powerNode = (GComponent)GetChildAt(21);
			rightBtn = (GButton)GetChildAt(22);
			leftBtn = (GButton)GetChildAt(23);
		}
	}
}
