/*
 * Turns on production for the trigger's manto cell and replays its product animation. It completes
 * after Config.AutoCollectCount MantoCollectResult notifications, and a missing cell calls
 * StepEnd. The constructor subscribes for the object's lifetime and the finalizer unsubscribes.
 */
using GameLib.NotificationCenter;

public class WaitAutoCollectStep : NPCGuideStep
{
    /// <summary>
    /// Counts collect results. With AutoCollectCount 2, the second result completes the step.
    /// </summary>
    private int _index;

    public WaitAutoCollectStep()
    {
        NotificationCenter.Default.Register("MantoCollectResult", this, (NotificationMessage msg) =>
        {
            _index++;
            if (_index >= Config.AutoCollectCount)
            {
                StepComplete();
            }
        });
    }

    ~WaitAutoCollectStep()
    {
        NotificationCenter.Default.RemoveRegister("MantoCollectResult", this);
    }

    public override void StepProcess()
    {
        base.StepProcess();
        var mantoNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("manto") as EducationUI.MantoNode;
        EducationUI.MantoCellNode cell = mantoNode.GetMantoCellNode(GuideConfig.Trigger.MantoId);
        if (cell == null)
        {
            StepEnd();
            return;
        }
        EducationUI.EducationNode.educationNode.canProduct = true;
        cell.activateNode.GuideReloadProductAnimation();
    }
}
