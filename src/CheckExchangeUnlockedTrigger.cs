/*
 * Re-checks an exchange guide only when the exchange unlock animation begins. It fires if the
 * trade page shows its order view, no popup is open, no related guide is complete, and the trade
 * data reports the exchange as unlocked.
 */
using GameLib.NotificationCenter;

public class CheckExchangeUnlockedTrigger : GuideTrigger {
	private const string CheckExchangeUnlockedTriggerKey = "CheckExchangeUnlockedTrigger";
	public CheckExchangeUnlockedTrigger() {
		NotificationCenter.Default.Register("GuideUnlockExchangeAniBeginNotification", CheckExchangeUnlockedTriggerKey, this.ExchangeAniBeginEvent);
	}

	private void ExchangeAniBeginEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideUnlockExchangeAniBeginNotification", CheckExchangeUnlockedTriggerKey, this.ExchangeAniBeginEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}
		//当前选中的Tab不等于触发条件的Tab要求
		if (EducationUI.EducationNode.educationNode.page.selectedPage != "trade") {
			return;
		}
		//当前选中的Tab不等于触发条件的Tab内Button要求
		if (EducationUI.EducationNode.educationNode.tradeNode.type != "order") {
			return;
		}


		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}

		//关联引导已经完成 -> 不触发
		var relevanceIds = this.GuideConfig.RelevanceIds;
		// One completed related guide is enough to block this guide, while an empty RelevanceIds
		// list blocks nothing.
		foreach (var item in relevanceIds) {
			var bComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(item);
			if (bComplete) {
				return;
			}
		}

		this.Triggered = DataHandler<TradeDataHandler>.Instance.isExchangeUnlocked();
	}

}
