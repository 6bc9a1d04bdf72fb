/*
 * Checks, after a popup shows or hides, whether the configured window is on top and at least one
 * league battle has been recorded. If so, it fires when a prerequisite guide is complete. Both
 * popup notifications share one handler and key. Unlike the tab triggers, this one needs a popup
 * to be open.
 */
using GameLib.NotificationCenter;

public class CheckLeagueBattleAfterTrigger : GuideTrigger
{
    private const string CheckLeagueBattleAfterTriggerKey = "CheckLeagueBattleAfterTrigger";

    public CheckLeagueBattleAfterTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowOnShowNotification",
                    CheckLeagueBattleAfterTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowOnHideNotification",
                    CheckLeagueBattleAfterTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }
    private void OnShowEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowOnShowNotification",
                CheckLeagueBattleAfterTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification",
                CheckLeagueBattleAfterTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // With no popup open, the method returns before CheckTopWindow is consulted.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow == null)
        {
            return;
        }

        // Trigger.ResourceName names the window that must be topmost. Any other top window leaves
        // Triggered false.
        var windowName = this.GuideConfig.Trigger.ResourceName;
        if (PopupManager.Instance.CheckTopWindow(windowName) == false)
        {
            return;
        }

        // A league count of zero returns early.
        var leagueCount = DataHandler<BattleDataHandler>.Instance.battleLeagueCount;
        if (leagueCount == 0)
        {
            return;
        }

        // Triggered mirrors the completion of the guide whose id is in Trigger.GuideId, so it
        // stays false while that configured guide is not done.
        var guideId = this.GuideConfig.Trigger.GuideId;
        this.Triggered = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(guideId);
    }
}
