/*
 * Shows the win or lose screen after a trial battle for one layer. The constructor stores the
 * layer and the result, and OnInit wires the confirm button and the two list renderers. OnShown
 * calls reload, which loads the layer's reward list before reloadResultInfo sets the list counts,
 * so the chest renderer indexes into an already filled _rewardList. reload also swaps the music
 * for a victory or defeat sound, picks the matching page and animation state, and fills both power
 * labels from the trial data.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using GameLib.NotificationCenter;

namespace BattleOverUI
{
	public class BattleTrialResultWindow : PopupWindow<BattleTrialResultNode>
	{

		private BaseUISource _uiSource;
		private List<ObjectKeyCount> _rewardList;
		private int _layerId;

		private bool _resultStatus;

		private string _layer;

		public BattleTrialResultWindow(int layerId, bool resultStatus)
		{
			_layerId = layerId;

			_resultStatus = resultStatus;

			_uiSource = new BaseUISource(true, "BattleOverBgUI", "BattleOverUI");
			AddUISource(_uiSource);
			PackageName = "BattleOverUI";
			ResourceName = "BattleTrialResultNode";
		}

		protected override void OnInit()
		{
			base.OnInit();
			CanAppQuit = false;
			ProhibitAppQuit = true;

			// Marks the global scene as game over while this result is shown.
			GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeGameOver;
			_mainNode.confirmButton.onClick.Add(CloseBtnEvent);
			_mainNode.grabList.itemRenderer = listChestItemRenderer;
			_mainNode.powerUpList.itemRenderer = listPowerUpItemRenderer;

			// Cleared until reloadResultInfo writes the localized layer text once the window is
			// shown.
			_mainNode.stageLevelLabel.text = string.Empty;
		}

		protected override void OnShown()
		{
			base.OnShown();
			ProhibitAppQuit = true;
			reload();
		}

		private void reload()
		{

			var config = DataHandler<TrialDataHandler>.Instance.getLayerData(_layerId);

			_rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(config.RewardId);

			_layer = string.Format("level {0}".LocalizedStringForKey(), _layerId);

			reloadResultInfo();

			GameSoundManager.stopMusic();
			string status = "lose";
			if (_resultStatus)
			{
				GameSoundManager.playSFX(CommonDefine.VictorySFX);
				status = "win";
				_mainNode.battleAniStatus = TrialBattleAniStatus.Win;
			}
			else
			{
				_mainNode.battleAniStatus = TrialBattleAniStatus.Lose;
				GameSoundManager.playSFX(CommonDefine.DefeatSFX);
			}

			// The status controller page is "win" or "lose", following _resultStatus.
			_mainNode.status.selectedPage = status;

			var heroNode = _mainNode.heroNode.powerNode as CommonUI.CowboyCombatNode;
			heroNode.valueLabel.text = DataHandler<TrialDataHandler>.Instance.playerPower.toPowerString();
			var enemyNode = _mainNode.enemyNode.PowerNode as CommonUI.CowboyCombatNode;
			enemyNode.valueLabel.text = DataHandler<TrialDataHandler>.Instance.enemyPower.toPowerString();
		}

		private void listPowerUpItemRenderer(int index, GObject obj)
		{
			var node = obj as PowerUpNode;
			node.LayerId = _layerId;
			node.reload(index);
			node.foremanIdList = _mainNode.foremanIdList;
		}

		private void listChestItemRenderer(int index, GObject obj)
		{
			var node = obj as GrabNode;
			// Each chest cell gets the reward at its own index, tagged with "Trial" and two zero
			// arguments.
			node.reload(_rewardList[index], "Trial",0,0);
		}

		private void reloadResultInfo()
		{
			_mainNode.grabList.numItems = _rewardList.Count;

			// The power-up list always has three entries, and each PowerUpNode is given the layer
			// and its index.
			_mainNode.powerUpList.numItems = 3;
			_mainNode.stageLevelLabel.text = _layer;
			_mainNode.enemyNode.nameLabel.text = string.Format("{0} enemys".LocalizedStringForKey(), _layer);
		}

	}
}
