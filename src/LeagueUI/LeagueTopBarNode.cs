/*
 * Bar listing the rewards for the player's own league. The list shown depends on the status
 * controller's page at reload time: the Up page gives promotion rewards, Down gives demotion
 * rewards, and any other page gives relegation rewards. It reloads once at construction. Code that
 * later changes status must call reload again to update the rewards.
 */
namespace LeagueUI
{
    using FairyGUI;
    using System.Collections.Generic;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class LeagueTopBarNode : GComponent
    {
        public const string URL = "ui://085xc59tpg2og";
        private LeagueConfig _leagueData;
        private List<ObjectKeyCount> _rewardList;
        public Controller status;
        public GLoader bg;
        public GImage arrowImg;
        public GTextField lable;
        public LeagueTopBarRewardNode rewardNode;

        public LeagueTopBarNode()
        {
        }

        public static LeagueTopBarNode CreateInstance()
        {
            return (LeagueTopBarNode) UIPackage.CreateObject("LeagueUI", "LeagueTopBarNode");
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // The renderer is set before reload so that setting numItems can render the cells.
            this.rewardNode.list.itemRenderer = new ListItemRenderer(this.rewardItemRenderer);
            this.reload();
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.bg = (GLoader) base.GetChildAt(0);
            this.arrowImg = (GImage) base.GetChildAt(1);
            this.lable = (GTextField) base.GetChildAt(2);
            this.rewardNode = (LeagueTopBarRewardNode) base.GetChildAt(3);
        }

        public void reload()
        {
            this._leagueData = ConfigHandler<LeagueDataHandler>.Instance.getMyLeagueData();
            // The controller page is only read here, never set; it decides which list is used.
            string selectedPage = this.status.selectedPage;
            if (selectedPage == RankingCommon.Up)
            {
                this._rewardList = this._leagueData.PromoteRewardList;
            }
            else if (selectedPage == RankingCommon.Down)
            {
                this._rewardList = this._leagueData.DemotionRewardList;
            }
            else
            {
                this._rewardList = this._leagueData.RelegationRewardList;
            }
            // Setting numItems renders each entry through rewardItemRenderer.
            this.rewardNode.list.numItems = this._rewardList.Count;
        }

        private void rewardItemRenderer(int index, GObject obj)
        {
            LeagueRewardNode node = obj as LeagueRewardNode;
            ObjectKeyCount okc = this._rewardList[index];
            // The cell must be a LeagueRewardNode, or node is null and this call throws.
            node.reload(okc);
        }
    }
}
