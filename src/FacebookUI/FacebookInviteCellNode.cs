/*
 * Shows one invitable-friend row with a selection toggle. reload sets the avatar URL, the name and
 * the row background, and clears the selection when the row gets a different friend. The
 * isSelected setter keeps the check mark controller in step with the flag. Clicking toggles the
 * flag; deselecting posts ChangeSelectAll, while selecting posts nothing.
 */
namespace FacebookUI
{
    using FairyGUI;
    using GameLib.NotificationCenter;

    public class FacebookInviteCellNode : GComponent
    {
        /// <summary>
        /// The data last shown, compared by reference in reload to detect that the row now shows a
        /// different friend.
        /// </summary>
        public FacebookInvitableFriendData FriendData;
        public  int                index;
        public  Controller         bgStatus;
        public  GLoader            bg;
        public  GComponent         avatarNode;
        public  FacebookSelectedBtn      selectedBtn;
        public  GLabel             nameNode;
        public const  string       URL = "ui://5lqhrxircryj2";
        private bool               _isSelected;

        /// <summary>
        /// Setting the flag also switches the selectedBtn status page between "show" and "hide", so
        /// the mark always matches the value.
        /// </summary>
        public bool isSelected
        {
            get { return this._isSelected; }

            set
            {
                this._isSelected = value;
                this.selectedBtn.status.selectedPage = this._isSelected ? "show" : "hide";
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // The handler added here is removed again in Dispose.
            this.selectedBtn.onClick.Add(this.selectedBtnEvent);
        }

        public override void Dispose()
        {
            this.selectedBtn.onClick.Remove(this.selectedBtnEvent);
            base.Dispose();
        }

        private void selectedBtnEvent()
        {
            // Only the change to unselected posts the notification, so a listener can clear its
            // select-all state.
            this.isSelected = !this.isSelected;
            if (this.isSelected) {
                return;
            }
            NotificationCenter.Default.Post(FacebookInviteNotification.ChangeSelectAll);
        }

        public void reload(FacebookInvitableFriendData data, int length)
        {
            // Reference comparison: reloading the same object keeps the tick, while a reused row
            // given another friend starts unticked.
            if (this.FriendData != data) {
                this.isSelected = false;
            }
            this.FriendData = data;
            // The avatar image is loaded straight from the friend's URL through the component's
            // icon.
            this.avatarNode.icon = data.Url;
            CommonUI.CommonNameNode commonnameNode = this.nameNode as CommonUI.CommonNameNode;
            commonnameNode.reloadView(data.Name);
            string bgKey = RankingCommon.judgmentCellNodeBg(this.index + 1, length, false);
            this.bgStatus.selectedPage = bgKey;
        }

        public static FacebookInviteCellNode CreateInstance()
        {
            return (FacebookInviteCellNode) UIPackage.CreateObject("FacebookUI", "FacebookInviteCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.bgStatus = this.GetControllerAt(0);
            this.bg = (GLoader) this.GetChildAt(0);
            this.avatarNode = (GComponent) this.GetChildAt(1);
            this.selectedBtn = (FacebookSelectedBtn) this.GetChildAt(2);
            this.nameNode = (GLabel) this.GetChildAt(3);
        }
    }
}
