/*
 * Drives the challenge entry button, whose red point follows whether the challenge data handler
 * reports a claimable reward. A click opens the challenge window and zeroes the combo box's
 * currentDelay. The data reload and reward-claim notifications both refresh the red point. Reload
 * must run first with the owning EntryComboBox, since each refresh calls ReloadDropBtn on it.
 * Reload also stores the red point state under "challenge" in the combo box's bools.
 */
using FairyGUI;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class ChallengeBtn : FairyGUI.GButton, IEntryButton
	{
		private EntryComboBox _comboBoxNode;

		public const string URL = "ui://i5c3g3lsmavatadiod";

		public GImage bg;
		public GTextField label;
		public GImage redPoint;
		public GGraph guideTouch;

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
			onClick.Add(ChallengeBtnEvent);

			NotificationCenter.Default.Register("ChallengeDataReload", this, delegate
			{
				ReloadChallengeBtn();
			});

			NotificationCenter.Default.Register("ChallengeGetRewardResult", this, delegate
			{
				ReloadChallengeBtn();
			});
		}


		void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("ChallengeDataReload", this, null);
			NotificationCenter.Default.RemoveRegister("ChallengeGetRewardResult", this, null);
		}

		public void Reload(EntryComboBox node)
		{
			_comboBoxNode = node;
			ReloadChallengeBtn();
			_comboBoxNode.bools.Remove("challenge");
			_comboBoxNode.bools.Add("challenge", redPoint.visible);
		}
		void ChallengeBtnEvent()
		{
			PopupManager.Instance.ShowWindow<ChallengeWindow>();
			// The bag and cowboy buttons reset currentDelay on click in the same way.
			_comboBoxNode.currentDelay = 0;
		}

		void ReloadChallengeBtn()
		{
			redPoint.visible = DataHandler<ChallengeDataHandler>.Instance.CheckHasReward();

			_comboBoxNode.ReloadDropBtn();
		}

		public static ChallengeBtn CreateInstance()
		{
			return (ChallengeBtn)UIPackage.CreateObject("EducationUI", "ChallengeBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)this.GetChildAt(0);
			label = (FairyGUI.GTextField)this.GetChildAt(1);
			redPoint = (FairyGUI.GImage)this.GetChildAt(2);
			guideTouch = (FairyGUI.GGraph)this.GetChildAt(3);
		}
	}
}
