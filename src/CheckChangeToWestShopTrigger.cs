/*
 * Re-checks a shop guide after the education tab unlock animation ends, on tab changes, when the
 * player returns home, and on system unlocks. It fires only while the weapon page is selected, no
 * popup is open, and westShop is unlocked. Listening to four notifications lets the check catch
 * whichever of these conditions becomes true last.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class CheckChangeToWestShopTrigger : GuideTrigger {
	private const string CheckChangeToWestShopTriggerKey = "CheckChangeToWestShopTrigger";
	public CheckChangeToWestShopTrigger() {
		NotificationCenter.Default.Register("EducationTabUnlcokAnimationEndNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
		NotificationCenter.Default.Register("GuideUnlockSystemNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
	}

	private void ChangeToWestShopEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("EducationTabUnlcokAnimationEndNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
		NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification", CheckChangeToWestShopTriggerKey, this.ChangeToWestShopEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;
		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}
		//当前选中的Tab不等于触发条件的Tab要求
		if (EducationUI.EducationNode.educationNode.page.selectedPage != "weapon") {
			return;
		}

		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}

		//商店功能已解锁
		var bUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop");
		// While the shop is locked the result stays false, and a later
		// GuideUnlockSystemNotification re-runs the check once it unlocks.
		this.Triggered = bUnlocked;
	}

}
