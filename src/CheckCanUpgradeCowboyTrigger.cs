/*
 * Re-checks an upgrade guide when a system unlocks, when the manto unlock animation ends, and on
 * tab changes. It fires only when the education node is present, no popup is open, some foreman in
 * a manto can upgrade, at least FoodCount food entries are in stock, and shortcutUpgradeCowboy is
 * unlocked. ClearNotification removes the same three registrations in a different order.
 */
using GameLib.NotificationCenter;
using UnityEngine;

// 检测是否可以升级角色
public class CheckCanUpgradeCowboyTrigger : GuideTrigger {
	private const string CheckCanUpgradeCowboyTriggerKey = "CheckCanUpgradeCowboyTrigger";
	public CheckCanUpgradeCowboyTrigger() {
		NotificationCenter.Default.Register("GuideUnlockSystemNotification", CheckCanUpgradeCowboyTriggerKey, this.mantoUnlockEvent);
		NotificationCenter.Default.Register("GuideStepInMantoUnlockAniEndNotification", CheckCanUpgradeCowboyTriggerKey, this.mantoUnlockEvent);
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckCanUpgradeCowboyTriggerKey, this.mantoUnlockEvent);
	}

	private void mantoUnlockEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification", CheckCanUpgradeCowboyTriggerKey, this.mantoUnlockEvent);
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckCanUpgradeCowboyTriggerKey, this.mantoUnlockEvent);
		NotificationCenter.Default.RemoveRegister("GuideStepInMantoUnlockAniEndNotification", CheckCanUpgradeCowboyTriggerKey, this.mantoUnlockEvent);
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

		var mantoId = this.GuideConfig.Trigger.MantoId;
		var foreman = DataHandler<ForemanDataHandler>.Instance.getInMantoCanUpgradeForeman();
		if (foreman == null) {
			return;
		}
		//食物不够不触发
		var foodCount = this.GuideConfig.Trigger.FoodCount;
		// This counts food entries with a positive count, not total units. For example, with
		// FoodCount set to 2, holding 5 of one food and none of the others gives 1, which blocks
		// the guide.
		var foods = DataHandler<FoodDataHandler>.Instance.GetFoodDatas(x => x.Count > 0).Count;
		if (foods < foodCount) {
			return;
		}

		//快捷升级牛仔的按钮未解锁，不触发
		var bSystemUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("shortcutUpgradeCowboy");
		this.Triggered = bSystemUnlock;
	}

}
