/*
 * Decides whether a guide may start when the home check notification arrives. The constructor
 * registers BackHomeEvent, each notification runs CheckCanOperation, and CheckTrigger sets
 * Triggered only when the education node exists, the education scene is active, no popup is open
 * and the configured tab matches.
 */
using GameLib.NotificationCenter;

/// <summary>
/// 回到主界面就触发触发
/// </summary>
public class BackHomeGuideTrigger : GuideTrigger
{
    /// <summary>
    /// Passed to both Register and RemoveRegister; the two must match for ClearNotification to drop
    /// this handler.
    /// </summary>
    private const string BackHomeGuideTriggerKey = "BackHomeGuideTrigger";

	public BackHomeGuideTrigger()
	{
		NotificationCenter.Default.Register ("BackHomeGuideCheckNotification", BackHomeGuideTriggerKey, new NotificationDelegate (BackHomeEvent));
	}


	void BackHomeEvent(NotificationMessage msg)
	{
		CheckCanOperation();
	}

    protected override void ClearNotification()
    {
		NotificationCenter.Default.RemoveRegister ("BackHomeGuideCheckNotification", BackHomeGuideTriggerKey, new NotificationDelegate (BackHomeEvent));
    }


	protected override void CheckTrigger ()
	{
		// Reset first so that every early return below leaves the trigger off.
		this.Triggered = false;
		if (EducationUI.EducationNode.educationNode == null)
		{
			return;
		}
		if(!GlobalController.Instance.IsEduScene())
		{
			return;
		}
		var mWindow = SingletonData<PopupManager>.Instance.GetTopWindow ();
		if (mWindow != null) 
		{
			return;
		}

		string tabName = this.GuideConfig.Trigger.TabName;
		// "anything" matches whichever tab is selected; any other value must equal selectedPage
		// exactly.
		if(tabName == "anything")
		{
			Triggered = true;
		}
		else
		{
			Triggered = EducationUI.EducationNode.educationNode.page.selectedPage == tabName;
		}
	}
}
