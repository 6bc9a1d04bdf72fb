/*
 * Fires as soon as a PVE map entry notification arrives, provided the education node exists; no
 * other condition is checked. The notification is registered in the constructor and removed under
 * the same key in ClearNotification.
 */
using GameLib.NotificationCenter;

public class CheckPveEnterMapTrigger : GuideTrigger
{
    private const string CheckPveEnterMapTriggerKey = "CheckPveEnterMapTrigger";

    public CheckPveEnterMapTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuidePveEnterMapNotification",
                    CheckPveEnterMapTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.PveEnterMapEvent));
    }
    private void PveEnterMapEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuidePveEnterMapNotification",
                CheckPveEnterMapTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.PveEnterMapEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;
        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }
        // No config fields or popup state are consulted, so any guide using this trigger depends
        // only on when the notification is posted.
        this.Triggered = true;
    }
}
