/*
 * Shows the result of a league battle from a result dictionary passed in at construction. OnInit
 * blocks app quit, switches the scene type to game over and prepares the reward list, and OnShown
 * reads the result status and the heroes, then plays the win or lose sound and animation.
 * CheckIsPopupHirePackWindow then calls reloadResultInfo, which fills the medal, cup, star, avatar
 * and name labels. The confirm button disables the window, reloads the education room scene and
 * queues the league popup.
 */
using FairyGUI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleOverUI
{
	public class BattleLeagueResultWindow : PopupWindow<BattleLeagueResultNode>
	{
		/// <summary>
		/// Page names set on the battleResult controller for a win and a loss.
		/// </summary>
		private const string LeagueWin = "leagueWin";
		private const string LeagueLose = "leagueLose";

		private BaseUISource _uiSource; 
		private Dictionary<string, object> _result;

		GObject[] grab; 

		ObjectKeyCount _leagueRewardKeyCount;

		private List<Dictionary<string, object>> _heroes;

		/// <summary>
		/// FairyGUI rich-text image tags at 80x80, inserted through string.Format into the league
		/// label texts.
		/// </summary>
		private string _badgeIcon = "<img src='ui://CommonUI/BadgeIcon' width='80' height='80'/>";
		private string _foodIcon = "<img src='ui://CommonUI/FoodIcon' width='80' height='80'/>";
		private string _starIcon   = "<img src='ui://CommonUI/StarIcon' width='80' height='80'/>";

		BattleResultStatus _resultStatus;
		private int _winCount;
		private string _resultKey;

		public BattleLeagueResultWindow (Dictionary<string, object> result) : base()
		{
			_result = result;
			_uiSource = new BaseUISource (true, "BattleOverBgUI", "BattleOverUI");
			AddUISource (_uiSource);
			PackageName = "BattleOverUI";
			ResourceName = "BattleLeagueResultNode";
		}

		protected override void OnInit ()
		{
			base.OnInit ();
			CanAppQuit = false;
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeGameOver;
			_mainNode.confirmButton.onClick.Add(eduButtonEvent);
			_mainNode.grabList.itemRenderer = listChestItemRenderer;
			reloadData ();
			_mainNode.grabList.touchable = false;
		}

		protected override void OnShown ()
		{
			base.OnShown ();
			ProhibitAppQuit = true;
			reload ();
		}

		public override void Dispose()
		{
			_mainNode.confirmButton.onClick.Remove (eduButtonEvent);
			_uiSource.RemovePackage ();
			base.Dispose ();
		}

		void reloadData()
		{
			_winCount = DictionaryConvert.intValue (_result, "winCount", 0);
			// Moves the lower group to y 3600 while keeping the window's x position.
			_mainNode.downGroup.SetPosition (position.x, 3600, 0);
			// Only the first entry of the league's first-win reward is shown, so the reward list
			// has one item when it exists and none otherwise.
			_leagueRewardKeyCount = ConfigHandler<LeagueDataHandler>.Instance.getMyLeagueData ().FirstWinEnemyMaxReward [0];
			_mainNode.grabList.numItems = _leagueRewardKeyCount != null ? 1 : 0;
		}

		void reload()
		{
			_resultStatus = (BattleResultStatus)DictionaryConvert.intValue(_result, "resultStatus", 0);

			// Tries the typed list first; when that yields null, the raw object list is converted
			// item by item, and a missing key leaves an empty list.
			_heroes = DictionaryConvert.listValue (_result, "heroes", default (List<Dictionary<string, object>>));
			if (_heroes == null) {
				_heroes = new List<Dictionary<string, object>>();
				List<object> objects = DictionaryConvert.listValue (_result, "heroes");
				if (objects != null) {
					foreach (object o in objects) {
						_heroes.Add (ObjectConvert.toDictionary (o));
					}
				}
			}
			CheckIsPopupHirePackWindow ();
		}

		void listChestItemRenderer(int index, GObject obj)
		{
			GrabNode node = obj as GrabNode;
			node.animeStatus = GrabNodeAnimeStatus.Normal;
			node.reload (_leagueRewardKeyCount, null, _winCount, index);
			node.prepareGraph.visible = false;
		}

		/// <summary>
		/// Prefixes only positive numbers with a plus: 3 gives "+3", -2 gives "-2" and 0 gives "0".
		/// </summary>
		private string getPlus(int number)
		{
			string resultStr = string.Empty;
			if (number > 0) {
				resultStr = "+";
			}
			resultStr += number;

			return resultStr;
		}

		private void eduButtonEvent()
		{
			// Disabling touch before the scene transition stops a second tap from queuing the
			// transition again.
			base.touchable = false;
			SingletonData<PopupManager>.Instance.ReloadTransitionScene (SceneName.EducationRoom, 1);
			SingletonData<PopupManager>.Instance.AddPopupOption (PopupNodeOption.LeaguekNode);
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeEdu;
		}

		void reloadResultInfo()
		{
			int changeCup = DictionaryConvert.intValue (_result, "changeCup", 0);
			int enemyChangeCup = DictionaryConvert.intValue (_result, "enemyChangeCup", 0);

			LeagueDataHandler config = ConfigHandler<LeagueDataHandler>.Instance;
			int leagueId = config.LeagueId;
			LeagueConfig leagueConfig = config.getLeagueData (leagueId);
			LeagueUserData leagueUserData = config.getMyLeagueUserData ();
			// Medals still needed after this battle: with HelicopterCount 10, Medal 6 and
			// changeCup 2 this gives 2; with Medal 0 and changeCup -3 it gives 13, which the Min
			// below caps at 10.
			int disMedalCount = leagueConfig.HelicopterCount - (leagueUserData.Medal + changeCup);
			int labelMedalCount = UnityEngine.Mathf.Min(leagueConfig.HelicopterCount, disMedalCount);

			if (leagueConfig.IsLast) {
				_mainNode.leagueInfoLabel.text = Common.LocalizedStringForKey("instantPromoteRulesForHighestLeague");
			} else {
				string tips = Common.LocalizedStringForKey ("GET {0} MORE {1} TO DIRECTLY RANK UP");
				_mainNode.leagueInfoLabel.text = string.Format (tips, labelMedalCount, _badgeIcon);
			}

			string starStr = string.Empty;
			// Builds a row of five star icons for the reward tip.
			for (int i = 0; i < 5; ++i){
				starStr += _starIcon;
			}

			_mainNode.leagueTipsLabel.text = string.Format (Common.LocalizedStringForKey ("{0} COULD WIN [color=#FFFF00]{1}[/color] {2}"), starStr, _leagueRewardKeyCount != null ? (object)_leagueRewardKeyCount.Count : 0, _foodIcon);

			_mainNode.heroCubLabel.text = getPlus (changeCup);
			_mainNode.enemyCubLabel.text = getPlus (enemyChangeCup);


			_mainNode.winCount = _winCount;
			_mainNode.result = _result;
			// The enemy star list shows the stars not won: a winCount of 3 leaves 2.
			_mainNode.enemyStarList.numItems = 5 - _winCount;

			Dictionary<string, object> enemyUserData = DictionaryConvert.dictionaryValue (_result, "enemyUserData", default(Dictionary<string, object>));
			PlayerData enemydata = new PlayerData ();
			enemydata.ReloadData (enemyUserData);

			CommonUI.AvatarNode heroNode = _mainNode.heroAvatarNode as CommonUI.AvatarNode;
			CommonUI.AvatarNode enemyNode = _mainNode.enemyAvatarNode as CommonUI.AvatarNode;
			heroNode.Reload (DataHandler<UserDataHandler>.Instance.GameUserData, true);
			enemyNode.Reload (enemydata, true);

			_mainNode.heroNameLabel.text = DataHandler<UserDataHandler>.Instance.GameUserData.userName;
			_mainNode.enemyNameLabel.text = enemydata.userName;
		}

		void CheckIsPopupHirePackWindow()
		{
			GameSoundManager.stopMusic ();
			// Only Win and Lose set _resultKey and play a sound and animation; any other status
			// leaves _resultKey at its previous value for the controller page below.
			if (_resultStatus == BattleResultStatus.Win) {
				GameSoundManager.playSFX (CommonDefine.VictorySFX);
				_resultKey = LeagueWin;
				_mainNode.targetAniStatus = ResultAnimeStatus.Win;
				_mainNode.leagueHeroWinerAnimation.Play (_mainNode.playHeroStarAnimation);
			} else if (_resultStatus == BattleResultStatus.Lose) {
				GameSoundManager.playSFX (CommonDefine.DefeatSFX);
				_resultKey = LeagueLose;
				_mainNode.targetAniStatus = ResultAnimeStatus.Lose;
				_mainNode.leagueEnemyWinerAnimation.Play (_mainNode.playHeroStarAnimation);
			}

			// The reward tip shows only when the league has a first-win enemy reward.
			_mainNode.leagueTipsLabel.visible = ConfigHandler<LeagueDataHandler>.Instance.HadFirstWinEnemyReward;
			_mainNode.battleResult.selectedPage = _resultKey;
			reloadResultInfo ();
		}
	}
}
