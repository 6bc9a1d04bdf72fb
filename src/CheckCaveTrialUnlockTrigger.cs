/*
 * Re-checks a guide when a system unlock notification arrives or the player returns home. It fires
 * once caveOfTrials is unlocked, as long as the education node exists and no popup window is on
 * top.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class CheckCaveTrialUnlockTrigger : GuideTrigger {
	private const string CheckCaveTrialUnlockTriggerKey = "CheckCaveTrialUnlockTrigger";
	public CheckCaveTrialUnlockTrigger() {
		NotificationCenter.Default.Register("GuideUnlockSystemNotification", CheckCaveTrialUnlockTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckCaveTrialUnlockTriggerKey, this.TabChangeEvent);
	}

	private void TabChangeEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification", CheckCaveTrialUnlockTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckCaveTrialUnlockTriggerKey, this.TabChangeEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}

		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}

		//军阀试炼功能已解锁
		var bUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("caveOfTrials");
		// The popup check comes first, so an unlock that happens while a popup is open leaves the
		// guide off until a later notification re-runs the check.
		this.Triggered = bUnlocked;
	}

}
