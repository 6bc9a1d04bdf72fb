/// <summary>
/// Points the gesture at the foreman slot of the manto returned by getFreeManto. With no such manto
/// it takes the current list and calls StepEnd; CanTouchEvent is true only in that case.
/// </summary>
public class TouchMantoAddForemanStep : NPCDialogueStep
{
    private MantoData _mantoData;

    public override void StepProcess()
    {
        base.StepProcess();
        _mantoData = DataHandler<MantoDataHandler>.Instance.getFreeManto();
        if (_mantoData == null)
        {
            _mainList = EducationUI.EducationNode.educationNode.currentList;
            StepEnd();
            return;
        }
        ScrollToManto(_mantoData.id, NPCGuideStepMantoGesturesType.Foreman);
    }

    public override bool CanTouchEvent()
    {
        return _mantoData == null;
    }
}
