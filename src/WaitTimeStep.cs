/// <summary>
/// Completes the step Config.Time seconds after preparation, using a FairyGUI timer with a repeat
/// count of 1. Completing, ending or clearing data removes the timer first, so it cannot fire
/// afterwards.
/// </summary>
public class WaitTimeStep : NPCGuideStep {
    public override void ClearGuideData() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.ClearGuideData();
    }

    public override void StepPrepare() {
        base.StepPrepare();
        float time = Config.Time;
        FairyGUI.Timers.inst.Remove(TimeOut);
        FairyGUI.Timers.inst.Add(time, 1, TimeOut);
    }

    private void TimeOut(object param = null) {
        if (_isDestroyed) {
            return;
        }

        StepComplete();
    }

    public override void StepComplete() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.StepComplete();
    }

    public override void StepEnd() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.StepEnd();
    }
}
