/*
 * Button that opens FreeRewardsWindow and carries a red point that appears when the stored mark
 * has passed and again on each PassZeroTimeNotification. Awake wires the click, compares the
 * stored mark with the current NTP time and registers for the notification. OnDestroy, run from
 * Dispose, removes that registration.
 */
using GameLib.NotificationCenter;
using FairyGUI;

namespace EducationUI
{
	public partial class FreeAdRewardBtn : GButton
	{
        public GGraph downGraph;
        public GGraph upGraph;
        public GImage redPoint;
        public const string URL = "ui://i5c3g3lsqh39tadipe";

		public FreeAdRewardBtn()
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

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this, null);
        }

        private void Awake()
        {
            onClick.Add(ClickFreeAdRewardBtnEvent);
            int lastTime = Common.IntegerFromUserDefaults("ZeroTimeForFreeAdRewardBtnRedPointMark");
            // When the saved mark is earlier than NTPManger.Instance.time, the red point is shown
            // and ZeroTimeStamp is saved as the new mark, so later constructions compare against
            // that value.
            if (lastTime < NTPManger.Instance.time)
            {
                redPoint.visible = true;
                Common.SetIntegerToUserDefaults(NTPManger.Instance.ZeroTimeStamp, "ZeroTimeForFreeAdRewardBtnRedPointMark");
            }

            NotificationCenter.Default.Register("PassZeroTimeNotification", this, (NotificationMessage msg) =>
            {
                redPoint.visible = true;
            });
        }

        private void ClickFreeAdRewardBtnEvent()
        {
            // Clicking hides the red point. It comes back only through the check in Awake or the
            // notification.
            redPoint.visible = false;
            PopupManager.Instance.ShowWindow<FreeRewardsWindow>();
        }

		public static FreeAdRewardBtn CreateInstance()
		{
			return (FreeAdRewardBtn)UIPackage.CreateObject("EducationUI", "FreeAdRewardBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			downGraph = (GGraph)GetChildAt(0);
			upGraph = (GGraph)GetChildAt(3);
			redPoint = (GImage)GetChildAt(4);
		}
	}
}
