/// <summary>
/// Points a gesture at the close button of the contributions window on top when the step is
/// processed.
/// </summary>
public class TouchCloseContibutionsWindowBtnStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        ContributionsWindow contributionsWindow = GetTopWindow() as ContributionsWindow;
        FairyGUI.GObject checkBtn = contributionsWindow.mainNode.closeButton;
        SetGestures(checkBtn, checkBtn);
    }
}
