/*
 * Shows the gold earned while offline as a single reward icon. Reload builds a resourceGold
 * ObjectKeyCount from the offline goldCount and passes it to the child at index 5, cast to
 * ObjectIconNode7.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace OfflineRewardUI
{
    public class OfflineIdleRewardNode : GComponent
    {
        private ObjectKeyCount _reward;

        public GTextField miningLabel;
        public GTextField descLabel;
        public GLabel rewardNode;
        public const string URL = "ui://3ziko0axniczx";

        public OfflineIdleRewardNode()
        {
        }

        public void Reload()
        {
            // _reward is created only when isNull reports it absent; every call then overwrites
            // its Key and Count.
            if (_reward.isNull())
            {
                _reward = new ObjectKeyCount();
            }

            _reward.Key = "resourceGold";
            _reward.Count = DataHandler<UserDataHandler>.Instance.offlineData.goldCount;

            var node = rewardNode as CommonUI.ObjectIconNode7;
            node.reload(_reward);
        }

        public static OfflineIdleRewardNode CreateInstance()
        {
            return (OfflineIdleRewardNode)UIPackage.CreateObject("OfflineRewardUI", "OfflineIdleRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            miningLabel = (GTextField)GetChildAt(2);
            descLabel = (GTextField)GetChildAt(3);
            rewardNode = (GLabel)GetChildAt(5);
        }
    }
}
