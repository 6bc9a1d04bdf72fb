/*
 * Raid entry button that shows a red point while RaidDataHandler's CheckIsRefreshRaidCount is
 * true, and reports that state to an EntryComboBox. The combo box comes in through Reload, and
 * both the click handler and ReloadRaidBtn do nothing until it is set. PassZeroTimeNotification
 * triggers a refresh, and OnDestroy removes that registration when Dispose runs.
 */
using GameLib.NotificationCenter;
using FairyGUI;

namespace EducationUI
{
    public partial class RaidBtn : GButton, IEntryButton
	{
        public GGraph guideTouch;
        public GImage bg;
        public GTextField label;
        public GImage redPoint;
        public const string URL = "ui://i5c3g3lso69ttadirp";

		public RaidBtn()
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

        private EntryComboBox _comboBoxNode;
        private void Awake()
        {
            onClick.Add(RaidBtnEvent);

            NotificationCenter.Default.Register("PassZeroTimeNotification", this, (NotificationMessage msg) =>
            {
                ReloadRaidBtn();
            });
		}

        public void Reload(EntryComboBox node)
        {
            _comboBoxNode = node;
            ReloadRaidBtn();

            // Remove then Add keeps a single "raidEntry" value per combo box across repeated
            // Reload calls.
            _comboBoxNode.bools.Remove("raidEntry");
            _comboBoxNode.bools.Add("raidEntry", redPoint.visible);
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this, null);
        }

        private void RaidBtnEvent()
        {
            // Without a combo box from Reload the click is ignored, and the window is not opened.
            if (ObjectConvert.isNull(_comboBoxNode))
            {
                return;
            }
            PopupManager.Instance.ShowWindow<RaidWindow>();
            _comboBoxNode.currentDelay = 0.0f;
            // Saves NextRefreshTime under "LastRefreshRaicCountTimeMark", then refreshes the red
            // point at once instead of waiting for the next notification.
            Common.SetIntegerToUserDefaults(DataHandler<RaidDataHandler>.Instance.NextRefreshTime, "LastRefreshRaicCountTimeMark");
            ReloadRaidBtn();
        }

        public void ReloadRaidBtn()
        {
            if (ObjectConvert.isNull(_comboBoxNode))
            {
                return;
            }
            bool redPointStatus = DataHandler<RaidDataHandler>.Instance.CheckIsRefreshRaidCount();
            redPoint.visible = redPointStatus;
            _comboBoxNode.ReloadDropBtn();
        }

		public static RaidBtn CreateInstance()
		{
			return (RaidBtn)UIPackage.CreateObject("EducationUI", "RaidBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			guideTouch = (GGraph)GetChildAt(0);
			bg = (GImage)GetChildAt(1);
			label = (GTextField)GetChildAt(2);
			redPoint = (GImage)GetChildAt(3);
		}
	}
}
