/*
 * Fires the daily reward guide when the "manto" tab is selected, no popup is open and
 * "dailyReward" is unlocked. It rechecks on tab changes, the manto unlock animation end and system
 * unlocks, all under one key.
 */
using GameLib.NotificationCenter;

public class DailyRewardTrigger : GuideTrigger
{
    private const string DailyRewardTriggerKey = "DailyRewardTrigger";

    public DailyRewardTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabChangeNotification",
                    DailyRewardTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        // The manto unlock animation end reruns the check, so a player already on the tab is
        // caught without a tab change.
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInMantoUnlockAniEndNotification",
                    DailyRewardTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideUnlockSystemNotification",
                    DailyRewardTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }
    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification",
                DailyRewardTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideStepInMantoUnlockAniEndNotification",
                DailyRewardTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification",
                DailyRewardTriggerKey,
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

        if(topWindow != null)
        {
            return;
        }

        // The tab is fixed in code, not taken from Trigger.TabName, so guides using this trigger
        // cannot point it at another tab.
        var tabName = "manto";
        if (EducationUI.EducationNode.educationNode.page.selectedPage != tabName)
        {
            return;
        }

        // This uses the same unlock id as DailyBonusExceptionTrigger, but is reached only after
        // the popup and tab gates.
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyReward");
    }
}
