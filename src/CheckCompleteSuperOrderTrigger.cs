/*
 * Re-checks a guide after a trade completes, and fires when the trade page is open with no popup
 * on top.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class CheckCompleteSuperOrderTrigger : GuideTrigger {
	private const string CheckCompleteSuperOrderTriggerKey = "CheckCompleteSuperOrderTrigger";
	public CheckCompleteSuperOrderTrigger() {
		NotificationCenter.Default.Register("CompleteTradeResult", CheckCompleteSuperOrderTriggerKey, this.CompleteTradeResultEvent);
	}

	private void CompleteTradeResultEvent(NotificationMessage msg) {
		// The request's userData is read as a flag, and only a true value leads to a check, so
		// other trade completions are ignored.
		var req = (msg.Source as GameHTTP.WebSocketRequest);
		var bOpen = ObjectConvert.toBool(req.userData);
		if (bOpen) {
			this.CheckCanOperation();
		}
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("CompleteTradeResult", CheckCompleteSuperOrderTriggerKey, this.CompleteTradeResultEvent);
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

		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}
		// No config values are read, so passing the page and popup checks is enough to fire the
		// guide.
		this.Triggered = true;
	}

}
