/// <summary>
/// Picks the manto to focus on, preferring the one that holds a foreman on cooldown over the
/// trigger's manto. It stores that id in ExtraData under "mantoId" for later steps, then centres
/// that manto in the list with touches blocked, and completes once the scroll finishes.
/// </summary>
public class ChangeForemanMantoScrollStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        int mantoId = GuideConfig.Trigger.MantoId;

        ForemanData foreman = DataHandler<ForemanDataHandler>.Instance.GetCooldownForemanInManto();
        if (foreman != null)
        {
            mantoId = foreman.MantoId;
        }

        GuideConfig.ExtraData["mantoId"] = mantoId;

        EducationUI.MantoNode node = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        _mainList = node.list;
        ForbiddenTouchEffect(_mainList);
        node.ScrollToCentre(mantoId, ScrollToCentreEvent);
    }

    private void ScrollToCentreEvent()
    {
        if (_isDestroyed)
        {
            return;
        }
        StepComplete();
    }
}
