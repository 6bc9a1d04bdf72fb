/*
 * Button that opens the invite-friends window and shows a red point while InviteFriendsDataHandler
 * reports a reward that can be claimed. Awake wires the click and registers three notifications
 * that all refresh the red point the same way. It then refreshes once, so the initial state is
 * right without waiting for a message. OnDestroy, called from Dispose before the base cleanup,
 * removes all three registrations for this instance.
 */
using GameLib.NotificationCenter;
using FairyGUI;

namespace EducationUI
{
	public partial class InviteRewardBtn : GButton
	{
        public GImage background;
        public GImage redPoint;
        public const string URL = "ui://i5c3g3lsrgodtadiou";

		public InviteRewardBtn()
		{}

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
            onClick.Add(InviteRewardBtnEvent);

            NotificationCenter.Default.Register("InviteFriendsGetReward", this, (NotificationMessage msg) =>
            {
                ReloadInviteBtn();
            });

            NotificationCenter.Default.Register("InviteFriendsDataReload", this, (NotificationMessage msg) =>
            {
                ReloadInviteBtn();
            });

            NotificationCenter.Default.Register("InviteFriendsDataReloadAll", this, (NotificationMessage msg) =>
            {
                ReloadInviteBtn();
            });

            ReloadInviteBtn();
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("InviteFriendsGetReward", this, null);
            NotificationCenter.Default.RemoveRegister("InviteFriendsDataReload", this, null);
            NotificationCenter.Default.RemoveRegister("InviteFriendsDataReloadAll", this, null);
        }

        private void InviteRewardBtnEvent()
        {
            // Each click builds a new InviteFriendsWindow with the "mainInterface" argument and
            // hands it to PopupManager.
            InviteFriendsWindow vc = new InviteFriendsWindow("mainInterface");
            PopupManager.Instance.ShowWindow(vc);
        }

        public void ReloadInviteBtn()
        {
            // Public so other code can force a refresh. The red point follows HadCanGetReward
            // exactly and hides when it returns false.
            redPoint.visible = DataHandler<InviteFriendsDataHandler>.Instance.HadCanGetReward();
        }

		public static InviteRewardBtn CreateInstance()
		{
			return (InviteRewardBtn)UIPackage.CreateObject("EducationUI", "InviteRewardBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(1);
			redPoint = (GImage)GetChildAt(2);
		}
	}
}
