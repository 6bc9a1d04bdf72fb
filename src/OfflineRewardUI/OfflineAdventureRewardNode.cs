/*
 * Fills the offline adventure reward panel from the user's offline data and the current PvE
 * progress. Reload must run after ConstructFromXML has bound the map icon, reward list and stage
 * label by child index. It then lists pveIdleRewards, loads the map image and writes the stage
 * label.
 */
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace OfflineRewardUI
{
    public class OfflineAdventureRewardNode : GComponent
    {
        private List<ObjectKeyCount> _productLineRewardList;

        public GLoader mapIcon;
        public GList rewardList;
        public GTextField stageLabel;
        public const string URL = "ui://3ziko0axqgcau";

        public OfflineAdventureRewardNode()
        {
        }

        public void Reload()
        {
            // The renderer and backing list are set before numItems, because assigning numItems
            // invokes the renderer for each index.
            rewardList.itemRenderer = rewardListRenderer;
            _productLineRewardList = DataHandler<UserDataHandler>.Instance.offlineData.pveIdleRewards;
            rewardList.numItems = _productLineRewardList.Count;

            PveConfig chapterData = DataHandler<PveDataHandler>.Instance.getCurrentChapterData();
            int chapterId = chapterData.ChapterId;
            PveStageListData stageData = DataHandler<PveDataHandler>.Instance.getCurrentStageData();
            int stageId = stageData.ChapterId;
            // The map image uses the current stage data's ChapterId. The label joins the current
            // chapter's ChapterId with StageOrder, so chapter 2 and order 5 give the localized
            // stage word followed by 2-5.
            mapIcon.url = string.Format("ui://PVEMapUI/MapUnlock{0}", stageId);
            stageLabel.text = Common.LocalizedStringForKey("stage") + chapterId + "-" + stageData.StageOrder;
        }

        private void rewardListRenderer(int index, object obj)
        {
            var node = obj as CommonUI.ObjectIconNode7;
            node.reload(_productLineRewardList[index]);
        }

        public static OfflineAdventureRewardNode CreateInstance()
        {
            return (OfflineAdventureRewardNode)UIPackage.CreateObject("OfflineRewardUI", "OfflineAdventureRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            mapIcon = (GLoader)GetChildAt(1);
            rewardList = (GList)GetChildAt(5);
            stageLabel = (GTextField)GetChildAt(6);
        }
    }
}
