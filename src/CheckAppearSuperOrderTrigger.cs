/*
 * Watches trade completion results. When a successful result's change set holds a main trade entry
 * with a "superTradeEndTime" key, it runs CheckCanOperation. CheckTrigger then fires only while
 * the trade tab is selected and no popup is open.
 */
using GameHTTP;
using GameLib.NotificationCenter;

/// <summary>
/// 触发出现特勤单
/// </summary>
public class CheckAppearSuperOrderTrigger : GuideTrigger
{
    private const string CheckAppearSuperOrderTriggerKey = "CheckAppearSuperOrderTrigger";
	public CheckAppearSuperOrderTrigger()
	{
		NotificationCenter.Default.Register ("CompleteTradeResult", CheckAppearSuperOrderTriggerKey, new NotificationDelegate (CompleteTradeResultEvent));
	}

	void CompleteTradeResultEvent(NotificationMessage msg)
	{
		WebSocketMessage mInfo = msg.UserInfo as WebSocketMessage;
		// Failed results are ignored before any of the data is read.
		if (mInfo.ErrorCode != ErrorCode.ERROR_SUCCEED)
		{
			return;
		}

		// Walks the result data as nested dictionaries changeObject, then trade, then main; a null
		// here means the result carried no main trade entries.
		var data = mInfo.Data.toDictionary().dictionaryValue("changeObject").dictionaryValue("trade").dictionaryValue("main");
		if(data == null)
		{
			return;
		}

		// Each value under main is one trade entry, and CheckCanOperation runs for each entry
		// carrying superTradeEndTime.
		foreach(object viewValue in data.Values)
		{
			var viewData = viewValue.toDictionary();
			if(viewData.containsKey("superTradeEndTime"))
			{
				CheckCanOperation();
			}
		}
	}

    protected override void ClearNotification()
    {
		NotificationCenter.Default.RemoveRegister ("CompleteTradeResult", CheckAppearSuperOrderTriggerKey, new NotificationDelegate (CompleteTradeResultEvent));
    }

    // 触发检测
    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // Only the "trade" tab qualifies, compared as an exact string.
        if (EducationUI.EducationNode.educationNode.page.selectedPage != "trade")
        {
            return;
        }

        // 条件是没有任何窗口打开
        var mWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if (mWindow != null)
        {
            return;
        }

        this.Triggered = true;
    }


}
