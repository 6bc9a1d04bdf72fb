/*
 * Re-checks a guide each time a popup window is shown. It fires only when the top window is a
 * PVEAdventureWindow and the player's current PVE chapter and stage both equal the configured
 * ChapterId and StageId.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class CheckGetPveIdleRewardTrigger : GuideTrigger {
	private const string CheckGetPveIdleRewardTriggerKey = "CheckGetPveIdleRewardTrigger";
	public CheckGetPveIdleRewardTrigger() {
		NotificationCenter.Default.Register("PopupWindowOnShowNotification", CheckGetPveIdleRewardTriggerKey, this.OnShowEvent);
	}

	private void OnShowEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("PopupWindowOnShowNotification", CheckGetPveIdleRewardTriggerKey, this.OnShowEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}

		// The as cast gives null when the top window is any other type, so unrelated popups leave
		// the guide off.
		var idleWindow = SingletonData<PopupManager>.Instance.GetTopWindow() as PVEAdventureWindow;
		if (ObjectConvert.isNull(idleWindow)) {
			return;
		}

		// 章节ID
		var selectedId = this.GuideConfig.Trigger.ChapterId;
		// Pve关卡ID
		var stageId = this.GuideConfig.Trigger.StageId;
		var pveData = DataHandler<PveDataHandler>.Instance.PveUserData;
		if (pveData.ChapterId != selectedId) {
			return;
		}
		// Both ids must match, so the right chapter at a different stage still leaves the guide
		// off.
		if (pveData.StageId != stageId) {
			return;
		}
		this.Triggered = true;

	}
}
