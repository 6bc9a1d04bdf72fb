/*
 * Fires the daily quests guide whenever the education screen exists with no popup open and
 * "dailyQuestsEntry" is unlocked. The tab is not checked, so any tab qualifies. Four notifications
 * (tab change, return home, popup hide and system unlock) share one handler and key and are
 * mirrored in ClearNotification.
 */
using GameLib.NotificationCenter;

public class DailyQuestsTrigger : GuideTrigger
{
    private const string DailyQuestsTriggerKey = "DailyQuestsTrigger";

    public DailyQuestsTrigger()
    {
        // Registering for popup hide means a popup closing reruns the check, which matters because
        // an open popup blocks this trigger.
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabChangeNotification",
                    DailyQuestsTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("BackHomeGuideCheckNotification",
                    DailyQuestsTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowOnHideNotification",
                    DailyQuestsTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideUnlockSystemNotification",
                    DailyQuestsTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }
    /// <summary>
    /// The message is ignored, and all four notifications lead to the same inherited check.
    /// </summary>
    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification",
                DailyQuestsTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification",
                DailyQuestsTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification",
                DailyQuestsTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification",
                DailyQuestsTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // A hide notification may leave another popup on top, in which case the check returns.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow != null)
        {
            return;
        }

        // Reached only with the education node present and nothing open.
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyQuestsEntry");
    }
}
