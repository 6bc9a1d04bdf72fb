/*
 * Repeats the order-trade guidance until the player has completed NewbieCompleteTradeCount orders.
 * The constructor subscribes to two notifications for the object's lifetime, and the finalizer
 * removes both. Touching the order button hides the gesture. Each CompleteOrderResult that arrives
 * while this step is guiding raises _index and then either re-runs StepProcess or completes.
 */
using GameLib.NotificationCenter;

public class TouchContinuousCompletionStep : NPCGuideStep
{
    /// <summary>
    /// Counts orders completed during this step. With a count of 3, the first and second results
    /// point at a trade again and the third completes.
    /// </summary>
    private int _index;

    public TouchContinuousCompletionStep()
    {
        NotificationCenter.Default.Register("GuideStepInTouchOrderButtonNotification", this, (NotificationMessage msg) =>
        {
            HideGesture();
        });
        NotificationCenter.Default.Register("CompleteOrderResult", this, (NotificationMessage msg) =>
        {
            if (!IsGuidingStep())
            {
                return;
            }
            _index++;
            if (_index < GuideConfig.Trigger.NewbieCompleteTradeCount)
            {
                StepProcess();
            }
            else
            {
                StepComplete();
            }
        });
    }

    ~TouchContinuousCompletionStep()
    {
        NotificationCenter.Default.RemoveRegister("GuideStepInTouchOrderButtonNotification", this);
        NotificationCenter.Default.RemoveRegister("CompleteOrderResult", this);
    }

    public override void StepPrepare()
    {
        base.StepPrepare();
    }

    public override void StepComplete()
    {
        base.StepComplete();
    }

    private void HideGesture()
    {
        bool isGuid = IsGuidingStep();
        if (!isGuid)
        {
            return;
        }
        GlobalController.Instance.HideGesture();
    }

    public override void StepProcess()
    {
        base.StepProcess();
        ScrollToOrderTrade();
    }
}
