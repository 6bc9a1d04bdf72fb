/// <summary>
/// Completes at once in StepPrepare if the battle tab is already selected; otherwise, once the
/// dialogue text ends, it puts the touch gesture on the battle tab button. CanTouchEvent returns
/// _canTouchEvent, which StepPrepare resets to false.
/// </summary>
public class TouchBattleBarTabNPCDialogueStep : NPCGuideStep
{
    private bool _canTouchEvent = false;
    public override void StepPrepare()
    {
        _canTouchEvent = false;
        base.StepPrepare();
        if (EducationUI.EducationNode.educationNode.page.selectedPage == "battle")
        {
            this.StepComplete();
        }

    }

    public override void ShowTextEndEvent()
    {
        base.ShowTextEndEvent();
        var mTabBtn = EducationUI.EducationNode.educationNode.battleTabBtn;
        this.SetGestures(mTabBtn, mTabBtn);
    }

    public override bool CanTouchEvent()
    {
        return _canTouchEvent;
    }
}
