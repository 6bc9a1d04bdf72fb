/*
 * Shows one secondary reward slot. ConstructFromXML binds the children, ConstructFromResource
 * starts two looping Spine effects, and Reload fills the count, the title and the inner reward
 * cell from an object key and its count.
 */
namespace EventPackUI
{
    using CommonUI;
    using FairyGUI;
    using FairyGUI.Utils;
    using Spine.Unity;
    using UnityEngine;

    public class HalloweenRewardNode : GLabel
    {
        public  GGraph          downEft;
        public  GComponent      resourceNode;
        public  GTextField      countLabel;
        public  GGraph          upEft;
        public const  string    URL = "ui://1ldub7q9fevn11";
        private SkeletonAnimation _upSa;
        private SkeletonAnimation _downSa;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            _upSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f,upEft);
            _downSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f,downEft);
            downEft.SetPivot(0.5f,0.5f);
            // The lower layer is scaled to 0.4 around its centre, half the scale of the main
            // decoration slot.
            downEft.SetScale(0.4f,0.4f);

            _upSa.setAnimationForTrack(0,"up",true);
            _downSa.setAnimationForTrack(0,"down2",true);
        }

        /// <summary>
        /// Looks up the object config by key for the title. resourceNode must be a
        /// CommonRewardCellNode, because the cast result is used without a check.
        /// </summary>
        public void Reload(ObjectKeyCount keyCount)
        {
            ObjectConfig   config       = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keyCount.Key);
            countLabel.text    = string.Format(Common.LocalizedStringForKey("X{0}", true), keyCount.Count.toMPString());
            title              = Common.LocalizedStringForKey(config.Title, true);
            CommonRewardCellNode node = resourceNode as CommonRewardCellNode;
            node.reload(keyCount, false);
        }

        public static HalloweenRewardNode CreateInstance()
        {
            return (HalloweenRewardNode)UIPackage.CreateObject("EventPackUI", "HalloweenRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            downEft = (GGraph)this.GetChildAt(0);
            resourceNode = (GComponent)this.GetChildAt(1);
            countLabel = (GTextField)this.GetChildAt(3);
            upEft = (GGraph)this.GetChildAt(4);
        }
    }
}
