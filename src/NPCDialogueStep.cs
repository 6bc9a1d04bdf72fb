/// <summary>
/// Lets StepPrepare run base preparation only once per run. _doPrepare blocks repeat calls until
/// StepComplete or StepEnd clears it, and a step that is already destroyed skips preparation.
/// </summary>
public class NPCDialogueStep : NPCGuideStep {
    private bool _doPrepare;

    public override void StepPrepare() {
        if (_doPrepare == false) {
            _doPrepare = true;

            if (_isDestroyed) {
                return;
            }
            base.StepPrepare();
        }
    }

    public override void StepComplete() {
        _doPrepare = false;
        base.StepComplete();
    }

    public override void StepEnd() {
        _doPrepare = false;
        base.StepEnd();
    }
}
