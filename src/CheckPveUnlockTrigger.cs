/*
 * Fires the PVE guide when the education screen shows the configured tab with no popup open and
 * "pveBattle" is unlocked. It listens only to tab changes and tab unlock animation ends, so a
 * system unlock alone does not rerun this check.
 */
using GameLib.NotificationCenter;

public class CheckPveUnlockTrigger : GuideTrigger
{
    private const string CheckPveUnlockTriggerKey = "CheckPveUnlockTrigger";

    public CheckPveUnlockTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabChangeNotification",
                    CheckPveUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabUnlcokAnimationEndNotification",
                    CheckPveUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }
    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification",
                CheckPveUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabUnlcokAnimationEndNotification",
                CheckPveUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // Any open popup blocks the guide.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow != null)
        {
            return;
        }

        // The tab is matched as an exact string. A config tab of "anything" has no special meaning
        // here, unlike in EducationTabChangeTrigger.
        var tabName = this.GuideConfig.Trigger.TabName;
        if (EducationUI.EducationNode.educationNode.page.selectedPage != tabName)
        {
            return;
        }

        // Reached only with the node present, no popup open and the configured tab selected.
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("pveBattle");
    }
}
