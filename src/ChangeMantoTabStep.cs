/// <summary>
/// Makes the same page check as the automatic manto tab step, but instead of clicking the tab
/// itself it points the guide gesture at the manto tab button so the player taps it. Completion
/// resets the manto list to the top.
/// </summary>
public class ChangeMantoTabStep : NPCGuideStep
{
    /// <summary>
    /// NPC指向gui提示
    /// </summary>
    public override void StepProcess()
    {
        base.StepProcess();
        if (EducationUI.EducationNode.educationNode.page.selectedPage == "manto")
        {
            StepComplete();
            return;
        }
        else
        {
            FairyGUI.GObject obj = EducationUI.EducationNode.educationNode.mantoTabBtn;
            SetGestures(obj, obj, null);
        }
    }

    public override void StepComplete()
    {
        base.StepComplete();
        EducationUI.EducationNode.educationNode.mantoNode.list.scrollPane.SetPosY(0, false);
    }
}
