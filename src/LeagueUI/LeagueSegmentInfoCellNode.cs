/*
 * Renders one cell of the league segment info list, in two modes. A null config fills the five
 * rule labels with localized texts that embed icon images. A config shows its league icon, its
 * localized name and a reward list. Which reward list is shown depends on how the handler's
 * current LeagueId compares with its FinalLeagueId. The list renderer is set after base
 * construction, once the list field is bound.
 */
namespace LeagueUI
{
    using CommonUI;
    using FairyGUI;
    using System.Collections.Generic;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class LeagueSegmentInfoCellNode : GComponent
    {
        public const string URL = "ui://085xc59t5vgh9z";
        private List<ObjectKeyCount> _rewardList;
        public Controller status;
        public GImage bg;
        public GLabel leagueIcon;
        public GTextField leagueNameLabel;
        public GList list;
        public GGroup segmentGroup;
        public GTextField rulesTitleLabel;
        public GRichTextField rule1Label;
        public GRichTextField rule2Label;
        public GRichTextField rule3Label;
        public GRichTextField rule4Label;
        public GRichTextField rule5Label;
        public GGroup rulesGroup;

        public LeagueSegmentInfoCellNode()
        {
        }

        public static LeagueSegmentInfoCellNode CreateInstance()
        {
            return (LeagueSegmentInfoCellNode) UIPackage.CreateObject("LeagueUI", "LeagueSegmentInfoCellNode");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.list.itemRenderer = new ListItemRenderer(this.rewardsItemRenderer);
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.bg = (GImage) base.GetChildAt(0);
            this.leagueIcon = (GLabel) base.GetChildAt(1);
            this.leagueNameLabel = (GTextField) base.GetChildAt(2);
            this.list = (GList) base.GetChildAt(5);
            this.segmentGroup = (GGroup) base.GetChildAt(6);
            this.rulesTitleLabel = (GTextField) base.GetChildAt(7);
            this.rule1Label = (GRichTextField) base.GetChildAt(8);
            this.rule2Label = (GRichTextField) base.GetChildAt(9);
            this.rule3Label = (GRichTextField) base.GetChildAt(10);
            this.rule4Label = (GRichTextField) base.GetChildAt(11);
            this.rule5Label = (GRichTextField) base.GetChildAt(12);
            this.rulesGroup = (GGroup) base.GetChildAt(13);
        }

        public void reload(LeagueConfig leaguedata)
        {
            // The rules mode does not touch the icon, name or reward list, which keep whatever
            // they showed before.
            if (leaguedata == null)
            {
                // The trailing space keeps the bullet icon apart from the rule text that follows
                // it.
                string selectedIcon = "<img src='ui://CommonUI/SelectedIcon' width='63' height='70'/> ";
                string badgeIcon = "<img src='ui://CommonUI/BadgeIcon' width='65' height='65'/>";
                this.rule1Label.text = string.Format(Common.LocalizedStringForKey("{0} DEFEAT ANY RIVALS TO WIN THEIR. {1}", true), selectedIcon, badgeIcon);
                this.rule2Label.text = string.Format(Common.LocalizedStringForKey("{0} STAY AT THE UP AREA TO BE PROMOTED WHILE THE SEASON ENDS.", true), selectedIcon);
                this.rule3Label.text = string.Format(Common.LocalizedStringForKey("{0} EACH LEAGUE HAS 3 STAGES. PASS STAGES TO THE NEXT LEAGUE.", true), selectedIcon);
                this.rule4Label.text = string.Format(Common.LocalizedStringForKey("{0} ALSO COULD WIN ENOUGH {1} TO BE INSTANTLY PROMOTED.", true), selectedIcon, badgeIcon);
                this.rule5Label.text = string.Format(Common.LocalizedStringForKey("{0} EACH FIGHT COULD GRAB RIVALS GOLD, MORE STARS MORE GOLD!", true), selectedIcon);
            }
            else
            {
                LeagueDataHandler instance = ConfigHandler<LeagueDataHandler>.Instance;
                int finalLeagueId = instance.FinalLeagueId;
                int leagueId = instance.LeagueId;
                // The choice depends on the handler's ids, not on this config's. For example,
                // LeagueId 5 with FinalLeagueId 4 picks PromoteRewardList, 3 with 4 picks
                // DemotionRewardList, and equal ids keep RelegationRewardList.
                this._rewardList = leaguedata.RelegationRewardList;
                if (leagueId > finalLeagueId)
                {
                    this._rewardList = leaguedata.PromoteRewardList;
                }
                else if (leagueId < finalLeagueId)
                {
                    this._rewardList = leaguedata.DemotionRewardList;
                }
                LeagueIconNode node = this.leagueIcon as LeagueIconNode;
                node.icon = leaguedata.ResourceUrl;
                this.leagueNameLabel.text = Common.LocalizedStringForKey(leaguedata.LeageueName, true);
                // Setting numItems calls rewardsItemRenderer for each index, so _rewardList must
                // be assigned first.
                this.list.numItems = this._rewardList.Count;
            }
        }

        private void rewardsItemRenderer(int index, GObject obj)
        {
            CommonRewardNode node = obj as CommonRewardNode;
            // The index is always within range because numItems was set from this list's Count.
            ObjectKeyCount okc = this._rewardList[index];
            node.reload(okc, false);
        }
    }
}
