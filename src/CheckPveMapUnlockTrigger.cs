/*
 * Fires on each PVE map notification unless the stored flag for chapter 2 is set or the player is
 * still in chapter 1. The flag is read from user defaults through Common.BoolFromUserDefaults.
 */
using GameLib.NotificationCenter;

public class CheckPveMapUnlockTrigger : GuideTrigger
{
    private const string CheckPveMapUnlockTriggerKey = "CheckPveMapUnlockTrigger";

    public CheckPveMapUnlockTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuidePveMapNotification",
                    CheckPveMapUnlockTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.PveMapEvent));
    }
    private void PveMapEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuidePveMapNotification",
                CheckPveMapUnlockTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.PveMapEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;
        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // Formatted with 2 below, this key becomes "chapter2", and no other chapter number is
        // read.
        var chapterKey = "chapter{0}";
        var nowChapter = DataHandler<PveDataHandler>.Instance.PveUserData.ChapterId;
        var lastKey = Common.BoolFromUserDefaults(string.Format(chapterKey, 2));
        // Either condition blocks the trigger. For example, ChapterId 1 returns even with the flag
        // unset, and ChapterId 3 with the flag set returns too.
        if (lastKey || nowChapter == 1)
        {
            return;
        }
        this.Triggered = true;
    }
}
