/*
 * Re-checks a guide when the tier-upgrade window notification arrives, and fires whenever the
 * education node exists; no config values or popup state are read.
 */
using GameLib.NotificationCenter;

// 检测是否升阶成功
public class CheckUpgradeTierTrigger : GuideTrigger {
	private const string CheckUpgradeTierTriggerKey = "CheckUpgradeTierTrigger";
	public CheckUpgradeTierTrigger() {
		NotificationCenter.Default.Register("GuideCowboyUpgradeTierWindowNotification", CheckUpgradeTierTriggerKey, this.UpgradeTierEvent);
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideCowboyUpgradeTierWindowNotification", CheckUpgradeTierTriggerKey, this.UpgradeTierEvent);
	}

	private void UpgradeTierEvent(NotificationMessage msg) {
		// The payload is ignored, so the arrival of the notification is what decides the result.
		this.CheckCanOperation();
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}
		this.Triggered = true;
	}

}
