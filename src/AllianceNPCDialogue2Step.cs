/// <summary>
/// While this dialogue step runs, the mates list scrolls to 400 and a mask opens over the list's
/// first child plus 230 units of height. Ending the step collapses the mask to zero size.
/// </summary>
public class AllianceNPCDialogue2Step : NPCDialogueStep {
    public override void ShowTextEndEvent() {
        EducationUI.MatesNode matesNode = EducationUI.EducationNode.educationNode.matesNode;
        matesNode.list.scrollPane.posY = 400f;
        matesNode.mask.y = 0;
        matesNode.mask.width = matesNode.list.width;
        matesNode.mask.height = matesNode.list.GetChildAt(0).height + 230f;

        base.ShowTextEndEvent();
    }

    public override void StepEnd() {
        if (EducationUI.EducationNode.educationNode != null) {
            EducationUI.MatesNode matesNode = EducationUI.EducationNode.educationNode.matesNode;
            // Zero width and height close the reveal. This is skipped when the education node no
            // longer exists.
            matesNode.mask.width = 0;
            matesNode.mask.height = 0;
        }

        base.StepEnd();
    }
}
