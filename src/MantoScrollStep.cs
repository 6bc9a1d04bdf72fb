/// <summary>
/// Moves the trigger's manto with ScrollToBottom rather than centring it. It completes when the
/// scroll callback runs, unless the step has been destroyed in the meantime.
/// </summary>
public class MantoScrollStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        int mantoId = GuideConfig.Trigger.MantoId;
        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        mantoNode.ScrollToBottom(mantoId, delegate
        {
            if (_isDestroyed)
            {
                return;
            }
            StepComplete();
        });
    }

    public override void StepComplete()
    {
        base.StepComplete();
    }
}
