/// <summary>
/// Guide steps for the champion screens. Two point gestures at the battle button of the main window
/// and at the first rival's fight button, ending the step when the window or cell is missing. Two
/// others poll every 0.1 seconds until the expected top window reports isGuideReloadView, and then
/// complete. They end instead when that window is no longer on top.
/// </summary>
public class TouchChampionBattleStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        ChampionMainWindow window = GetTopWindow() as ChampionMainWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = window.mainNode.battleBtn;
        SetGestures(guideTouchObj, guideTouchObj);
    }
}

public class TouchChampionRivalStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();
        ChampionRivalWindow window = GetTopWindow() as ChampionRivalWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        // The rival at index 0 is the one guided to. A null cell ends the step.
        ChampionBoardUI.ChampionRivalCellNode championRivalCellNode = window.getEnemyNode(0);
        if (championRivalCellNode == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = championRivalCellNode.fightingBtn;
        SetGestures(guideTouchObj, guideTouchObj);

        // Touch effects on the rival list are suppressed after the gesture is set.
        _mainList = window.mainNode.list;
        ForbiddenTouchEffect(_mainList);
    }
}

public class WaitCupRankWebStep : NPCGuideStep {
    public override void ClearGuideData() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.ClearGuideData();
    }

    public override void StepProcess() {
        base.StepProcess();
        FairyGUI.Timers.inst.Remove(TimeOut);
        // A repeat count of 0 keeps the timer firing every 0.1 seconds until it is removed. The
        // direct call after it checks once without waiting for the first tick.
        FairyGUI.Timers.inst.Add(0.1f, 0, TimeOut);
        TimeOut();
    }

    private void TimeOut(object param = null) {
        // Ticks that arrive after the step is destroyed do nothing.
        if (_isDestroyed) {
            return;
        }

        ChampionMainWindow window = GetTopWindow() as ChampionMainWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        // While the flag is false nothing happens, and the next tick checks again.
        if (window.isGuideReloadView) {
            StepComplete();
        }
    }

    public override void StepComplete() {
        // Removing the timer first stops later ticks from completing or ending the step a second
        // time.
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.StepComplete();
    }

    public override void StepEnd() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.StepEnd();
    }
}

public class WaitCupRankWebMatchingStep : NPCGuideStep {
    public override void ClearGuideData() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.ClearGuideData();
    }

    public override void StepProcess() {
        base.StepProcess();
        FairyGUI.Timers.inst.Remove(TimeOut);
        FairyGUI.Timers.inst.Add(0.1f, 0, TimeOut);
        TimeOut();
    }

    private void TimeOut(object param = null) {
        if (_isDestroyed) {
            return;
        }

        ChampionRivalWindow window = GetTopWindow() as ChampionRivalWindow;
        if (window == null) {
            StepEnd();
            return;
        }

        if (window.isGuideReloadView) {
            StepComplete();
        }
    }

    public override void StepComplete() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.StepComplete();
    }

    public override void StepEnd() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.StepEnd();
    }
}
