/*
 * Re-checks a speed-up guide when a foreman cooldown notification arrives, when the education tab
 * changes, and when the player returns home. It fires only when the education node is present, no
 * popup is open, the selected page equals the configured TabName, foremanSkillRefresh is unlocked,
 * and some foreman in a manto is cooling down.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class CheckCanSpeedupCowboySkillTrigger : GuideTrigger {
	private const string CheckCanSpeedupCowboySkillTriggerKey = "CheckCanSpeedupCowboySkillTrigger";
	public CheckCanSpeedupCowboySkillTrigger() {
		NotificationCenter.Default.Register("GuideTriggerForemanCooldownNotification", CheckCanSpeedupCowboySkillTriggerKey, this.CowboySkillEvent);
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckCanSpeedupCowboySkillTriggerKey, this.CowboySkillEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckCanSpeedupCowboySkillTriggerKey, this.CowboySkillEvent);
	}

	private void CowboySkillEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideTriggerForemanCooldownNotification", CheckCanSpeedupCowboySkillTriggerKey, this.CowboySkillEvent);
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckCanSpeedupCowboySkillTriggerKey, this.CowboySkillEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckCanSpeedupCowboySkillTriggerKey, this.CowboySkillEvent);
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

		//当前选中的Tab不等于触发条件的Tab要求
		var tabName = this.GuideConfig.Trigger.TabName;
		// The required tab comes from config rather than a fixed string, so the same class can
		// target a different page.
		if (tabName != EducationUI.EducationNode.educationNode.page.selectedPage) {
			return;
		}

		//技能还没解锁
		var bSkillUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("foremanSkillRefresh");
		if (!bSkillUnlocked) {
			return;
		}
		//角色技能正在冷却
		var cooldownForeman = DataHandler<ForemanDataHandler>.Instance.GetCooldownForemanInManto();
		// Null means no foreman in a manto is on cooldown, so there is nothing to speed up.
		if (cooldownForeman == null) {
			return;
		}

		this.Triggered = true;
	}

}
