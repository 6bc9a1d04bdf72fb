/// <summary>
/// Highlights the first train order during this dialogue step. When the text finishes, the top
/// train orders window shows its guide mask, and the first list child, if it is a
/// TrainOrdersCellNode, moves to sorting layer "21". StepComplete hides that mask and puts the cell
/// back on FairyGUI's default layer. StepEnd hides only the education node's guide mask.
/// </summary>
public class AllianceOrderDeadlineNPCDialogueStep : NPCDialogueStep {
    public override void ShowTextEndEvent() {
        TrainOrdersWindow window = GetTopWindow() as TrainOrdersWindow;
        if (!ObjectConvert.isNull(window)) {
            window.mainNode.contentNode.guideMask.visible = true;
            FairyGUI.GObject childNode = window.mainNode.contentNode.trainOrderList.GetChildAt(0);
            TrainOrdersUI.TrainOrdersCellNode cellNode = childNode as TrainOrdersUI.TrainOrdersCellNode;
            if (!ObjectConvert.isNull(cellNode)) {
                // Only the cell's display object changes layer. StepComplete undoes it behind the
                // same window and cast checks.
                Common.ChangeGraphicsLayer(childNode.displayObject, "21");
            }
        }

        base.ShowTextEndEvent();
    }

    public override void StepComplete() {
        TrainOrdersWindow window = GetTopWindow() as TrainOrdersWindow;
        if (!ObjectConvert.isNull(window)) {
            window.mainNode.contentNode.guideMask.visible = false;
            FairyGUI.GObject childNode = window.mainNode.contentNode.trainOrderList.GetChildAt(0);
            TrainOrdersUI.TrainOrdersCellNode cellNode = childNode as TrainOrdersUI.TrainOrdersCellNode;
            if (!ObjectConvert.isNull(cellNode)) {
                Common.ChangeGraphicsLayer(childNode.displayObject, FairyGUI.NGraphics.sortingLayer);
            }
        }

        base.StepComplete();
    }

    public override void StepEnd() {
        if (EducationUI.EducationNode.educationNode != null) {
            EducationUI.EducationNode.educationNode.guideMask.visible = false;
        }

        base.StepEnd();
    }
}
