/*
 * Shows one trade reward as an icon and a count, and switches to a super presentation with a
 * multiplied count when multiple is above one. Everything is drawn once, when ObjectKeyCount is
 * set, and the node registers no notifications.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeRewardNode : GComponent
	{
        public const string URL = "ui://i5c3g3lslp6u3l";

        public ObjectKeyCount ObjectKeyCount
        {
            set
            {
                _objectKeyCount = value;
                Reload();
            }
            get
            {
                return _objectKeyCount;
            }
        }

        /// <summary>
        /// Read only inside Reload, so it must be set before ObjectKeyCount; a later change has no
        /// effect until the key is assigned again.
        /// </summary>
        public int multiple;

        public Controller type;
        public GLoader rewardIcon;
        public GTextField superCountLabel;
        public GTextField countLabel;

        private ObjectConfig _objectData;
        private ObjectKeyCount _objectKeyCount;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
        }

        private void OnDestroy()
        {
            _objectData = null;
        }

        private void Reload()
        {
            // objectIconNode
            _objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_objectKeyCount.Key);
            rewardIcon.url = _objectData.FullUrl;

            // Example: a Count of 10 with multiple 3 shows 30 on the super label, while a multiple
            // of 0 or 1 shows 10 on the ordinary label; only the label for the chosen page is
            // written.
            if (multiple > 1)
            {
                type.selectedPage = "super";
                superCountLabel.text = (_objectKeyCount.Count * multiple).toMPString();
            }
            else
            {
                type.selectedPage = "ordinary";
                countLabel.text = _objectKeyCount.Count.toMPString();
            }
        }

        public static TradeRewardNode CreateInstance()
        {
            return (TradeRewardNode)UIPackage.CreateObject("EducationUI", "TradeRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            type = GetControllerAt(0);
            rewardIcon = (GLoader)GetChildAt(0);
            superCountLabel = (GTextField)GetChildAt(1);
            countLabel = (GTextField)GetChildAt(2);
        }
    }
}
