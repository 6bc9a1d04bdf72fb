/*
 * Shows one row of the Facebook gold-boost friend list. reload sets the friend's avatar, with a
 * VIP flag when vipLevel is above 0, the name, a background chosen from the row position, and the
 * boost percent. The percent comes from common config, so it is the same in every row.
 */
namespace FacebookUI
{
    using CommonUI;
    using FairyGUI;

    public class FacebookGoldBoostCellNode : GComponent
    {
        /// <summary>
        /// Zero-based row position, set by the owner; reload adds one before ranking the
        /// background.
        /// </summary>
        public  int            index;
        public  Controller bgStatus;
        public  GLoader        bg;
        public  GComponent     avatarNode;
        public  GLabel         nameNode;
        public  GTextField     valueLabel;
        public const  string   URL = "ui://5lqhrxircryj17";

        public void reload(FriendData friendData, int length)
        {
            PlayerData player = friendData.PlayerData;
            AvatarNode avatarNode = this.avatarNode as AvatarNode;
            avatarNode.Reload(player, player.vipLevel > 0);
            
            CommonNameNode commonnameNode = nameNode as CommonNameNode;
            commonnameNode.reloadView(player.userName);
            

            // Gets the 1-based position and the list length, and returns the page name for the
            // background controller.
            string bgKey = RankingCommon.judgmentCellNodeBg(index + 1, length, false);
            bgStatus.selectedPage = bgKey;

            const string val = "+{0}%";
            // For example, a configured percent of 5 shows "+5%".
            valueLabel.text = string.Format(val, ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostPercent);
        }


        public static FacebookGoldBoostCellNode CreateInstance()
        {
            return (FacebookGoldBoostCellNode)UIPackage.CreateObject("FacebookUI", "FacebookGoldBoostCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bgStatus = this.GetControllerAt(0);
            bg = (GLoader)this.GetChildAt(0);
            avatarNode = (GComponent)this.GetChildAt(1);
            nameNode = (GLabel)this.GetChildAt(2);
            valueLabel = (GTextField)this.GetChildAt(3);
        }
    }
}
