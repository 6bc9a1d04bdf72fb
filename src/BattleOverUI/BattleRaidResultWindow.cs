/*
 * Shows the result screen after a raid battle, with the win or lose state, a sound, the stage's
 * rewards, three power-up cells and both sides' power values. It also offers a button to fight the
 * same stage again. The constructor only stores the raid id, stage id and result. OnInit wires the
 * buttons and list renderers, and reads the raid count and battle mode. On each show, reload loads
 * the stage config and the reward list before reloadResultInfo sets the list counts, so the
 * renderers always index into a filled _rewardList.
 */
using System.Collections.Generic;

using UnityEngine;
using FairyGUI;
using DG.Tweening;
using BattleOverUI;
using GameLib.NotificationCenter;

namespace BattleOverUI
{
    public class BattleRaidResultWindow:GotoBattleWindow<BattleRaidResultNode>
    {
        BaseUISource _uiSource;
        private List<ObjectKeyCount> _rewardList;

        int _raidId;
        int _stageId;
        bool _resultStatus;
        RaidStageConfig _raidStageData;

        public BattleRaidResultWindow(int raidId,int stageId, bool resultStatus) : base()
        {
            _raidId = raidId;
            _stageId = stageId;
            _resultStatus = resultStatus;
            // Both the background package and the result package are registered here, and
            // PackageName and ResourceName are set before the base OnInit creates the content pane
            // from them.
            _uiSource = new BaseUISource(true, new string[] { "BattleOverBgUI", "BattleOverUI"});
            AddUISource (_uiSource);
            PackageName = "BattleOverUI";
            ResourceName = "BattleRaidResultNode";
        }

		protected override void OnInit ()
		{
			base.OnInit ();
            CanAppQuit = false;
            ProhibitAppQuit = false;
            //设置特效
            GlobalController.Instance.sceneType = GlobalSceneType.SceneTypeGameOver;

            _mainNode.confirmButton.onClick.Add (CloseBtnEvent);

            RaidData raidData = DataHandler<RaidDataHandler>.Instance.GetCacheData(_raidId);
            // The remaining raid count is cached on the node in OnInit and read again in reload to
            // choose between the "again" and "normal" pages.
            _mainNode.raidCount = raidData.Count;

            BattleModeType battleModeType = DataHandler<RaidDataHandler>.Instance.getRaidBattleType(_stageId);
            currentModeType = battleModeType;

            //list
            _mainNode.grabList.itemRenderer = listChestItemRenderer;
            _mainNode.powerUpList.itemRenderer = listPowerUpItemRenderer;

            // 借用currentName去显示等级
            _mainNode.stageLevelLabel.text = string.Empty;
            _mainNode.againButton.onClick.Add(AgainBattleEvent);
        }
		protected override void OnShown ()
		{
			// 在者UI 为了更新缓存新的战斗
			base.OnShown ();
            reload();
        }
		private void reload ()
		{
            _raidStageData = DataHandler<RaidDataHandler>.Instance.getStageData(_stageId);

            _rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(_raidStageData.RewardId);

            reloadResultInfo();

            GameSoundManager.stopMusic ();
            string resultStr = "lose";
            if(_resultStatus)
            {
                GameSoundManager.playSFX(CommonDefine.VictorySFX);
                resultStr = "win";
                _mainNode.battleAniStatus = RaidBattleAniStatus.Win;
            }
            else
            {
                _mainNode.battleAniStatus = RaidBattleAniStatus.Lose;
                GameSoundManager.playSFX(CommonDefine.DefeatSFX);
            }
            
            // For example, a win with raidCount 2 shows the "again" page with the retry button. A
            // loss, or a win with raidCount 0, shows "normal".
            _mainNode.resultStatus.selectedPage = (_mainNode.raidCount > 0 && _mainNode.battleAniStatus == RaidBattleAniStatus.Win) ? "again" : "normal";
            _mainNode.status.selectedPage = resultStr;
            CommonUI.CowboyCombatNode heroNode = _mainNode.heroNode.powerNode as CommonUI.CowboyCombatNode ;
            // Both power labels come from values held by RaidDataHandler rather than from this
            // window's constructor arguments.
            heroNode.valueLabel.text = DataHandler<RaidDataHandler>.Instance.playerPower.toPowerString();


            CommonUI.CowboyCombatNode enemyNode = _mainNode.enemyNode.PowerNode as CommonUI.CowboyCombatNode ;
            enemyNode.valueLabel.text = DataHandler<RaidDataHandler>.Instance.enemyPower.toPowerString();		
		}
		void listPowerUpItemRenderer (int index, GObject obj)
		{
			PowerUpNode cellNode = obj as PowerUpNode;
            // Each power-up cell gets the stage id and its own index, then receives the node's
            // foremanIdList after its reload.
            cellNode.LayerId = _stageId;
            cellNode.reload(index);
            cellNode.foremanIdList = _mainNode.foremanIdList;
		}

		void listChestItemRenderer (int index, GObject obj)
		{

			GrabNode enWeakCell = obj as GrabNode ;
            // The cell index maps straight into _rewardList, which holds because numItems is set
            // to _rewardList.Count in reloadResultInfo.
            enWeakCell.reload(_rewardList[index],"Raid",0,0);
		}

		private void reloadResultInfo ()
		{
            _mainNode.grabList.numItems = _rewardList.Count;
            // The power-up list always has exactly three cells, whatever the stage.
            _mainNode.powerUpList.numItems = 3;
            // 借用currentName去显示等级
            _mainNode.stageLevelLabel.text = Common.LocalizedStringForKey(_raidStageData.Title);

            string raidTagType =  Common.LocalizedStringForKey(_raidStageData.StageTag);
            string enemyType = Common.LocalizedStringForKey("enemys");
            _mainNode.enemyNode.nameLabel.text = string.Format("{0} {1}",raidTagType,enemyType);
		}

        //recruit troop again
        private void AgainBattleEvent()
        {
            // gotoBattle from the base window receives gotoBattleEvent as its callback, and then
            // this window closes itself.
            gotoBattle(gotoBattleEvent);
            CloseBtnEvent ();
        }

        private void gotoBattleEvent()
        {
            // The new battle is started for the same stage id that this result screen was opened
            // with.
            DataHandler<RaidDataHandler>.Instance.RaidBattleBegin (_stageId);
        }
    }
}
