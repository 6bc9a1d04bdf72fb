/// <summary>
/// Centres the manto stored under "mantoId" in ExtraData, with list touches blocked, and completes
/// when the scroll finishes. A zero id takes StepEnd without scrolling.
/// </summary>
public class CommonMantoScrollStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        int mantoId = DictionaryConvert.intValue(GuideConfig.ExtraData, "mantoId");
        if (mantoId == 0)
        {
            StepEnd();
            return;
        }
        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
        mantoNode.ScrollToCentre(mantoId, ScrollToCentreEvent);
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
