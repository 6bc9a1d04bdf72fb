/*
 * Waits until the trigger's manto reaches the Unlocked status. After centring it with touches
 * blocked, it keeps the cell and polls it once right away and then each second through a timer. It
 * completes on the first poll that sees Unlocked. StepComplete, StepEnd and ClearGuideData all
 * remove the timer.
 */
using FairyGUI;
using GameLib;

public class WaitMantoUnlockEndStep : NPCGuideStep
{
    private EducationUI.MantoCellNode _cellNode;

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
        _cellNode = cellNode;
        // Removing before adding keeps a single timer even if the scroll callback runs more than
        // once.
        Timers.inst.Remove(TimeOut);
        Timers.inst.Add(1.0f, -1, TimeOut);
        TimeOut();
    }

    private void TimeOut(object param = null)
    {
        // The cell is null until the scroll callback runs and after ClearGuideData, so a tick in
        // either case does nothing.
        if (_cellNode == null)
        {
            return;
        }
        if (_cellNode.MantoData.Status == MantoStatus.Unlocked)
        {
            StepComplete();
        }
    }

    public override void StepComplete()
    {
        Timers.inst.Remove(TimeOut);
        base.StepComplete();
    }

    public override void StepEnd()
    {
        Timers.inst.Remove(TimeOut);
        base.StepEnd();
    }

    public override void ClearGuideData()
    {
        _cellNode = null;
        Timers.inst.Remove(TimeOut);
        base.ClearGuideData();
    }
}
