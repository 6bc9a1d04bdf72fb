/*
 * Displays the friend gold boost percentage from FriendDataHandler. It reads the value once when
 * built and again on each FriendDataReload notification. OnDestroy, which Dispose calls, removes
 * the registration.
 */
using GameLib.NotificationCenter;
using FairyGUI;

namespace EducationUI
{
	public partial class GoldBoostBtn : GButton
	{
        public Controller boostStatus;
        public GTextField valueLabel;
        public const string URL = "ui://i5c3g3lscryjadijs";

		public GoldBoostBtn()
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
            Reload();
            NotificationCenter.Default.Register("FriendDataReload", this, (NotificationMessage msg) =>
            {
                Reload();
            });
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("FriendDataReload", this, null);
        }

        private void Reload()
        {
            int value = DataHandler<FriendDataHandler>.Instance.FbFriendGoldBoostPercent;
            // A value of 0 or less selects the hide page, but the label is still written, so it
            // always holds the formatted text for the value just read.
            boostStatus.selectedPage = value > 0 ? "show" : "hide";
            // The localized string is used as a format pattern. A value of 15 with the pattern
            // unchanged gives "+15%".
            valueLabel.text = string.Format(Common.LocalizedStringForKey("+{0}%", true), value);
        }

		public static GoldBoostBtn CreateInstance()
		{
			return (GoldBoostBtn)UIPackage.CreateObject("EducationUI", "GoldBoostBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			boostStatus = GetControllerAt(0);
			valueLabel = (GTextField)GetChildAt(2);
		}
	}
}
