/*
 * Re-checks a decoration guide on system unlocks, when the player returns home, and on tab
 * changes. It fires once decoration is unlocked while any page other than weapon is shown and no
 * popup is open.
 */
using GameLib.NotificationCenter;

public class CheckDecorationUnlockedTrigger : GuideTrigger {
	private const string CheckDecorationUnlockedTriggerKey = "CheckDecorationUnlockedTrigger";
	public CheckDecorationUnlockedTrigger() {
		NotificationCenter.Default.Register("GuideUnlockSystemNotification", CheckDecorationUnlockedTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckDecorationUnlockedTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckDecorationUnlockedTriggerKey, this.TabChangeEvent);
	}

	private void TabChangeEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification", CheckDecorationUnlockedTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckDecorationUnlockedTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckDecorationUnlockedTriggerKey, this.TabChangeEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;


		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}

		//当前选中的Tab是weapon，不触发
		if (EducationUI.EducationNode.educationNode.page.selectedPage == "weapon") {
			return;
		}

		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}

		//战阵功能已解锁
		var bUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("decoration");
		// Tab changes re-run the check, so leaving the weapon page later can turn the guide on
		// without a new unlock notification.
		this.Triggered = bUnlocked;
	}
}
