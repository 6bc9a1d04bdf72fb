/// <summary>
/// Guide step that shows the trade page. It completes at once if that page is already selected;
/// otherwise it fires the trade tab button's click itself, without waiting for the player.
/// </summary>
public class AutoChangeTradeTabStep : NPCGuideStep
{
    /// <summary>
    /// NPC指向gui提示
    /// </summary>
    public override void StepProcess()
    {
        base.StepProcess();
        if (EducationUI.EducationNode.educationNode.page.selectedPage == "trade")
        {
            StepComplete();
            return;
        }
        else
        {
            EducationUI.EducationNode.educationNode.tradeTabBtn.FireClick(true);
        }
    }
}
