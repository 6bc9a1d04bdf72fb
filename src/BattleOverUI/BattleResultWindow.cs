/*
 * Shows the end-of-battle result popup from a result dictionary: it reads the win count, battle
 * mode (cup rank or league) and result status, then picks a result page, plays the win, lose or
 * draw animation and sound, and fills labels, avatars, star lists and reward chests. OnInit wires
 * the list renderers and confirm button and runs the mode-specific reward setup. OnShown then runs
 * reload, which parses the hero and equipment lists before playing animations and filling the
 * result info. In cup rank mode three chests become clickable after a delay; picking one reveals
 * the other rewards on the rest. The confirm button leaves for the Edu scene and queues the popup
 * for the mode just played.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace BattleOverUI {
	public class BattleResultWindow : PopupWindow<BattleResultNode> {
		/// <summary>
		/// Page names for _mainNode.battleResult; CheckIsPopupHirePackWindow starts from Draw and
		/// the win and lose helpers overwrite it.
		/// </summary>
		private const string Draw = "draw";
		private const string LeagueWin = "leagueWin";
		private const string Win = "win";
		private const string LeagueLose = "leagueLose";
		private const string Lose = "lose";
		private BaseUISource _uiSource;
		private Dictionary<string, object>	_result;
		private ObjectKeyCount _objectKeyCount;
		private ObjectKeyCount _leagueRewardKeyCount;
		private List<Dictionary<string, object>>	_heroes;
		private List<Dictionary<string, object>>	_equipmentList;
		private List<ObjectKeyCount>					_endObjKeyCount;
        /// <summary>
        /// Rich-text image tags spliced into localized format strings in reloadResultInfo: the
        /// badge follows the medals-left count, the star is repeated five times, and the food icon
        /// follows the reward count.
        /// </summary>
        private string _badgeIcon = "<img src='ui://CommonUI/BadgeIcon' width='80' height='80'/>";
        private string _foodIcon = "<img src='ui://CommonUI/FoodIcon' width='80' height='80'/>";
        private string _starIcon = "<img src='ui://CommonUI/StarIcon' width='80' height='80'/>";
		private BattleResultStatus _resultStatus;
		private BattleModeType _battleType;
		private int _winCount;
		private int _rewardPoolId;
		private int _rewardId;
		private string _resultKey;
		/// <summary>
		/// Set when leagueResultAnimation completes after a chest pick; from then on changeAniEvent
		/// ignores further clicks.
		/// </summary>
		private bool isAnimationEnd;

		/// <summary>
		/// Only stores the result and registers the two UI packages; the node is touched later in
		/// OnInit, and Dispose removes the packages again.
		/// </summary>
		public BattleResultWindow(Dictionary<string, object> result) {
			this._result			= result;
			_uiSource = new BaseUISource(true, new string[] { "BattleOverBgUI", "BattleOverUI" });
			this.AddUISource(_uiSource);
			this.PackageName		= "BattleOverUI";
			this.ResourceName		= "BattleResultNode";
		}

		protected override void OnInit() {
			base.OnInit();
			this.CanAppQuit = false;
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeGameOver;
			this._mainNode.confirmButton.onClick.Add(eduButtonEvent);
			this._mainNode.grabList.itemRenderer = listChestItemRenderer;
			this._mainNode.equipmentList.itemRenderer = listEquipmentItemRenderer;
			// Renderers must be set before this call, because setting grabList.numItems in the
			// mode setup renders the chests through listChestItemRenderer.
			reloadData();
			this._mainNode.heroWinnerAnimation.invalidateBatchingEveryFrame = true;
			this._mainNode.enemyWinnerAnimation.invalidateBatchingEveryFrame = true;
			this._mainNode.heroGoldLabel.text = "0";
			this._mainNode.enemyGoldLabel.text = "0";
		}

		protected override void OnShown() {
			base.OnShown();
			this.ProhibitAppQuit = true;
			reload();
		}

		public override void Dispose() {
			this._mainNode.confirmButton.onClick.Remove(eduButtonEvent);
			_uiSource.RemovePackage();
			base.Dispose();
		}

		private void reloadData() {
			// A missing winCount gives 0, so no star positions are shown.
			this._winCount  = DictionaryConvert.intValue(_result, "winCount", 0);
			setStartHide(_winCount);
			this._battleType = (BattleModeType)DictionaryConvert.intValue(_result, "battleModeType", 0);
			// The node's resultStatus holds the battle mode, not the outcome;
			// listChestItemRenderer branches on it, so it is set before the mode setup renders
			// chests.
			this._mainNode.resultStatus = _battleType;
			if (this._battleType == BattleModeType.CupRank) {
				reloadCupRankData();
			} else if (this._battleType == BattleModeType.League) {
				reloadLeagueData();
			}
		}

		private void reload() {
			this._resultStatus   = (BattleResultStatus)DictionaryConvert.intValue(_result, "resultStatus", 0);
			// The winner's background is centered and the loser's left-aligned.
			this._mainNode.heroBg.align 	= this._resultStatus == BattleResultStatus.Win ? AlignType.Center : AlignType.Left;
			this._mainNode.enemyBg.align    = this._resultStatus == BattleResultStatus.Win ? AlignType.Left : AlignType.Center;
			// If the typed read gives null, the key is read again as a plain object list and each
			// element is converted with ObjectConvert.toDictionary; a missing key leaves an empty
			// list.
			this._heroes = DictionaryConvert.listValue<Dictionary<string, object>>(_result, "heroes", null);
			if (this._heroes == null) {
				this._heroes = new List<Dictionary<string, object>>();
				List<object> heroes = DictionaryConvert.listValue(_result, "heroes");
				if (heroes != null) {
					foreach (object item in heroes) {
						this._heroes.Add(ObjectConvert.toDictionary(item));
					}
				}
			}
            // Same two-step read for "foremanList", which feeds the equipment list.
            this._equipmentList = DictionaryConvert.listValue<Dictionary<string, object>>(_result, "foremanList", null);
            if (this._equipmentList == null) {
				this._equipmentList = new List<Dictionary<string, object>>();
				List<object> targets1 = DictionaryConvert.listValue(_result, "foremanList");
				if (targets1 != null) {
					foreach (object item in targets1) {
						this._equipmentList.Add(ObjectConvert.toDictionary(item));
					}
				}
			}
			// Runs after both lists are built, since reloadResultInfo sets equipmentList.numItems
			// from _equipmentList.Count.
			CheckIsPopupHirePackWindow();
		}

		private void listItemRenderer(int index, GObject obj) {
			RoleCellNode cell = obj as RoleCellNode;
			cell.HeroData = ListConvert.dictionaryValue(this._heroes, index);
		}

		private void listEquipmentItemRenderer(int index, GObject obj) {
			ForemanEquipmentNode cell = obj as ForemanEquipmentNode;
			cell.EquipmentData = ListConvert.dictionaryValue(this._equipmentList, index);
		}

		/// <summary>
		/// League shows a single chest with _leagueRewardKeyCount and its prepare graph hidden; cup
		/// rank shows each of the three chests with the first reward, records its index and hides
		/// the count until a pick.
		/// </summary>
		private void listChestItemRenderer(int index, GObject obj) {
			GrabNode node = obj as GrabNode;
			if (_mainNode.resultStatus == BattleModeType.League) {
				node.animeStatus = GrabNodeAnimeStatus.Normal;
				node.reload( _leagueRewardKeyCount, null, _winCount, index);
				node.prepareGraph.visible = false;
			} else if (_mainNode.resultStatus == BattleModeType.CupRank) {
				node.reload(_objectKeyCount, null, _winCount, index);
				node.nodeIndex = index;
				node.countLabel.visible = false;
			}
		}

		/// <summary>
		/// Adds "+" only for positive numbers; negatives keep their own sign. Example: 3 gives
		/// "+3", -2 gives "-2", 0 gives "0".
		/// </summary>
		private string getPlus(int number) {
			string result = string.Empty;
			if (number > 0) {
				result = "+";	
			}
			result += number;
			return result;
		}

		private void eduButtonEvent() {
			// Touch is disabled first so the confirm cannot fire again during the scene
			// transition.
			this.touchable = false;
			SingletonData<PopupManager>.Instance.ReloadTransitionScene(SceneName.Edu, 1);
			if (_battleType == BattleModeType.CupRank) {
				SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.CupRankNode);
			} else if (_battleType == BattleModeType.League) {
				SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.LeaguekNode);
			}
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeEdu;
		}

		private void reloadResultInfo() {
			this._mainNode.equipmentList.numItems = this._equipmentList.Count;
			int heroCupCount  = DictionaryConvert.intValue(_result, "changeCup", 0);
			int enemyCupCount = DictionaryConvert.intValue(_result, "enemyChangeCup", 0);
			this._mainNode.typeStatus.selectedPage = _battleType == BattleModeType.CupRank ? "champion " : "league";
			if (_battleType == BattleModeType.League) {
                LeagueDataHandler handler = ConfigHandler<LeagueDataHandler>.Instance;
				int leagueId = handler.LeagueId;
                LeagueConfig leagueConfig = handler.getLeagueData(leagueId);
                LeagueUserData myData = handler.getMyLeagueUserData();
				// Medals still needed for a direct promotion, counting this battle's change.
				// Example: HelicopterCount 10, Medal 6, changeCup 2 gives 2; the Min caps the
				// value at HelicopterCount when Medal plus changeCup is negative.
				int medalLeft = leagueConfig.HelicopterCount - (myData.Medal + heroCupCount);
				int medalLeftMax = Mathf.Min(leagueConfig.HelicopterCount, medalLeft);
                if (leagueConfig.IsLast) {
					_mainNode.leagueInfoLabel.text = Common.LocalizedStringForKey("instantPromoteRulesForHighestLeague");
				} else {
					string upLeagueInfo = Common.LocalizedStringForKey("GET {0} MORE {1} TO DIRECTLY RANK UP");
					_mainNode.leagueInfoLabel.text = string.Format(upLeagueInfo, medalLeftMax, _badgeIcon);
				}
				string starString = string.Empty;
				for (int i = 0; i < 5; i++) {
					starString += _starIcon;
				}
				if (ConfigHandler<LeagueDataHandler>.Instance.HadFirstWinEnemyReward) {
					// The count is cast to object so both ternary branches share a type for
					// string.Format; with no reward the tip shows 0.
					_mainNode.leagueTipsLabel.text = string.Format(Common.LocalizedStringForKey("{0} COULD WIN [color=#FFFF00]{1}[/color] {2}"), starString, _leagueRewardKeyCount != null ? (object)_leagueRewardKeyCount.Count : 0, _foodIcon);
				}
            }
            this._mainNode.heroCubLabel.text 	= getPlus(heroCupCount);
			this._mainNode.enemyCubLabel.text 	= getPlus(enemyCupCount);
			this._mainNode.winCount 			= _winCount;
			this._mainNode.result				= _result;
			// The hero and enemy star lists together make five. Example: winCount 3 gives 3 hero
			// stars and 2 enemy stars.
			this._mainNode.heroStarList.numItems = _winCount;
			this._mainNode.enemyStarList.numItems = 5 - _winCount;
			Dictionary<string, object> enemyUserData = DictionaryConvert.dictionaryValue(_result, "enemyUserData");
			PlayerData enemyData = new PlayerData();
			enemyData.ReloadData(enemyUserData);
			CommonUI.AvatarNode heroAvatarNode = _mainNode.heroAvatarNode as CommonUI.AvatarNode;
			CommonUI.AvatarNode enemyAvatarNode = _mainNode.enemyAvatarNode as CommonUI.AvatarNode;
			heroAvatarNode.Reload(DataHandler<UserDataHandler>.Instance.GameUserData, true);
			enemyAvatarNode.Reload(enemyData, true);
			this._mainNode.heroNameLabel.text = DataHandler<UserDataHandler>.Instance.GameUserData.userName;
			this._mainNode.enemyNameLabel.text = enemyData.userName;
		}

		/// <summary>
		/// Stops the music and chooses the result key and animation from the status; anything other
		/// than Win or Lose is treated as a draw. The hire-pack flag is only set in league losses.
		/// </summary>
		private void CheckIsPopupHirePackWindow() {
			GameSoundManager.stopMusic();
			_resultKey = BattleResultWindow.Draw;
			if (_resultStatus == BattleResultStatus.Win) {
				winBattleResultInfo ();
			} else if (_resultStatus == BattleResultStatus.Lose) {
				loseBattleResultInfo ();
			} else {
				GameSoundManager.playSFX(CommonDefine.DrawSFX);
				_mainNode.playAniamtion();
			}
			if (_battleType == BattleModeType.League) {
				// In league mode the tips label only shows when the first-win reward exists.
				this._mainNode.leagueTipsLabel.visible = ConfigHandler<LeagueDataHandler>.Instance.HadFirstWinEnemyReward;
			}
			this._mainNode.battleResult.selectedPage = _resultKey;
			reloadResultInfo();
		}

		/// <summary>
		/// The clicked chest becomes SelectedOver and its stay graph drops by 25. Each chest still
		/// in Standby gets the next entry of _endObjKeyCount, so the index only advances on
		/// unpicked chests. Example: picking the middle of three gives the left and right chests
		/// entries 0 and 1.
		/// </summary>
		private void changeAniEvent(EventContext eventContext) {
			if (isAnimationEnd) {
				return;
			}
			GrabNode node = eventContext.data as GrabNode;
			node.animeStatus = GrabNodeAnimeStatus.SelectedOver;
			node.stayGraph.position = new UnityEngine.Vector2 (node.stayGraph.position.x, node.stayGraph.position.y + 25);
			_mainNode.mashHideAnimation.Play();
			// The list stays untouchable until the delayed callback below.
			_mainNode.grabList.touchable = false;
			_mainNode.rewardDesLabel.visible = true;
			int index = 0;
			foreach (GrabNode grabItem in _mainNode.grabList.GetChildren()) {
				if (grabItem.animeStatus == GrabNodeAnimeStatus.Standby) {
					ObjectKeyCount item = _endObjKeyCount[index];
					grabItem.reload(item, null, 0, 0);
					grabItem.animeStatus = GrabNodeAnimeStatus.NotSelected;
					++index;
				}
			}
			FairyGUIAction.runDelayAction(this, 2, delegate {
				// A loss also opens a BoostWindow after the delay.
				if (_resultStatus == BattleResultStatus.Lose) {
		            BoostWindow boostWindow = new BoostWindow(2);
		            SingletonData<PopupManager>.Instance.ShowWindow(boostWindow);
				}
				_mainNode.grabList.touchable = true;
				_mainNode.leagueResultAnimation.Play(new PlayCompleteCallback(delegate {
					isAnimationEnd = true;
				}));
					
			});
		}

		private void aniUpdate() {
			// Chests become clickable after 3.2 seconds with two or more wins, otherwise after
			// 3.6, matching the longer animation.
			float time = _winCount >= 2 ? 3.2f : 3.6f;
			Sequence sequence = FairyGUIAction.CreateSequence(this, UpdateType.Normal, false);
			sequence.AppendInterval(time).AppendCallback(() => {
				_mainNode.grabList.touchable = true;
			});
		}

		private void setStartHide(int WinCount) {
			// Shows starPos1 through starPos{WinCount}. Example: 2 shows starPos1 and starPos2; 0
			// shows none.
			for (int i = 1; i < WinCount+1; i++) {
				string starName = string.Format("starPos{0}", i);
				GGraph star = _mainNode.GetChild(starName) as GGraph;
				star.visible = true;
			}
		}

		private void reloadCupRankData() {
			_rewardPoolId = DictionaryConvert.intValue(_result, "rewardPoolId", 0);
			_rewardId = DictionaryConvert.intValue(_result, "rewardId", 0);
			// Every chest first shows the reward for rewardId; _endObjKeyCount holds the rewards
			// revealed on the unpicked chests.
			_objectKeyCount = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_rewardId);
			_endObjKeyCount = ConfigHandler<CupRankDataHandler>.Instance.GetBattleEndrewardId(this._rewardPoolId, this._rewardId);
			_mainNode.grabList.numItems = 3;
			this._mainNode.grabList.touchable = false;
			this._mainNode.rewardDesLabel.visible = false;
			// The click handler is only added in cup rank mode, so league chests never run
			// changeAniEvent.
			this._mainNode.grabList.onClickItem.Add(changeAniEvent);
			aniUpdate();
		}

		private void reloadLeagueData() {
			this._mainNode.grabList.touchable = true;
			this._mainNode.heroStarList.visible = false;
			// Moves downGroup to y 3600, keeping the window's x.
			_mainNode.downGroup.SetPosition(this.position.x, 3600, 0);
			if (ConfigHandler<LeagueDataHandler>.Instance.HadFirstWinEnemyReward) {
				// Only the first entry of FirstWinEnemyMaxReward is used; the chest list shows one
				// item if it is non-null, otherwise none.
				_leagueRewardKeyCount = ConfigHandler<LeagueDataHandler>.Instance.getMyLeagueData().FirstWinEnemyMaxReward[0];
				_mainNode.grabList.numItems = _leagueRewardKeyCount != null ? 1 : 0;
			}
		}

		private void winBattleResultInfo() {
			_mainNode.targetAniStatus = ResultAnimeStatus.Win;
			GameSoundManager.playSFX(CommonDefine.VictorySFX);
			if (_battleType == BattleModeType.League) {
				_resultKey = BattleResultWindow.LeagueWin;
				// A league win chains the hero star animation after the league winner animation.
				_mainNode.leagueHeroWinerAnimation.Play(new PlayCompleteCallback(_mainNode.playHeroStarAnimation));
			} else {
				_resultKey = BattleResultWindow.Win;
				_mainNode.heroWinnerAnimation.Play();
			}
			_mainNode.rewardStatus.selectedPage = "none";
		}

		private void loseBattleResultInfo() {
			GameSoundManager.playSFX(CommonDefine.DefeatSFX);
			_mainNode.targetAniStatus = ResultAnimeStatus.Lose;
			if (_battleType == BattleModeType.League) {
				_resultKey = BattleResultWindow.LeagueLose;
				// The hire-pack popup is flagged only when isCowboyWeaker is set and at least one
				// hire pack exists.
				bool isCowboyWeaker = DictionaryConvert.boolValue(_result, "isCowboyWeaker");
				if (isCowboyWeaker) {
					List<GiftPackData> hirePackList = DataHandler<GiftPackDataHandler>.Instance.GetHirePackList();
					if (hirePackList.Count > 0) {
						_mainNode.isPopupHirePack = true;
					}
				}
				// With at least one win, the star animation follows the league enemy animation;
				// with none, the stars are skipped and leagueResultAnimation plays next.
				if (_winCount != 0) {
					_mainNode.leagueEnemyWinerAnimation.Play(new PlayCompleteCallback(_mainNode.playHeroStarAnimation));
				} else {
					_mainNode.enemyWinnerAnimation.Play(new PlayCompleteCallback(_mainNode.leagueResultAnimation.Play));
				}
			} else {
				_resultKey = BattleResultWindow.Lose;
				_mainNode.enemyWinnerAnimation.Play();
			}
		}
	}
}
