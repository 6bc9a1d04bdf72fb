/*
 * Entry button for daily quests that shows a red point when DailyQuestsDataHandler reports
 * something claimable, and keeps an EntryComboBox informed of that state. Awake only wires the
 * click and three refresh notifications. _comboBoxNode is set only by Reload, so Reload has to run
 * before a notification or click reaches ReloadQuestsBtn or QuestsBtnEvent, since both use the
 * combo box.
 */
using GameLib.NotificationCenter;
using FairyGUI;

namespace EducationUI
{
    public partial class QuestsBtn : GButton, IEntryButton
	{
        public GGraph guideTouch;
        public GImage bg;
        public GTextField label;
        public GImage redPoint;
        public const string URL = "ui://i5c3g3lsdw85adify";

		public QuestsBtn()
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
            onClick.Add(QuestsBtnEvent);

            NotificationCenter.Default.Register("DailyQuestsGetReward", this, (NotificationMessage msg) =>
            {
                ReloadQuestsBtn();
            });

            NotificationCenter.Default.Register("DailyQuestsDataReload", this, (NotificationMessage msg) =>
            {
                ReloadQuestsBtn();
            });

            NotificationCenter.Default.Register("DailyQuestsPassZeroTime", this, (NotificationMessage msg) =>
            {
                ReloadQuestsBtn();
            });
		}

        /// <summary>
        /// Stores the combo box, refreshes the red point, then records it under "dailyQuestsEntry"
        /// in the combo box's bools. Removing the key first lets repeated calls replace the value.
        /// Notification refreshes update the red point and call ReloadDropBtn, but they leave this
        /// bools entry as the last Reload set it.
        /// </summary>
        public void Reload(EntryComboBox node)
        {
            _comboBoxNode = node;
            ReloadQuestsBtn();

            _comboBoxNode.bools.Remove("dailyQuestsEntry");
            _comboBoxNode.bools.Add("dailyQuestsEntry", redPoint.visible);
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("DailyQuestsGetReward", this, null);
            NotificationCenter.Default.RemoveRegister("DailyQuestsDataReload", this, null);
            NotificationCenter.Default.RemoveRegister("DailyQuestsPassZeroTime", this, null);
        }

        private void QuestsBtnEvent()
        {
            PopupManager.Instance.ShowWindow<DailyQuestsWindow>();
            // Opening the window also resets the combo box's currentDelay to 0.
            _comboBoxNode.currentDelay = 0.0f;
        }

        public void ReloadQuestsBtn()
        {
            redPoint.visible = DataHandler<DailyQuestsDataHandler>.Instance.HadCanClaim();
            _comboBoxNode.ReloadDropBtn();
        }

		public static QuestsBtn CreateInstance()
		{
			return (QuestsBtn)UIPackage.CreateObject("EducationUI", "QuestsBtn");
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
