/*
 * Shows the reward granted when a manto is activated, as a list of item icons under a localized
 * title. ReloadData looks up the manto's activate reward id. A value of zero means no reward:
 * ShowGet is set false and the list and title are left untouched. Otherwise it loads the reward
 * list and sizes the GList, whose renderer fills each cell.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace UnlockMantoUI
{
    public class GetUnlockPropNode : GComponent
    {
        public GComponent bgNode;
        public GImage bg;
        public GTextField titleLabel;
        public GButton okBtn;
        public GList rewardList;

        public List<ObjectKeyCount> RewardList;
        /// <summary>
        /// Set by ReloadData; tells callers whether there is a reward to show.
        /// </summary>
        public bool ShowGet;
        int _mantoId;
        public const string URL = "ui://ohybhit5vla2a";

        public static GetUnlockPropNode CreateInstance()
        {
            return (GetUnlockPropNode)UIPackage.CreateObject("UnlockMantoUI", "GetUnlockPropNode");
        }
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bgNode = (GComponent)GetChildAt(0);
            bg = (GImage)GetChildAt(1);
            titleLabel = (GTextField)GetChildAt(2);
            okBtn = (GButton)GetChildAt(3);
            rewardList = (GList)GetChildAt(4);
        }
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void Dispose()
        {
            base.Dispose();
        }

        void Awake()
        {
            rewardList.itemRenderer = ListItemRenderer;
        }

        public void ReloadData(int mantoId)
        {
            _mantoId = mantoId;

            MantoData tmpMantoCacheData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);
            if (tmpMantoCacheData.config.ActivateRewardId == 0)
            {
                ShowGet = false;
                return;
            }

            ShowGet = true;
            RewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(tmpMantoCacheData.config.ActivateRewardId);
            // RewardList must be set first, because setting numItems makes the list call
            // ListItemRenderer, which indexes into it.
            rewardList.numItems = RewardList.Count;
            titleLabel.text = string.Format(Common.LocalizedStringForKey("layerunlockrewardwindowtitle"), _mantoId);
        }

        /// <summary>
        /// Each list item is cast to GetUnlockRewarNode, and its rewardNode to ObjectIconNode3,
        /// which gets the reward at the same index.
        /// </summary>
        private void ListItemRenderer(int index, GObject obj)
        {
            GetUnlockRewarNode tmpListInstance = obj as GetUnlockRewarNode;

            CommonUI.ObjectIconNode3 iconNode = tmpListInstance.rewardNode as CommonUI.ObjectIconNode3;
            iconNode.Reload(RewardList[index]);
        }
    }
}
