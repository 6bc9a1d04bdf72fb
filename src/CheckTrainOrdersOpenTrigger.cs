/*
 * Fires when the train orders window is the top popup at the moment the train-order-opened
 * notification arrives. Unlike every other trigger in this set, it does not check the education
 * node.
 */
using GameLib.NotificationCenter;

public class CheckTrainOrdersOpenTrigger : GuideTrigger
{
    private const string CheckTrainOrdersOpenTriggerKey = "CheckTrainOrdersOpenTrigger";

    public CheckTrainOrdersOpenTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInTrainOrderOpenedNotification",
                    CheckTrainOrdersOpenTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TrainOrderOpenedEvent));
    }
    private void TrainOrderOpenedEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideStepInTrainOrderOpenedNotification",
                CheckTrainOrdersOpenTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TrainOrderOpenedEvent));
    }

    protected override void CheckTrigger()
    {
        // Starting from false means the early return below leaves the trigger not fired.
        this.Triggered = false;

        // The cast yields null for any other top window or for none, and that null is checked
        // through ObjectConvert.isNull to return early.
        var topWindow = PopupManager.Instance.GetTopWindow() as TrainOrdersWindow;
        if (ObjectConvert.isNull(topWindow))
        {
            return;
        }
        
        this.Triggered = true;
    }
}
