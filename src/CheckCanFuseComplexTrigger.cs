/*
 * Re-checks a guide when the player returns home or switches education tabs. It fires only in the
 * education scene with no popup open, on the trade page, at exactly the configured user level, and
 * before any related guide is complete. Both notifications share one handler, and
 * ClearNotification removes the same name, key and handler pairs that the constructor registers.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class CheckCanFuseComplexTrigger : GuideTrigger {
	private const string CheckCanFuseComplexTriggerKey = "CheckCanFuseComplexTrigger";
	public CheckCanFuseComplexTrigger() {
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckCanFuseComplexTriggerKey, this.OnShowEvent);
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckCanFuseComplexTriggerKey, this.OnShowEvent);
	}

	private void OnShowEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckCanFuseComplexTriggerKey, this.OnShowEvent);
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckCanFuseComplexTriggerKey, this.OnShowEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}

		if (!GlobalController.Instance.IsEduScene()) {
			return;
		}

		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}
		//当前选中的Tab不等于触发条件的Tab要求
		if (EducationUI.EducationNode.educationNode.page.selectedPage != "trade") {
			return;
		}

		//玩家等级不满足要求，不触发
		var level = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
		var triLevel = this.GuideConfig.Trigger.UserLevel;
		// The level must match exactly, so a player one level above the configured level no longer
		// triggers the guide.
		if (level != triLevel) {
			return;
		}

		//关联引导已经完成 -> 不触发
		var relevanceIds = this.GuideConfig.RelevanceIds;
		foreach (var item in relevanceIds) {
			var bComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(item);
			if (bComplete) {
				return;
			}
		}

		var tabName = this.GuideConfig.Trigger.TabName;
		// This line is reached only when the trade page is selected, so the result is true only if
		// the configured TabName is also trade.
		this.Triggered = EducationUI.EducationNode.educationNode.page.selectedPage == tabName;
	}

}
