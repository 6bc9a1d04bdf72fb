/// <summary>
/// Guide steps that act on the battle window. The pause, resume, shoot recovery and guide mask
/// steps each do one action and complete in the same call. The operation dialogue step selects a
/// mask position page from its config and blocks touches until its text ends. The touch steps point
/// gestures at a skill, close or team button. Steps that need a window end themselves when the top
/// window is not the expected type.
/// </summary>
public class BattlePauseGameStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        Battle.BattleWindow window = GetTopWindow() as Battle.BattleWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        window.mainNode.pauseGame();
        
        // Completing in the same call lets the next step follow straight after the pause.
        StepComplete();
    }
}

public class BattleResumeGameStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        Battle.BattleWindow window = GetTopWindow() as Battle.BattleWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        window.mainNode.resumeGame();

        StepComplete();
    }
}

public class BattleSetShootStatusStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();

        Battle.BattleWindow window = GetTopWindow() as Battle.BattleWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        window.mainNode.RecoverShootAnimation();

        StepComplete();
    }
}

public class BattleShowGuideMaskStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();

        Battle.BattleWindow window = GetTopWindow() as Battle.BattleWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        bool isShowGuide = Config.ShowGuide;
        // Config.ShowGuide decides both ways, so this step can hide the mask as well as show it.
        window.mainNode.guideMaskNode.visible = isShowGuide;

        StepComplete();
    }
}

public class BattleOperationNPCDialogueStep : NPCGuideStep {
    private bool _canTouchEvent;

    public override void StepPrepare() {
        // Reset before base preparation so touches stay blocked until the dialogue text finishes
        // showing.
        _canTouchEvent = false;
        base.StepPrepare();

        string pageName = Config.PageName;

        Battle.BattleWindow window = GetTopWindow() as Battle.BattleWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        // Selects the mask position page named by Config.PageName. Nothing is set when the battle
        // window is missing.
        window.mainNode.guideMaskNode.maskPositionStatus.selectedPage = pageName;
    }

    /// <summary>
    /// Stays false from StepPrepare until ShowTextEndEvent sets the flag.
    /// </summary>
    public override bool CanTouchEvent() {
        return _canTouchEvent;
    }

    public override void ShowTextEndEvent() {
        _canTouchEvent = true;
        base.ShowTextEndEvent();
    }
}

public class TouchBattleCowboys : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        // Uses the team node of the education ground node, and no top window is checked.
        FairyGUI.GObject guideTouchObj = EducationUI.EducationNode.educationNode.groundNode.battePrepareGroundNode.teamNode;
        SetGestures(guideTouchObj, guideTouchObj);
    }
}

public class TouchUseSKillButtonStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        Battle.BattleWindow window = GetTopWindow() as Battle.BattleWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = window.mainNode.shootAndSkillNode.heroSkillNode.heroSkillBtn;
        // Unlike the other touch steps, the second gesture argument is the whole battle window
        // rather than the button.
        SetGestures(guideTouchObj, window);
    }
}

public class TouchChampionCloseButtonStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        ChampionMainWindow window = GetTopWindow() as ChampionMainWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = window.mainNode.closeButton;
        SetGestures(guideTouchObj, guideTouchObj);
    }
}

public class TouchLeagueCloseButtonStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        LeagueMainWindow window = GetTopWindow() as LeagueMainWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = window.mainNode.closeButton;
        SetGestures(guideTouchObj, guideTouchObj);
    }
}
