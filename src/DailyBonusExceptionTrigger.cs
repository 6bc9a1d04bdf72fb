/*
 * Fires the daily bonus exception guide when its notification arrives, once guide 28 is complete
 * and "dailyReward" is unlocked. No popup or tab state is checked.
 */
using GameLib.NotificationCenter;

public class DailyBonusExceptionTrigger : GuideTrigger
{
    private const string DailyBonusExceptionTriggerKey = "DailyBonusExceptionTrigger";

    public DailyBonusExceptionTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideDailyBonusExceptionNotification",
                    DailyBonusExceptionTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.DailyBonusExceptionEvent));
    }
    private void DailyBonusExceptionEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideDailyBonusExceptionNotification",
                DailyBonusExceptionTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.DailyBonusExceptionEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // Guide 28 is a fixed prerequisite written in code, not read from config.
        if (DataHandler<GuideDataHandler>.Instance.GetGuideComplete(28) == false)
        {
            return;
        }

        // The same unlock id gates DailyRewardTrigger, which adds tab and popup conditions.
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyReward");
    }
}
