/*
 * Handles the state after the unlock-button step. After centring the trigger's manto with touches
 * blocked, it points the gesture at the cell's unlockedNode while the cell shows the "unlocked"
 * page. It completes immediately for any other page.
 */
using FairyGUI;

public class TouchMantoUnlockedButtonNPCDialogueStep : NPCGuideStep
{
    public override void StepPrepare()
    {
        base.StepPrepare();
        int mantoId = GuideConfig.Trigger.MantoId;
        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        _mainList = mantoNode.list;
        ForbiddenTouchEffect(_mainList);
        mantoNode.ScrollToCentre(mantoId, delegate
        {
            ScrollToCentreEvent(mantoNode, mantoId);
        });
    }

    private void ScrollToCentreEvent(EducationUI.MantoNode mantoNode, int mantoId)
    {
        if (_isDestroyed)
        {
            return;
        }
        var cellNode = mantoNode.GetMantoCellNode(mantoId);
        if (cellNode.status.selectedPage != "unlocked")
        {
            StepComplete();
            return;
        }
        var node = cellNode.unlockedNode;
        SetGestures(node, node, null);
    }
}
