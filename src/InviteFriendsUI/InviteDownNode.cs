/*
 * Bottom panel of the invite screen that shows the player's invite code and offers copy, share and
 * import buttons. awake wires the three buttons and fills the code label once, when the component
 * is built. The optional successfulEvent callback runs after a copy and is passed to the import
 * window. Dispose clears it.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;


namespace InviteFriendsUI
{
    public class InviteDownNode : GComponent
    {

        /// <summary>
        /// May stay null; copyEvent checks it before calling, and importEvent passes it along as it
        /// is.
        /// </summary>
        public SuccessfulEvent successfulEvent;
        /// <summary>
        /// Holds a status name that callers set.
        /// </summary>
        public string StatusType;

        public Controller status;
        public GGraph bg;
        public GButton importBtn;
        public GButton shareBtn;
        public GRichTextField descLabel1;
        public GRichTextField descLabel2;
        public GTextField codeLabel;
        public GButton copyBtn;
        public GRichTextField descLabel3;

        public const string URL = "ui://s3qlub9ubce48";
        public InviteDownNode()
        {

        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        private void awake()
        {
            copyBtn.onClick.Add(copyEvent);
            importBtn.onClick.Add(importEvent);
            shareBtn.onClick.Add(shareEvent);
            // MyCode is read once here, so a code that changes later does not update this label.
            codeLabel.text = string.Format(Common.LocalizedStringForKey("inviteBottomYourCodeKey{0}", true),DataHandler<InviteFriendsDataHandler>.Instance.MyCode);

        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void onDestroy()
        {
            successfulEvent = null;
        }

        private void copyEvent()
        {

            // The localized code message is followed on a new line by the share URL, and both go
            // to Common.CopyCodeToString.
            string str = string.Format(Common.LocalizedStringForKey("shareKeyCode[{0}]", true), DataHandler<InviteFriendsDataHandler>.Instance.MyCode);

            str = string.Format("{0}\n{1}", str, DataHandler<InviteFriendsDataHandler>.Instance.InviteShareUrl);

            Common.CopyCodeToString(str);
            // Runs only after the copy, and only when a callback has been set.
            if(successfulEvent!=null){
                successfulEvent();
            }
        }

        private void importEvent()
        {
            // The window receives the callback value current at click time; a later assignment
            // does not reach an already open window.
            InviteImportWindow window = new InviteImportWindow(successfulEvent);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void shareEvent()
        {
            // Share passes only the code message to CopyCodeToString. ShareText then gets a title,
            // that text and the URL separately, and successfulEvent is not called.
            string str = string.Format(Common.LocalizedStringForKey("shareKeyCode[{0}]", true), DataHandler<InviteFriendsDataHandler>.Instance.MyCode);
            Common.CopyCodeToString(str);
            Common.Log("shareEventshareEvent:" + str);
            GameLib.ShareUtil.ShareText(Common.LocalizedStringForKey("Invite Friend", true), str, DataHandler<InviteFriendsDataHandler>.Instance.InviteShareUrl);
        }

        static public InviteDownNode CreateInstance()
        {
            return (InviteDownNode)UIPackage.CreateObject("InviteFriendsUI", "InviteDownNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Fields are bound by controller and child index; children 3 and 8 are not stored.
            status = GetControllerAt(0);
            bg = (GGraph)GetChildAt(0);
            importBtn = (GButton)GetChildAt(1);
            shareBtn = (GButton)GetChildAt(2);
            descLabel1 = (GRichTextField)GetChildAt(4);
            descLabel2 = (GRichTextField)GetChildAt(5);
            codeLabel = (GTextField)GetChildAt(6);
            copyBtn = (GButton)GetChildAt(7);
            descLabel3 = (GRichTextField)GetChildAt(9);
        }
    }
}
