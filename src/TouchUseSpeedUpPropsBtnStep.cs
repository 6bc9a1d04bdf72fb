/// <summary>
/// Works like the PVE props step, but picks the window cell by the trigger's TargetId. It shows the
/// mask, moves the cell and the gesture node to graphics layer "21", and points at the use button.
/// It calls StepEnd when no cell matches.
/// </summary>
public class TouchUseSpeedUpPropsBtnStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var topWindow = GetTopWindow() as SpeedUpPropsWindow;
        var cellNode = topWindow.GetCellNode(GuideConfig.Trigger.TargetId);
        if (ObjectConvert.isNull(cellNode))
        {
            StepEnd();
            return;
        }
        topWindow.mainNode.maskBg.visible = true;
        Common.ChangeGraphicsLayer(cellNode.displayObject, "21");
        var btn = cellNode.useBtn;
        SetGestures(btn, btn, null);
        Common.ChangeGraphicsLayer(GlobalController.Instance.GuideLayer.guideGesture.gesturesNode.displayObject, "21");
    }
}
