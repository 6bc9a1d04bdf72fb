/// <summary>
/// Hides the mask background of the speed-up props window on top and points the gesture at its
/// close button. If the top window is missing or not a SpeedUpPropsWindow, the cast yields null and
/// the step calls StepEnd.
/// </summary>
public class TouchUseSpeedUpPropsCloseBtnStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var topWindow = GetTopWindow() as SpeedUpPropsWindow;
        if (ObjectConvert.isNull(topWindow))
        {
            StepEnd();
            return;
        }
        topWindow.mainNode.maskBg.visible = false;
        var btn = topWindow.mainNode.closeButton;

        SetGestures(btn, btn, null);
    }
}
