/// <summary>
/// Guide steps for the education screen's tabs and battle preparation list. Tab steps point a
/// gesture at a tab button, or complete at once when the wanted page or battle tab is already
/// showing. Scroll steps centre a battle mode cell and complete from the scroll callback. Touch
/// steps point at the league cell or the first enemy, ending the step when the target is missing.
/// Wait steps complete after an unlock animation callback, or once the league window reports
/// isGuideReloadView on a 0.1 second poll.
/// </summary>
public class CheckTouchTabStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();

        string page = Config.TabNodeName;
        // When the configured page is already selected there is nothing to touch, so the step
        // completes without a gesture.
        if (EducationUI.EducationNode.educationNode.page.selectedPage == page) {
            StepComplete();
            return;
        }

        // The button is found by the page name with "Tab" appended; for example, a TabNodeName of
        // "battle" looks up "battleTab".
        EducationUI.EduTabButton barBuildingBtn = EducationUI.EducationNode.educationNode.getTabBtn(page + "Tab");
        SetGestures(barBuildingBtn, barBuildingBtn);
    }
}

public class ChangeBattleTabStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();

        EducationUI.BattlePrepareNode battlePrepareNode = EducationUI.EducationNode.educationNode.battlePrepareNode;
        // The gesture goes to the bar building button's touch graph only while another battle-prep
        // tab is showing. On BattleEntrance the step completes at once.
        if (battlePrepareNode.Tab != EducationUI.BattlePrepareNodeTab.BattleEntrance) {
            FairyGUI.GGraph guideTouchObj = EducationUI.EducationNode.educationNode.groundNode.battePrepareGroundNode.barBuildingBtn.touchGraph;
            SetGestures(guideTouchObj, guideTouchObj);
        }
        else {
            StepComplete();
        }
    }
}

public class TouchBattleBarTabStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();
        EducationUI.EduTabButton _btnBattleBarTab = EducationUI.EducationNode.educationNode.battleTabBtn;
        SetGestures(_btnBattleBarTab, _btnBattleBarTab);
    }
}

public class MoveToLeagueButtonStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();
        EducationUI.BattlePrepareNode node = EducationUI.EducationNode.educationNode.GetChildByTabPage("battle") as EducationUI.BattlePrepareNode;
        // Completion waits for the scroll callback. The _isDestroyed check drops a callback that
        // arrives after the step is destroyed.
        node.ScrollToCentre(BattleModeType.League, () => {
            if (_isDestroyed) {
                return;
            }
            StepComplete();
        });
    }
}

public class MoveToCupRankButtonStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();
        EducationUI.BattlePrepareNode node = EducationUI.EducationNode.educationNode.GetChildByTabPage("battle") as EducationUI.BattlePrepareNode;
        node.ScrollToCentre(BattleModeType.CupRank, () => {
            if (_isDestroyed) {
                return;
            }
            StepComplete();
        });
    }
}

public class MoveToLeagueRankButtonStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepPrepare();
        EducationUI.BattlePrepareNode node = EducationUI.EducationNode.educationNode.GetChildByTabPage("battle") as EducationUI.BattlePrepareNode;
        node.ScrollToCentre(BattleModeType.League, () => {
            StepComplete();
        });
    }
}

public class TouchLeagueButtonStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();

        EducationUI.BattlePrepareNode battlePrepareNode = EducationUI.EducationNode.educationNode.battlePrepareNode;
        EducationUI.BattleRankCellNode battleRankCellNode = battlePrepareNode.getBattleRankCellNode(BattleModeType.League);

        if (battleRankCellNode == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = battleRankCellNode.bg;
        if (guideTouchObj == null) {
            StepEnd();
            return;
        }

        // While the league data handler reports IsSetting, the step ends without showing a
        // gesture.
        if (ConfigHandler<LeagueDataHandler>.Instance.IsSetting) {
            StepEnd();
            return;
        }

        SetGestures(guideTouchObj, guideTouchObj);

        _mainList = battlePrepareNode.list;
        ForbiddenTouchEffect(_mainList);
    }
}

public class TouchFirstEnemyStep : NPCGuideStep {
    public override void StepProcess() {
        base.StepProcess();

        LeagueMainWindow window = GetTopWindow() as LeagueMainWindow;
        if (window == null) {
            StepEnd();
            return;
        }
        
        // The window chooses which enemy node counts as first. A null node ends the step.
        LeagueUI.LeagueBattleCellNode leagueRivalNode = window.getGuideFirstEnemyNode();
        if (leagueRivalNode == null) {
            StepEnd();
            return;
        }

        FairyGUI.GObject guideTouchObj = leagueRivalNode.battleButton;
        SetGestures(guideTouchObj, guideTouchObj);
    }
}

public class WaitUnlockLeagueAnimationStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepProcess(); 

        EducationUI.BattlePrepareNode battlePrepareNode = EducationUI.EducationNode.educationNode.battlePrepareNode;
        EducationUI.BattleRankCellNode battleRankCellNode = battlePrepareNode.getBattleRankCellNode(BattleModeType.League);

        if (battleRankCellNode == null) {
            StepEnd();
            return;
        }

        // The flag is set before the animation plays. The step completes only from the animation's
        // callback.
        battleRankCellNode.guidePlayUnlockAni = true;
        battleRankCellNode.playLeagueUnlockAnimation(() => {
            StepComplete();
        });
    }
}

public class WaitUnlockCupRankAnimationStep : NPCGuideStep {
    public override void StepPrepare() {
        base.StepProcess();

        EducationUI.BattlePrepareNode battlePrepareNode = EducationUI.EducationNode.educationNode.battlePrepareNode;
        EducationUI.BattleRankCellNode battleRankCellNode = battlePrepareNode.getBattleRankCellNode(BattleModeType.CupRank);

        if (battleRankCellNode == null) {
            StepEnd();
            return;
        }

        battleRankCellNode.guidePlayUnlockAni = true;
        // The cup rank cell goes through the same playLeagueUnlockAnimation call as the league
        // step above.
        battleRankCellNode.playLeagueUnlockAnimation(() => {
            StepComplete();
        });
    }
}

public class WaitLeagueWebStep : NPCGuideStep {
    public override void ClearGuideData() {
        FairyGUI.Timers.inst.Remove(TimeOut);
        base.ClearGuideData();
    }

    public override void StepProcess() {
        base.StepProcess();
        FairyGUI.Timers.inst.Remove(TimeOut);
        // Polls every 0.1 seconds with no repeat limit, and also checks once immediately.
        FairyGUI.Timers.inst.Add(0.1f, 0, TimeOut);
        TimeOut();
    }

    private void TimeOut(object param = null) {
        LeagueMainWindow window = GetTopWindow() as LeagueMainWindow;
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
