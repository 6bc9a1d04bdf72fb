/*
 * Decides whether the cup ranking guide is ready. It reruns the inherited check each time an
 * education tab changes, a tab unlock animation ends, a return-home guide check fires or a system
 * unlocks. All four notifications are registered under one key in the constructor and removed
 * under the same key in ClearNotification, so the two lists must stay in step. CheckTrigger resets
 * Triggered to false first, and sets it from the "cupRank" unlock state only after every earlier
 * gate passes.
 */
using GameLib.NotificationCenter;

public class CheckCupRankUnlockTrigger : GuideTrigger
{
    private const string CheckCupRankUnlockTriggerKey = "CheckCupRankUnlockTrigger";

    /// <summary>
    /// Registration starts as soon as the trigger is built, and the handler stays subscribed until
    /// ClearNotification runs.
    /// </summary>
    public CheckCupRankUnlockTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabChangeNotification",
                    CheckCupRankUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabUnlcokAnimationEndNotification",
                    CheckCupRankUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("BackHomeGuideCheckNotification",
                    CheckCupRankUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideUnlockSystemNotification",
                    CheckCupRankUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }
    /// <summary>
    /// The message contents are ignored, and every registered notification leads to the same
    /// inherited CheckCanOperation call.
    /// </summary>
    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    /// <summary>
    /// Each name and key here mirrors a Register call in the constructor. A notification added
    /// there without a removal here stays subscribed.
    /// </summary>
    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification",
                CheckCupRankUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabUnlcokAnimationEndNotification",
                CheckCupRankUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification",
                CheckCupRankUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification",
                CheckCupRankUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }

    protected override void CheckTrigger()
    {
        // Starting from false means any early return leaves the trigger not fired.
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // Any open popup blocks the guide, so the tab must be visible with nothing covering it.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow != null)
        {
            return;
        }

        // The tab comes from the guide config. For example, if Trigger.TabName is "league" and the
        // page shows another tab, the method returns with Triggered false.
        var tabName = this.GuideConfig.Trigger.TabName;
        if (EducationUI.EducationNode.educationNode.page.selectedPage != tabName)
        {
            return;
        }

        // Reached only with the education node present, no popup open and the configured tab
        // selected.
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cupRank");
    }
}
