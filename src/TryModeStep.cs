/// <summary>
/// Guide steps that raise one education screen button above the guide background. Two of them open
/// the entry combo box list, and in its callback point a gesture at the "cowboy" button and move it
/// to layer "21". The third does the same for the daily reward button directly. StepComplete and
/// StepEnd each restore FairyGUI's default sorting layer and hide the background, so either exit
/// leaves the screen as before. The two dialogue variants refuse touch events through
/// CanTouchEvent.
/// </summary>
public class TouchCardPackButtonStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();

        // The background is shown before the list opens and stays up until StepComplete or StepEnd
        // hides it.
        GlobalController.Instance.GuideLayer.background.visible = true;

        EducationUI.EducationNode.educationNode.entryComboxBox.dropEntryList(() => {
            // Drops a list callback that arrives after the step is destroyed.
            if (_isDestroyed) {
                return;
            }

            EducationUI.CowboyBtn cowboyBtn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("cowboy") as EducationUI.CowboyBtn;
            // A missing "cowboy" button, or one of another type, ends the step, which also hides
            // the background.
            if (cowboyBtn == null) {
                StepEnd();
                return;
            }

            SetGestures(cowboyBtn.guideTouch, cowboyBtn.guideTouch);
            Common.ChangeGraphicsLayer(cowboyBtn.displayObject, "21");
        });
    }

    public override void StepEnd() {
        // The button is looked up again rather than kept from StepPrepare, so a null lookup skips
        // only the layer reset.
        EducationUI.CowboyBtn cowboyBtn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("cowboy") as EducationUI.CowboyBtn;
        if (cowboyBtn != null) {
            Common.ChangeGraphicsLayer(cowboyBtn.displayObject, FairyGUI.NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;
        
        base.StepEnd();
    }

    public override void StepComplete() {
        EducationUI.CowboyBtn cowboyBtn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("cowboy") as EducationUI.CowboyBtn;
        if (cowboyBtn != null) {
            Common.ChangeGraphicsLayer(cowboyBtn.displayObject, FairyGUI.NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;

        base.StepComplete();
    }
}


/// <summary>
/// Same flow as TouchCardPackButtonStep, but it starts in StepProcess and always returns false from
/// CanTouchEvent.
/// </summary>
public class NPCDialogueTouchCardPackButtonStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();

        GlobalController.Instance.GuideLayer.background.visible = true;

        EducationUI.EducationNode.educationNode.entryComboxBox.dropEntryList(() => {
            if (_isDestroyed) {
                return;
            }

            EducationUI.CowboyBtn cowboyBtn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("cowboy") as EducationUI.CowboyBtn;
            if (cowboyBtn == null) {
                StepEnd();
                return;
            }

            SetGestures(cowboyBtn.guideTouch, cowboyBtn.guideTouch);
            Common.ChangeGraphicsLayer(cowboyBtn.displayObject, "21");
        });
    }

    public override bool CanTouchEvent() {
        return false;
    }

    public override void StepEnd() {
        EducationUI.CowboyBtn cowboyBtn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("cowboy") as EducationUI.CowboyBtn;
        if (cowboyBtn != null) {
            Common.ChangeGraphicsLayer(cowboyBtn.displayObject, FairyGUI.NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;
        
        base.StepEnd();
    }

    public override void StepComplete() {
        EducationUI.CowboyBtn cowboyBtn = EducationUI.EducationNode.educationNode.entryComboxBox.entryListNode.getBtn("cowboy") as EducationUI.CowboyBtn;
        if (cowboyBtn != null) {
            Common.ChangeGraphicsLayer(cowboyBtn.displayObject, FairyGUI.NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;

        base.StepComplete();
    }
}


public class TouchDailyRewardsButtonNPCDialogueStep : NPCGuideStep {
    public override bool CanTouchEvent() {
        return false;
    }

    public override void StepProcess() {
        base.StepProcess();
        
        GlobalController.Instance.GuideLayer.background.visible = true;

        EducationUI.DailyRewardBtn tryBtn = EducationUI.EducationNode.educationNode.dailyRewardBtn;
        // A null button ends the step after the background is already shown. StepEnd then hides
        // the background again.
        if (tryBtn == null) {
            StepEnd();
            return;
        }

        SetGestures(tryBtn.guideTouch, tryBtn.guideTouch);
        Common.ChangeGraphicsLayer(tryBtn.displayObject, "21");
    }
    
    public override void StepEnd() {
        EducationUI.DailyRewardBtn tryBtn = EducationUI.EducationNode.educationNode.dailyRewardBtn;
        if (tryBtn != null) {
            Common.ChangeGraphicsLayer(tryBtn.displayObject, FairyGUI.NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;
        
        base.StepEnd();
    }

    public override void StepComplete() {
        EducationUI.DailyRewardBtn tryBtn = EducationUI.EducationNode.educationNode.dailyRewardBtn;
        if (tryBtn != null) {
            Common.ChangeGraphicsLayer(tryBtn.displayObject, FairyGUI.NGraphics.sortingLayer);
        }
        GlobalController.Instance.GuideLayer.background.visible = false;

        base.StepComplete();
    }
}
