/// <summary>
/// Three guide steps for the battle preparation screen. Two point a gesture at the "icon" child of
/// the bar building button, set either when the dialogue text is prepared or when the step is
/// processed. The third points at the cup rank cell's background and blocks touch effects on the
/// surrounding list. Gestures are hidden only while the step is the one currently guiding.
/// </summary>
public class TouchBattleBarButtonNPCDialogueStep : NPCGuideStep {
    public override void ShowTextPrepareEvent() {
        base.ShowTextPrepareEvent();
        EducationUI.GroundNode groundNode = EducationUI.EducationNode.educationNode.groundNode;
        FairyGUI.GObject guideTouchObj = groundNode.battePrepareGroundNode.barBuildingBtn.GetChild("icon");
        SetGestures(guideTouchObj, guideTouchObj);
    }

    public override void ShowOutPrepareEvent() {
        bool isGuiding = IsGuidingStep();
        if (!isGuiding) {
            return;
        }

        // The global gesture is hidden only when this step is guiding, so a gesture owned by
        // another step stays on screen.
        GlobalController.Instance.HideGesture();
    }
}

public class TouchBattleBarButtonStep : NPCGuideStep {
    public TouchBattleBarButtonStep() {
        // Registered once at construction rather than on each run. Every
        // "GuideInHideGesturesNotification" then goes through HideGesture.
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideInHideGesturesNotification", this, (GameLib.NotificationCenter.NotificationMessage msg) => {
            HideGesture();
        });
    }

    public override void StepProcess() {
        base.StepProcess();
        EducationUI.GroundNode groundNode = EducationUI.EducationNode.educationNode.groundNode;
        FairyGUI.GObject guideTouchObj = groundNode.battePrepareGroundNode.barBuildingBtn.GetChild("icon");
        SetGestures(guideTouchObj, guideTouchObj);
    }

    private void HideGesture() {
        bool isGuiding = IsGuidingStep();
        if (!isGuiding) {
            return;
        }
        GlobalController.Instance.HideGesture();
    }
}

public class TouchCupButtonStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();

        EducationUI.BattlePrepareNode battlePrepareNode = EducationUI.EducationNode.educationNode.battlePrepareNode;
        EducationUI.BattleRankCellNode battleRankCellNode = battlePrepareNode.getBattleRankCellNode(BattleModeType.CupRank);

        // A missing cup rank cell, or a cell without a background, ends the step instead of
        // pointing a gesture at nothing.
        if (battleRankCellNode == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = battleRankCellNode.bg;
        if (guideTouchObj == null) {
            StepEnd();
            return;
        }

        SetGestures(guideTouchObj, guideTouchObj);

        // The list is stored in the shared _mainList field before ForbiddenTouchEffect is applied
        // to it.
        _mainList = battlePrepareNode.list;
        ForbiddenTouchEffect(_mainList);
    }
}
