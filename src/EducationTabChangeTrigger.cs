/*
 * Fires on a tab change when no popup is open, any manto named in the config is unlocked, and the
 * selected tab matches the config or the config says "anything".
 */
using GameLib.NotificationCenter;

public class EducationTabChangeTrigger : GuideTrigger
{
    private const string EducationTabChangeTriggerKey = "EducationTabChangeTrigger";

    public EducationTabChangeTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabChangeNotification",
                    EducationTabChangeTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }
    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification",
                EducationTabChangeTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow != null)
        {
            return;
        }

        var tabName = this.GuideConfig.Trigger.TabName;
        // A MantoId of 0 means there is no manto condition.
        var mantoId = this.GuideConfig.Trigger.MantoId;

        // With a nonzero id, a missing cache entry or any status other than MantoStatus.Unlocked
        // returns. For example, a MantoId of 3 that is still locked leaves Triggered false even on
        // the right tab.
        if (mantoId != 0)
        {
            var mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);

            if (mantoData == null)
            {
                return;
            }

            if(mantoData.Status != MantoStatus.Unlocked)
            {
                return;
            }
        }
        // "anything" accepts every tab; otherwise the selected page must equal TabName exactly.
        if (tabName == "anything")
        {
            this.Triggered = true;
        }
        else if (EducationUI.EducationNode.educationNode.page.selectedPage == tabName)
        {
            this.Triggered = true;
        }
        else
        {
            // This repeats the reset from the top, so Triggered is false whenever the tab does not
            // match.
            this.Triggered = false;
        }
    }
}
