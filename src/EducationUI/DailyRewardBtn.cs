/*
 * Drives the daily reward entry button, whose red point is lit while the check-in data's CheckIn
 * flag is false. The red point is set in Awake and refreshed on the zero-time and daily-reward
 * notifications. A click posts a guide step notification and opens the daily rewards window.
 * Reload only stores the combo box and refreshes the red point. Unlike the bag and challenge
 * buttons, it writes no bools entry, never calls ReloadDropBtn and never resets currentDelay.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

namespace EducationUI
{
	public class DailyRewardBtn : FairyGUI.GButton ,IEntryButton
	{
		private EntryComboBox _comboBoxNode;

		public const string URL = "ui://i5c3g3lsavd9adimk";

		public GImage bg;
		public GGraph guideTouch;
		public GImage redPoint;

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

		void Awake()
		{
			onClick.Add(DailyRewardBtnEvent);

			NotificationCenter.Default.Register("PassZeroTimeNotification", this, delegate (NotificationMessage msg)
			{
				ReloadDailyRewardBtn();
			});
			NotificationCenter.Default.Register("DailyDataGetDailyRewardNotification", this, delegate(NotificationMessage msg)
			{
				ReloadDailyRewardBtn();
			});

			// Setting the red point here as well makes it correct before Reload is first called.
			redPoint.visible = !DataHandler<CheckInRewardDataHandler>.Instance.getCheckInRewardData().CheckIn;
		}

		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this, null);
			NotificationCenter.Default.RemoveRegister("DailyDataGetDailyRewardNotification", this, null);
		}

		public void Reload(EntryComboBox node)
		{
			_comboBoxNode = node;
			ReloadDailyRewardBtn();
		}

		void DailyRewardBtnEvent()
		{
			NotificationCenter.Default.Post("GuideStepInTouchDailyRewardsButtonNotification", null);
			PopupManager.Instance.ShowWindow<DailyRwardsWindow>();
		}
		
		void ReloadDailyRewardBtn()
		{
			redPoint.visible = !DataHandler<CheckInRewardDataHandler>.Instance.getCheckInRewardData().CheckIn;
		}

		public static DailyRewardBtn CreateInstance()
		{
			return (DailyRewardBtn)UIPackage.CreateObject("EducationUI", "DailyRewardBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)this.GetChildAt(1);
			guideTouch = (FairyGUI.GGraph)this.GetChildAt(2);
			redPoint = (FairyGUI.GImage)this.GetChildAt(3);
		}
	}
}
