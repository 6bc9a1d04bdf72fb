/*
 * Resets the current list to the top. It then waits 0.1 seconds through a FairyGUI action sequence
 * on the speed-up button before pointing the gesture at that button.
 */
using DG.Tweening;
using FairyGUI;

public class TouchSpeedUpPropsEntryBtnStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode.educationNode.currentList.scrollPane.SetPosY(0, false);
        GObject gameObject = EducationUI.EducationNode.educationNode.subTopBar.speedupBtn;
        Sequence sequence = FairyGUIAction.CreateSequence(gameObject);
        sequence.AppendInterval(0.1f).OnComplete(delegate
        {
            SetGestures(gameObject, gameObject, null);
        });
    }
}
