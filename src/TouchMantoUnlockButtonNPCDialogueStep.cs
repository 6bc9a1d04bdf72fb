/*
 * During preparation, centres the trigger's manto with list touches blocked. After the scroll, if
 * the cell still shows the "locked" page, the gesture points at its unlock cost node. A cell on
 * any other page completes the step straight away, so a manto that has already moved on skips the
 * prompt.
 */
using FairyGUI;
using GameLib;
using GameLib.NotificationCenter;

public class TouchMantoUnlockButtonNPCDialogueStep : NPCGuideStep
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
        if (cellNode.status.selectedPage != "locked")
        {
            StepComplete();
            return;
        }
        var node = cellNode.lockNode.costNode;
        SetGestures(node, node, null);
    }
}
