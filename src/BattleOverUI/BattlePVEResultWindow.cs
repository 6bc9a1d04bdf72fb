/*
 * Shows the result of a PVE stage battle from a result dictionary passed in at construction.
 * OnInit blocks app quit, switches the scene type to game over and binds the confirm button and
 * the reward and power-up renderers. OnShown calls reload, which parses the heroes and foreman
 * lists, sizes the reward and power-up lists and sets the stage label, then plays the win or lose
 * feedback and saves progress after a win. The confirm button returns to the education room and,
 * except on the first return after guide 32 is complete, queues the adventure popup.
 */
using FairyGUI;
using GameLib.GraphicHandler;
using GameLib.NotificationCenter;
using ModelDataUI;
using System.Collections.Generic;
using UnityEngine;
using CommonUI;
using Crosstales.RTVoice;
using PVEUI;
using ResultAniStatus = ResultAnimeStatus;

namespace BattleOverUI
{
	public class BattlePVEResultWindow : PopupWindow<BattlePVEResultNode>
	{
		private BaseUISource _uiSource; 
		private Dictionary<string, object> _result;

		private List<Dictionary<string,object>> _heroes;
		private List<Dictionary<string, object>> _equipmentList;
		private List<ObjectKeyCount> _passRewardList;
		private int _resultStatus = 0;
		private int _battleType = 0;

		public BattlePVEResultWindow (Dictionary<string, object> result)
		{
			_result = result;
			_uiSource = new BaseUISource (true, "BattleOverBgUI", "BattleOverUI");
			AddUISource (_uiSource);
			PackageName = "BattleOverUI";
			ResourceName = "BattlePVEResultNode";
		}

		protected override void OnInit ()
		{
			base.OnInit ();
			CanAppQuit = false;
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeGameOver;
			_mainNode.confirmButton.onClick.Add(eduButtonEvent);
			_mainNode.grabList.itemRenderer = listChestItemRenderer;
			_mainNode.powerUpList.itemRenderer = listPowerUpItemRenderer;
			_mainNode.resultAnimation.invalidateBatchingEveryFrame = true;

            _mainNode.stageLevelLabel.text = string.Empty;
		}

		public override void Dispose()
		{
			_uiSource.RemovePackage ();
			base.Dispose ();
		}

		protected override void OnShown ()
		{
			base.OnShown ();
			ProhibitAppQuit = true;
			reload ();
		}

		void reload()
		{
			// The typed list is used when present, otherwise the raw object list is converted item
			// by item; a missing key leaves an empty list.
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

			// The equipment list is read from the result's "foremanList" key with the same
			// fallback.
			_equipmentList = DictionaryConvert.listValue (_result, "foremanList", default (List<Dictionary<string, object>>));
			if (_equipmentList == null) {
				_equipmentList = new List<Dictionary<string, object>>();
				List<object> objects = DictionaryConvert.listValue (_result, "foremanList");
				if (objects != null) {
					foreach (object o in objects) {
						_equipmentList.Add (ObjectConvert.toDictionary (o));
					}
				}
			}

			// Sizes the reward and power-up lists before the status is read, so their cells render
			// whether the battle was won or lost.
			reloadResultInfo ();

			_resultStatus = DictionaryConvert.intValue(_result, "resultStatus", 0);
			_mainNode.reloadForeman ();

			mainNode.resultStatus = _resultStatus;

			GameSoundManager.stopMusic ();
			// Any status other than Win keeps the "lose" page, but only Lose also plays the defeat
			// sound and animation.
			string statusKey = "lose";
			if (_resultStatus == ObjectConvert.toInt (BattleResultStatus.Win, 0)) {
				GameSoundManager.playSFX (CommonDefine.VictorySFX);
				statusKey = "win";
				_mainNode.targetAniStatus = ResultAniStatus.Win;
				_mainNode.playAni ();
				// After a win, the stage is marked cleared, the map unlock flags are cleared and
				// the chapter and stage ids are saved as the last ones played.
				DataHandler<PveDataHandler>.Instance.IsClearance = true;
				AdventureCommon.clearMapUnlockBoolToUserDefaults();
				Common.SetIntegerToUserDefaults (DictionaryConvert.intValue (_result, "chapterId", 0), "lastChapterIdKey");
				Common.SetIntegerToUserDefaults (DictionaryConvert.intValue (_result, "stageId", 0), "lastStageIdKey");
            }
            else if(_resultStatus == ObjectConvert.toInt (BattleResultStatus.Lose, 0)){
                _mainNode.targetAniStatus = ResultAniStatus.Lose;
                _mainNode.playAni();
                GameSoundManager.playSFX (CommonDefine.DefeatSFX);
			}
			// The guide notification carrying the stageId is posted only when the result animation
			// finishes.
			_mainNode.resultAnimation.Play (() => {
				NotificationCenter.Default.Post("GuideBattleEndDevelopCowboyNotification", null, DictionaryConvert.intValue (_result, "stageId", 0));
			});

			_mainNode.status.selectedPage = statusKey;
		}

