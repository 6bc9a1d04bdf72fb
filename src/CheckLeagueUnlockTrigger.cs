/*
 * Fires the league guide when the education screen is open with no popup, the player has reached
 * the configured level and experience, and the "league" system is unlocked. It rechecks on tab
 * changes, tab unlock animation ends, system unlocks and return-home checks, all through one
 * handler under one key. Level and experience thresholds come from the guide config, so the same
 * class serves guides with different thresholds.
 */
using GameLib.NotificationCenter;

public class CheckLeagueUnlockTrigger : GuideTrigger
{
    private const string CheckLeagueUnlockTriggerKey = "CheckLeagueUnlockTrigger";

    /// <summary>
    /// There are four registrations here. ClearNotification removes the same four and must be
    /// edited along with them.
    /// </summary>
    public CheckLeagueUnlockTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabChangeNotification",
                    CheckLeagueUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabUnlcokAnimationEndNotification",
                    CheckLeagueUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideUnlockSystemNotification",
                    CheckLeagueUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("BackHomeGuideCheckNotification",
                    CheckLeagueUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }
    private void TabChangeEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification",
                CheckLeagueUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabUnlcokAnimationEndNotification",
                CheckLeagueUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification",
                CheckLeagueUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification",
                CheckLeagueUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabChangeEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // Any open popup blocks the guide before the level is read.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if(topWindow != null)
        {
            return;
        }

        // Level is compared first, so a player below Trigger.Level returns before experience is
        // read.
        var userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;

        var triggerUserLevel = this.GuideConfig.Trigger.Level;

        if(userLevel < triggerUserLevel)
        {
            return;
        }

        // This block is reached only with userLevel at least Trigger.Level, so the experience test
        // applies to every such player.
        if(userLevel >= triggerUserLevel)
        {
            // Experience is read from the ShowCount of cached resource 3. For example, with
            // Trigger.Level 10 and Trigger.Exp 50, a level 12 player showing 40 returns, while one
            // showing 50 goes on to the unlock check.
            var userExp = DataHandler<ResourceDataHandler>.Instance.GetCacheData(3).ShowCount;

            var triggerUserExp = this.GuideConfig.Trigger.Exp;

            if (userExp < triggerUserExp)
            {
                return;
            }
        }

        // Reached only when both thresholds are met.
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("league");
    }
}
