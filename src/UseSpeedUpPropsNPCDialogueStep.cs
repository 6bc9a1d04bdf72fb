/*
 * Hides the guide mask and returns the speed-up props button to NGraphics.sortingLayer before
 * completing, reversing what HighLightSpeedUpPropsStatusStep sets up. StepEnd only hides the mask,
 * after checking the education node for null.
 */
using FairyGUI;

public class UseSpeedUpPropsNPCDialogueStep : NPCDialogueStep
{
    public override void StepComplete()
    {
        var node = EducationUI.EducationNode.educationNode;
        node.guideMask.visible = false;
        EducationUI.SpeedUpPropsBtn btn = node.subTopBar.speedupBtn;
        if (btn != null)
        {
            Common.ChangeGraphicsLayer(btn.displayObject, NGraphics.sortingLayer);
        }
        base.StepComplete();
    }

    public override void StepEnd()
    {
        if (EducationUI.EducationNode.educationNode != null)
        {
            EducationUI.EducationNode.educationNode.guideMask.visible = false;
        }
        base.StepEnd();
    }
}