		void listItemRenderer(int index, GObject obj)
		{
			RoleCellNode cell = obj as RoleCellNode;
			cell.HeroData = ListConvert.dictionaryValue (_heroes, index);
		}

		void listEquipmentItemRenderer(int index, GObject obj)
		{
			ForemanEquipmentNode cell = obj as ForemanEquipmentNode;
			cell.EquipmentData = ListConvert.dictionaryValue (_equipmentList, index);
		}

		/// <summary>
		/// Each power-up cell gets the whole result dictionary and the node's foreman id list
		/// besides its index.
		/// </summary>
		void listPowerUpItemRenderer(int index, GObject obj)
		{
			PowerUpNode powerUpNode = obj as PowerUpNode;
			powerUpNode.result = _result;
			powerUpNode.reload (index);
			powerUpNode.foremanIdList = _mainNode.foremanIdList;
		}

		void listChestItemRenderer(int index, GObject obj)
		{
			GrabNode node = obj as GrabNode;

			node.reload (_passRewardList[index], "PVE");
		}

		void eduButtonEvent()
		{
			base.touchable = false;
			SingletonData<PopupManager>.Instance.ReloadTransitionScene (SceneName.EducationRoom, 1);
			// After guide 32 is complete, the first return only records the
			// "BattleEndDevelopCowboy" flag and returns before the adventure popup and scene type
			// are set; later returns take the normal path.
			bool isFinished = DataHandler<GuideDataHandler>.Instance.GetGuideComplete (32);
			if (isFinished) {
				string keyStr = "BattleEndDevelopCowboy";
				bool hadShow = Common.BoolFromUserDefaults (keyStr);
				if (!hadShow) {
					Common.SetBoolToUserDefaults (true, keyStr);
					return;
				}
			}
			SingletonData<PopupManager>.Instance.AddPopupOption (PopupNodeOption.Adventure);
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeEdu;
		}

		void reloadResultInfo()
		{
			int stageId = DictionaryConvert.intValue (_result, "stageId", 0);
			_passRewardList = DataHandler<PveDataHandler>.Instance.getStageData (stageId).getShowPassRewardList();

			_mainNode.grabList.numItems = _passRewardList.Count;

			int chapterId = DataHandler<PveDataHandler>.Instance.PveUserData.ChapterId;
			// Chapters below 2 show two power-up cells, later chapters three: ChapterId 1 gives 2
			// and ChapterId 2 gives 3.
			_mainNode.powerUpList.numItems = (chapterId < 2) ? 2 : 3;

			// The label joins the localized "Stage" word, a space and the localized stage name.
			_mainNode.stageLevelLabel.text = Common.LocalizedStringForKey ("Stage") + " "+ Common.LocalizedStringForKey (DataHandler<PveDataHandler>.Instance.getStageData (stageId).Name);
		}
	}
}
