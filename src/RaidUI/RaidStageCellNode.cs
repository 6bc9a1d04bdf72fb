/*
 * Shows one raid stage row with its rewards, the enemy's total power and a duel button that opens
 * team selection. Reload fills the row from a stage config and sets the button state. The state
 * depends on the player's level and on the raid's remaining attempts, which are read from the raid
 * data cache. The owner must set raidStageWindow, because the out-of-attempts message is played on
 * that window's node.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace RaidUI
{
    public class RaidStageCellNode : GComponent
    {
        public const string URL = "ui://o99nyc71e3g1f";

        public GList rewardList;
        public GComponent powerNode;
        public GButton duelBtn;
        public GTextField stageLabel;

        public RaidStageWindow raidStageWindow;
        public RaidStageConfig stageData;

        private List<ObjectKeyCount> _reward;
        private string _duelTitle;

        public static RaidStageCellNode CreateInstance()
        {
            return (RaidStageCellNode)UIPackage.CreateObject("RaidUI", "RaidStageCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            rewardList = (GList)this.GetChildAt(2);
            powerNode = (GComponent)this.GetChildAt(3);
            duelBtn = (GButton)this.GetChildAt(4);
            stageLabel = (GTextField)this.GetChildAt(6);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }

        private void Awake()
        {
            duelBtn.onClick.Add(this.DuelBtnEvent);
            // The title loaded from the package is saved, so Reload can restore it after a locked
            // stage has replaced it with the level text.
            _duelTitle = duelBtn.title;
            rewardList.itemRenderer = ListItemRenderer;
        }

        public void Reload(RaidStageConfig config)
        {
            this.stageData = config;
            this.stageLabel.text = Common.LocalizedStringForKey(stageData.StageTag);

            _reward = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(stageData.RewardId);
            this.rewardList.numItems = _reward.Count;

            Dictionary<string, object> battleInfo = DataHandler<RaidDataHandler>.Instance.getBattleStageInfo(stageData.StageId);

            CommonUI.CowboyCombatNode cowboyCombat = this.powerNode as CommonUI.CowboyCombatNode;
            // Enemy power is read from the battle info under enemyData and then allPower, and
            // defaults to 0 when it is absent.
            cowboyCombat.valueLabel.text = battleInfo.dictionaryValue("enemyData").longValue("allPower", 0).toPowerString();

            int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
            // Example: stage level 20 with a user level of 18 locks the button and shows LV.20. At
            // user level 20 or above, the button is unlocked.
            if (this.stageData.UserLevel > userLevel)
            {
                this.duelBtn.touchable = false;
                this.duelBtn.grayed = true;
                duelBtn.title = string.Format(Common.LocalizedStringForKey("LV.{0}"), stageData.UserLevel);
            }
            else
            {
                RaidData raidData = DataHandler<RaidDataHandler>.Instance.GetCacheData(stageData.RaidId);
                this.duelBtn.touchable = true;
                duelBtn.title = _duelTitle;
                // An unlocked stage stays touchable even with no attempts left; it is only grayed.
                // A click still reaches DuelBtnEvent, which shows the run-out message.
                duelBtn.grayed = (raidData.Count <= 0);
            }
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            CommonUI.ObjectIconNode4 cell = obj as CommonUI.ObjectIconNode4;
            cell.reload(_reward[index]);
        }

        private void DuelBtnEvent()
        {
            RaidData raidData = DataHandler<RaidDataHandler>.Instance.GetCacheData(stageData.RaidId);
            // Attempts are read from the cache again at click time instead of relying on the state
            // from the last Reload.
            if (raidData.Count <= 0)
            {
                this.raidStageWindow.aniNode.playAni(Common.LocalizedStringForKey("raidtimesrunout"));
                return;
            }
            BattleModeType battleType = DataHandler<RaidDataHandler>.Instance.getRaidBattleType(stageData.RaidId);

            // The battle type, the stage id and the remaining attempt count are passed to the team
            // selection window.
            EducationUI.BattleTeamChooseWindow window = new EducationUI.BattleTeamChooseWindow(battleType, 0, stageData.StageId, raidData.Count);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
