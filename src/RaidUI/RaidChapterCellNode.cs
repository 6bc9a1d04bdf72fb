/*
 * Shows one raid chapter entry: its title, the rewards of its last unlocked stage, and a
 * remaining-attempts counter. A click opens that raid's stage window. Reload sets the raid config
 * and fills the cell. Three notifications registered in Awake (data reload, bought refresh, battle
 * end) refresh only the counter, and Dispose removes those registrations.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;

namespace RaidUI
{
    public class RaidChapterCellNode : GComponent
    {
        public const string URL = "ui://o99nyc71e3g1d";

        public Controller type;
        public GLoader bgBtn;
        public GTextField title;
        public GTextField leftTimesLabel;
        public GList rewardList;
        public GGraph guideTouchNode;

        /// <summary>
        /// Set by Reload. ReloadCount reads it without a check, so Reload must run before any of
        /// the registered notifications fire.
        /// </summary>
        public RaidConfig raidConfig;
        private List<ObjectKeyCount> _rewardList;

        public static RaidChapterCellNode CreateInstance()
        {
            return (RaidChapterCellNode)UIPackage.CreateObject("RaidUI", "RaidChapterCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = this.GetControllerAt(0);
            bgBtn = (GLoader)this.GetChildAt(0);
            title = (GTextField)this.GetChildAt(1);
            leftTimesLabel = (GTextField)this.GetChildAt(3);
            rewardList = (GList)this.GetChildAt(4);
            guideTouchNode = (GGraph)this.GetChildAt(5);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }
        private void Awake()
        {
            bgBtn.onClick.Add(this.GetInChapterBtnEvent);
            rewardList.itemRenderer = ListItemRenderer;
            // 监听刷新
            NotificationCenter.Default.Register(Constant.Notification.RaidDataReloadAll, this, (NotificationMessage msg) => {
                this.ReloadCount();
            });

            // 购买刷新次数
            NotificationCenter.Default.Register(Constant.Notification.RaidBuyRefreshResult, this, (NotificationMessage msg) => {
                this.ReloadCount();
            });

            // 战斗结束
            NotificationCenter.Default.Register(Constant.Notification.RaidBattleEndResult, this, (NotificationMessage msg) => {
                this.ReloadCount();
            });
        }

        public void Reload(RaidConfig config)
        {
            this.raidConfig = config;
            // The controller page index is taken directly from the raid id, so each raid id needs
            // a matching page.
            this.type.selectedIndex = raidConfig.Id;
            this.title.text = Common.LocalizedStringForKey(config.Title);

            // The list is emptied first. If no stage is unlocked and the method returns early, no
            // rewards from a previous config remain, and the count label is left as it was.
            this.rewardList.numItems = 0;
            RaidStageConfig raidStageConfig = DataHandler<RaidDataHandler>.Instance.GetLastUnlockedStageData(raidConfig.Id);
            if (raidStageConfig.isNull())
            {
                return;
            }
            _rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(raidStageConfig.RewardId);
            this.rewardList.numItems = _rewardList.Count;

            this.ReloadCount();
        }

        private void ReloadCount()
        {
            RaidData raidData = DataHandler<RaidDataHandler>.Instance.GetCacheData(raidConfig.Id);
            // Example: config Count 3 and RefreshCount 2 give a total of 5. With raidData.Count 0
            // the text reads 0/5 and uses the red-coloured key.
            int totalCount = raidConfig.Count + raidData.RefreshCount;
            int leftCount = raidData.Count;

            string colorStr = "raidlefttimes:[color=#ff2a00]{0}[/color]/{1}";
            string normalStr = "raidlefttimes:{0}/{1}";
            // Both strings are localization keys whose translations are format strings taking the
            // remaining count and then the total.
            string resultStr = (leftCount == 0) ? colorStr : normalStr;
            this.leftTimesLabel.text = string.Format(Common.LocalizedStringForKey(resultStr), leftCount, totalCount);
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            RaidChapterRewardCellNode cell = obj as RaidChapterRewardCellNode;
            ObjectKeyCount objectKeyCount = _rewardList[index];
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
            // Only the icon of each reward is shown; the item count in ObjectKeyCount is not used
            // here.
            cell.icon = objectConfig.FullUrl;
        }

        private void GetInChapterBtnEvent()
        {
            // Clicks that arrive before the first Reload do nothing.
            if (raidConfig.isNull())
            {
                return;
            }
            RaidStageWindow raidStageWindow = new RaidStageWindow(this.raidConfig);
            SingletonData<PopupManager>.Instance.ShowWindow(raidStageWindow);
        }

        public override void Dispose()
        {
            // Each of the three registrations made in Awake is removed before base.Dispose.
            NotificationCenter.Default.RemoveRegister(Constant.Notification.RaidDataReloadAll, this);
            NotificationCenter.Default.RemoveRegister(Constant.Notification.RaidBuyRefreshResult, this);
            NotificationCenter.Default.RemoveRegister(Constant.Notification.RaidBattleEndResult, this);
            base.Dispose();
        }
    }
}
