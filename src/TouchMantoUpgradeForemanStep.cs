/*
 * Finds a foreman in a manto that can be upgraded, centres that manto in the list with touches
 * blocked, then points the gesture at the foreman add button. SetGestures receives the button's
 * guideTouchNode as its first argument and the whole button as its second. The scroll callback
 * returns early if the step was destroyed while scrolling.
 */
using FairyGUI;

public class TouchMantoUpgradeForemanStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var foremanData = DataHandler<ForemanDataHandler>.Instance.getInMantoCanUpgradeForeman();
        int mantoId = foremanData.MantoId;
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
        var btn = cellNode.activateNode.foremanAddButton.guideTouchNode;
        var gTarget = cellNode.activateNode.foremanAddButton;
        SetGestures(btn, gTarget, null);
    }
}
