/// <summary>
/// Points a gesture at the view button of the first train order cell in the top train orders
/// window. When the first list child is not a TrainOrdersCellNode, the step completes.
/// </summary>
public class TouchViewTrainOrderBtnStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess(); 
        TrainOrdersWindow trainOrdersWindow = GetTopWindow() as TrainOrdersWindow;
        TrainOrdersUI.TrainOrdersCellNode orderCellNode = trainOrdersWindow.mainNode.contentNode.trainOrderList.GetChildAt(0)
                                                            as TrainOrdersUI.TrainOrdersCellNode;
        FairyGUI.GObject guideTouchObj = null;

        if (orderCellNode != null) {
            guideTouchObj = orderCellNode.viewBtn;
        }
        else {
            StepComplete();
        }
        
        SetGestures(guideTouchObj, guideTouchObj);
    }
}
