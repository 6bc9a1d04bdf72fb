/*
 * Fires on a PVE map notification when the current stage matches the stage id set in the guide
 * config. CheckPveMapUnlockTrigger listens to the same notification, each under its own key.
 */
using GameLib.NotificationCenter;

public class CheckPveTargetDeliveryTrigger : GuideTrigger
{
    private const string CheckPveTargetDeliveryTriggerKey = "CheckPveTargetDeliveryTrigger";

    public CheckPveTargetDeliveryTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuidePveMapNotification",
                    CheckPveTargetDeliveryTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.PveMapEvent));
    }
    private void PveMapEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuidePveMapNotification",
                CheckPveTargetDeliveryTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.PveMapEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;
        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }
        // Trigger.StageId is compared with the StageId from getCurrentStageData(). For example, a
        // config value of 5 with current stage 4 returns and leaves the trigger false.
        var channelId = this.GuideConfig.Trigger.StageId;
        if(channelId != DataHandler<PveDataHandler>.Instance.getCurrentStageData().StageId)
        {
            return;
        }
        this.Triggered = true;
    }
}
