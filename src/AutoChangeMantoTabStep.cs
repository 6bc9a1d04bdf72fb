/// <summary>
/// Guide step that shows the manto page by firing the tab button's click itself. It completes at
/// once if that page is already selected, and on completion resets the manto list scroll to the
/// top.
/// </summary>
public class AutoChangeMantoTabStep : NPCGuideStep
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
            EducationUI.EducationNode.educationNode.mantoTabBtn.FireClick(true);
        }
    }

    public override void StepComplete()
    {
        base.StepComplete();
        EducationUI.EducationNode.educationNode.mantoNode.list.scrollPane.SetPosY(0, false);
    }
}
