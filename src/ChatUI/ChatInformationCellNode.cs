/*
 * Renders one chat message as a bubble, on the right for the current user's own messages and on
 * the left for everyone else, with the status controller switching between the two layouts. reload
 * stores the message, fills in the avatar, name, text and send time on the chosen side, and sizes
 * the bubble to the text. Tapping the avatar opens another user's profile through WebVisit.
 */
using FairyGUI;

namespace ChatUI {
    public class ChatInformationCellNode : GComponent {
        
        public Controller status;
        public GButton avatarNode;
        public GTextField leftName;
        public GTextField leftTime;
        public ChatLeftWordsNode leftWordsNode;
        public GTextField rightName;
        public ChatRightWordsNode rightWordsNode;
        public GTextField rightTime;
        
        public const string URL = "ui://lh3tp0semyhy2e";
        
        ChatData _chatData = null;

        public ChatInformationCellNode() {}
        
        public override void ConstructFromResource() {
            base.ConstructFromResource();
            awake();
        }
        
        void awake() {
            avatarNode.onClick.Add(visitEvent);
        }
        
        public void reload(ChatData data) {
            _chatData = data;
            CommonUI.AvatarNode avatar = this.avatarNode as CommonUI.AvatarNode;
            avatar.Reload(data.UserId, data.VipLevel, data.Avatar);
            System.DateTime date = data.SendTime.GetDateTime();
            // A message counts as the user's own when its sender id equals the logged-in user's
            // id.
            if (data.UserId == DataHandler<UserDataHandler>.Instance.GameUserData.userId) {
                status.selectedPage = "right";
                rightName.text = data.UserName;
                // The placeholder label is filled first only so that the text's natural width can
                // be measured.
                rightWordsNode.placeholderLabel.text = data.Msg;
                
                float width = rightWordsNode.placeholderLabel.width;
                // The visible label gets the smaller of the measured width and placeWidth. For
                // example, 180 measured against a 400 cap stays 180, while 520 is clamped to 400
                // so that long text wraps.
                if (width >= rightWordsNode.placeWidth.width) {
                    rightWordsNode.infoLabel.width = rightWordsNode.placeWidth.width;
                } else {
                    rightWordsNode.infoLabel.width = width;
                }
                
                rightWordsNode.infoLabel.text = data.Msg;
                // Shows the hour and minute followed by the month and day, all in parentheses.
                rightTime.text = date.ToString("(HH:mm MM-dd)");
            } else {
                status.selectedPage = "left";
                leftName.text = data.UserName;
                leftWordsNode.placeholderLabel.text = data.Msg;
                
                float width = leftWordsNode.placeholderLabel.width;
                if (width >= leftWordsNode.placeWidth.width) {
                    leftWordsNode.infoLabel.width = leftWordsNode.placeWidth.width;
                } else {
                    leftWordsNode.infoLabel.width = width;
                }
                
                leftWordsNode.infoLabel.text = data.Msg;
                leftTime.text = date.ToString("(HH:mm MM-dd)");
            }
        }
        
        void visitEvent() {
            // Tapping before any reload, or on one's own avatar, does nothing.
            if (_chatData == null) return;
            if (_chatData.UserId == DataHandler<UserDataHandler>.Instance.GameUserData.userId) return;
            DataHandler<UserDataHandler>.Instance.WebVisit(_chatData.UserId);
        }
        
        public static ChatInformationCellNode CreateInstance() {
            return (ChatInformationCellNode)UIPackage.CreateObject("ChatUI", "ChatInformationCellNode");
        }
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            status = this.GetControllerAt(0);
            // Child indices must match the order in the package layout.
            avatarNode = (GButton)this.GetChildAt(0);
            leftName = (GTextField)this.GetChildAt(1);
            leftTime = (GTextField)this.GetChildAt(2);
            leftWordsNode = (ChatLeftWordsNode)this.GetChildAt(3);
            rightName = (GTextField)this.GetChildAt(4);
            rightWordsNode = (ChatRightWordsNode)this.GetChildAt(5);
            rightTime = (GTextField)this.GetChildAt(6);
        }
    }
}
