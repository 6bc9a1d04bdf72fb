/*
 * Shows the guide mask and, if the top bar's speed-up props button exists, moves it to graphics
 * layer "21". It then completes at once, without waiting for input.
 */
using FairyGUI;

public class HighLightSpeedUpPropsStatusStep : NPCGuideStep
{
    public override void StepProcess()
    {
        var node = EducationUI.EducationNode.educationNode;
        node.guideMask.visible = true;
        EducationUI.SpeedUpPropsBtn btn = node.subTopBar.speedupBtn;
        if (btn != null)
        {
            Common.ChangeGraphicsLayer(btn.displayObject, "21");
        }
        StepComplete();
    }
}
