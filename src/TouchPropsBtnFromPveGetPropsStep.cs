/// <summary>
/// Works inside the speed-up props window on top. It shows the mask background, moves the cell from
/// GetCellNode() and the guide gesture node to graphics layer "21", and points at the cell's use
/// button. A missing cell takes StepEnd, and completion hides the mask again.
/// </summary>
public class TouchPropsBtnFromPveGetPropsStep : NPCGuideStep
{
    public override void StepProcess()
    {
        base.StepProcess();
        var topWindow = GetTopWindow() as SpeedUpPropsWindow;
        var cellNode = topWindow.GetCellNode();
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

    public override void StepComplete()
    {
        base.StepComplete();

        var topWindow = GetTopWindow() as SpeedUpPropsWindow;
        topWindow.mainNode.maskBg.visible = false;
    }
}
