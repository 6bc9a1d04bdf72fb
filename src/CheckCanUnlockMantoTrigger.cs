/*
 * Re-checks a manto-unlock guide on tab changes, on user and resource data reloads, and when the
 * player returns home, so a change in resources re-runs the check without a tab switch. It fires
 * when the configured manto exists, its first unlock cost is affordable, it is still Undiscovered,
 * guide 13 is not complete, and the manto's canUnlockByUserLevel flag is set.
 */
using GameLib.NotificationCenter;
using UnityEngine;

// 检测是否可以发现藏品
public class CheckCanUnlockMantoTrigger : GuideTrigger {
	private const string CheckCanUnlockMantoTriggerKey = "CheckCanUnlockMantoTrigger";
	public CheckCanUnlockMantoTrigger() {
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("UserDataReload", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("ResourceDataReload", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
	}

	private void TabChangeEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("UserDataReload", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("ResourceDataReload", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckCanUnlockMantoTriggerKey, this.TabChangeEvent);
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
		//可以解锁的藏品
		var mantoId = this.GuideConfig.Trigger.MantoId;
		// A MantoId of 0 is treated as no manto configured, so the cache lookup is skipped.
		if (mantoId == 0) {
			return;
		}
		var mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);
		if (mantoData == null) {
			return;
		}
		//检测可解锁的消耗个数
		var costId = mantoData.unlockCostId;
		// Only the first entry of the unlock cost is checked, and CheckEnough must return
		// ServerErrorCode.OK for the player to count as able to afford it.
		var costItem = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
		var error = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costItem);
		if (error != ServerErrorCode.OK) {
			return;
		}
		if (mantoData.Status != MantoStatus.Undiscovered) {
			return;
		}

		//指定引导已经完成不再触发
		var bGuidePart1Complete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(13);
		if (bGuidePart1Complete) {
			return;
		}
		// The result follows the manto's level gate, so a manto that passes every other check can
		// still leave the guide off.
		this.Triggered = mantoData.canUnlockByUserLevel;
	}

}
