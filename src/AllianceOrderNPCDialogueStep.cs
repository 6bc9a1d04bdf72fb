/// <summary>
/// Changes what is highlighted in the train orders window according to the SelectedPage of the
/// current text entry. "topNode" shows the guide mask and moves the three timer pieces of the top
/// node to layer "21". "guideMask" shows the mask and moves the first order cell to that layer.
/// StepComplete reads the stored page and reverses the same branch, restoring FairyGUI's default
/// sorting layer. StepEnd hides only the education node's mask.
/// </summary>
public class AllianceOrderNPCDialogueStep : NPCDialogueStep {
    /// <summary>
    /// Page of the text entry that finished last. StepComplete relies on it to undo exactly what
    /// ShowTextEndEvent changed, so while it is still null nothing is undone.
    /// </summary>
    private string _selectedPage;

    public override void ShowTextEndEvent() {
        GuideTextConfig guideTextConfig = GetTextData(_playTextIndex);
        _selectedPage = guideTextConfig.SelectedPage;

        // "none" and any unrecognised value change nothing here, and StepComplete treats them the
        // same way.
        if (_selectedPage == "none") {
        }
        else if (_selectedPage == "topNode") {
            TrainOrdersWindow window = GetTopWindow() as TrainOrdersWindow;
            if (!ObjectConvert.isNull(window)) {
                window.mainNode.contentNode.guideMask.visible = true;

                TrainOrdersUI.TrainOrdersTopNode topNode = window.mainNode.contentNode.topNode;
                // In this branch the mesh renderers of the background, icon and label are moved
                // one by one, not the whole top node.
                topNode.timeBg.displayObject.graphics.meshRenderer.sortingLayerName = "21";
                topNode.clockIcon.displayObject.graphics.meshRenderer.sortingLayerName = "21";
                topNode.timeLabel.displayObject.graphics.meshRenderer.sortingLayerName = "21";
            }
        }
        else if (_selectedPage == "guideMask") {
            TrainOrdersWindow window = GetTopWindow() as TrainOrdersWindow;
            if (!ObjectConvert.isNull(window)) {
                window.mainNode.contentNode.guideMask.visible = true;
                FairyGUI.GObject childNode = window.mainNode.contentNode.trainOrderList.GetChildAt(0);
                TrainOrdersUI.TrainOrdersCellNode cellNode = childNode as TrainOrdersUI.TrainOrdersCellNode;
                if (!ObjectConvert.isNull(cellNode)) {
                    Common.ChangeGraphicsLayer(childNode.displayObject, "21");
                }
            }
        }

        base.ShowTextEndEvent();
    }

    public override void StepComplete() {
        if (_selectedPage == "none") {
        }
        else if (_selectedPage == "topNode") {
            TrainOrdersWindow window = GetTopWindow() as TrainOrdersWindow;
            if (!ObjectConvert.isNull(window)) {
                window.mainNode.contentNode.guideMask.visible = false;

                TrainOrdersUI.TrainOrdersTopNode topNode = window.mainNode.contentNode.topNode;
                // Restores the same three renderers, mirroring the "topNode" branch of
                // ShowTextEndEvent.
                topNode.timeBg.displayObject.graphics.meshRenderer.sortingLayerName = FairyGUI.NGraphics.sortingLayer;
                topNode.clockIcon.displayObject.graphics.meshRenderer.sortingLayerName = FairyGUI.NGraphics.sortingLayer;
                topNode.timeLabel.displayObject.graphics.meshRenderer.sortingLayerName = FairyGUI.NGraphics.sortingLayer;
            }
        }
        else if (_selectedPage == "guideMask") {
            TrainOrdersWindow window = GetTopWindow() as TrainOrdersWindow;
            if (!ObjectConvert.isNull(window)) {
                window.mainNode.contentNode.guideMask.visible = false;
                FairyGUI.GObject childNode = window.mainNode.contentNode.trainOrderList.GetChildAt(0);
                TrainOrdersUI.TrainOrdersCellNode cellNode = childNode as TrainOrdersUI.TrainOrdersCellNode;
                if (!ObjectConvert.isNull(cellNode)) {
                    Common.ChangeGraphicsLayer(childNode.displayObject, FairyGUI.NGraphics.sortingLayer);
                }
            }
        }

        base.StepComplete();
    }

    public override void StepEnd() {
        if (EducationUI.EducationNode.educationNode != null) {
            // StepEnd hides the education node's mask, not the window's, and leaves sorting layers
            // untouched.
            EducationUI.EducationNode.educationNode.guideMask.visible = false;
        }

        base.StepEnd();
    }
}
