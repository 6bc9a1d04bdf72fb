/// <summary>
/// Scrolls to the trigger's manto using the Manto gesture type; CanTouchEvent is always false.
/// </summary>
public class TouchMantoOreDialogueStep : NPCDialogueStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        ScrollToManto(GuideConfig.Trigger.MantoId, NPCGuideStepMantoGesturesType.Manto);
    }

    public override bool CanTouchEvent()
    {
        return false;
    }
}
