/*
 * Shows one reward in the top bar. The inner CommonRewardInfoNode draws the item, with its own
 * count hidden and no background. This node's label shows the count as "X" followed by the
 * toMPString form.
 */
namespace LeagueUI
{
    using CommonUI;
    using FairyGUI;
    using System;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class LeagueRewardNode : GComponent
    {
        public const string URL = "ui://085xc59tpg2oj";
        public Controller status;
        public GComponent rewardNode;
        public GTextField countLabel;

        public LeagueRewardNode()
        {
        }

        public static LeagueRewardNode CreateInstance()
        {
            return (LeagueRewardNode) UIPackage.CreateObject("LeagueUI", "LeagueRewardNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.rewardNode = (GComponent) base.GetChildAt(0);
            this.countLabel = (GTextField) base.GetChildAt(1);
        }

        public void reload(ObjectKeyCount okc)
        {
            // rewardNode must be a CommonRewardInfoNode in the package layout; otherwise node is
            // null and the next line throws.
            CommonRewardInfoNode node = this.rewardNode as CommonRewardInfoNode;
            node.reload(okc, false);
            node.countLabel.visible = false;
            node.bgStatus.selectedPage = "noBg";
            this.countLabel.text = string.Format("X{0}", ObjectConvert.toMPString(okc.Count));
        }
    }
}
