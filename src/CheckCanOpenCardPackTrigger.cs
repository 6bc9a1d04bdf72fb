/*
 * Re-checks a card-pack guide on tab changes, after the manto unlock animation ends, and when the
 * player returns home. It fires only when the education node is present, no popup is on top, the
 * cowboy system is unlocked, the cached data for the configured CowboyPackageId is not empty, and
 * guide 55 is complete. All three notifications go to one handler, and ClearNotification removes
 * each of them.
 */
using GameLib.NotificationCenter;
using UnityEngine;

// 检测是否可以开启卡牌包
public class CheckCanOpenCardPackTrigger : GuideTrigger {
	private const string CheckCanOpenCardPackTriggerKey = "CheckCanOpenCardPackTrigger";
	public CheckCanOpenCardPackTrigger() {
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckCanOpenCardPackTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("GuideStepInMantoUnlockAniEndNotification", CheckCanOpenCardPackTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckCanOpenCardPackTriggerKey, this.TabChangeEvent);
	}

	private void TabChangeEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckCanOpenCardPackTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("GuideStepInMantoUnlockAniEndNotification", CheckCanOpenCardPackTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckCanOpenCardPackTriggerKey, this.TabChangeEvent);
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

		var bUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cowboy");
		if (!bUnlocked) {
			return;
		}
		//牛仔reward的数量如果已经为0,不触发
		var cowboyId = this.GuideConfig.Trigger.CowboyPackageId;
		var cowboyData = DataHandler<CowboyPackageDataHandler>.Instance.GetCacheData(cowboyId);
		// An empty cached collection for the package id leaves nothing to open, so the guide stays
		// off.
		if (cowboyData.Count == 0) {
			return;
		}

		//55引导已经完成
		var bGuideStepComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(55);
		// This guide waits for guide 55 and cannot fire until that guide is complete.
		if (!bGuideStepComplete) {
			return;
		}
		this.Triggered = true;
	}

}
