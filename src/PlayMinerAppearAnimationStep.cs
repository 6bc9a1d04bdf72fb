/// <summary>
/// Plays the guide appear animation on the trigger's manto cell, or calls StepEnd when that cell is
/// not found. Nothing in StepProcess calls StepComplete, and CanTouchEvent returns false.
/// </summary>
public class PlayMinerAppearAnimationStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        EducationUI.MantoCellNode cell = mantoNode.GetMantoCellNode(GuideConfig.Trigger.MantoId);
        if (cell == null)
        {
            StepEnd();
            return;
        }

        cell.activateNode.GuidePlayAppearAnimation();
    }

    public override bool CanTouchEvent()
    {
        return false;
    }
}
