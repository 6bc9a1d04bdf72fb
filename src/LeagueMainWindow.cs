/*
 * Main league screen with three ranking lists (promote, stand, demotion) filled from
 * LeagueDataHandler, a defense-log button with a new-entry animation, and entry points to segment
 * info and league battles. OnInit wires buttons and renderers, registers four listeners and syncs
 * the log button; OnShown requests the rank list, and a successful reply runs reload, which sizes
 * the lists and may open the congratulation window. The three renderers share rank counters so
 * placeholder rows keep numbering across lists. Dispose removes every registration, the package
 * and the animation.
 */
using UnityEngine;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using LeagueUI;

public class LeagueMainWindow : PopupWindow<LeagueMainNode> {
    private BaseUISource _uiSource;
    /// <summary>
    /// Rows for the three lists, replaced on each reload; the renderers index these arrays, so they
    /// must be assigned before numItems is set.
    /// </summary>
    private LeagueUserData[] promoteUserDatas;
    private LeagueUserData[] relegationUserDatas;
    private LeagueUserData[] demotionUserDatas;
    /// <summary>
    /// Config of the current league; its PromoteCount, RelegationCount and DemotionCount set the
    /// row counts of the three lists.
    /// </summary>
    private LeagueConfig leagueData;
    /// <summary>
    /// Skeleton animation shown on the record button while new logs exist, null otherwise.
    /// </summary>
    private SkeletonAnimation _recordButtonSa;
    /// <summary>
    /// Read by DoShowAnimation to choose between the normal show animation and an immediate show
    /// that jumps to the battle rank screen.
    /// </summary>
    private bool _battleBack;
    /// <summary>
    /// Last rank numbered by each renderer; placeholder rows continue counting from these values.
    /// </summary>
    private int _promoteRankIndex;
    private int _relegationRankIndex;
    private int _demotionRankIndex;
    /// <summary>
    /// Reset to false in OnInit and set true after a successful rank reply, once the lists are
    /// filled.
    /// </summary>
    public bool isGuideReloadView;

    public LeagueMainWindow(bool battleBack = true) {
        _uiSource = new BaseUISource(true, new string[] { "LeagueUI" });
        AddUISource(_uiSource);

        PackageName = "LeagueUI";
        ResourceName = "LeagueMainNode";
        _battleBack = battleBack;
    }

    protected override void OnInit () {
        base.OnInit ();
        isGuideReloadView = false;

        var node = _mainNode.leagueNode;

        _mainNode.recordButton.onClick.Add(showLogWindow);
        node.infoNode.leagueIcon.onClick.Add(infoBtnEvent);
        // Both the league icon and the info button open the all-segments window.
        _mainNode.leagueNode.infoButton.onClick.Add(infoBtnEvent);

        node.upList.itemRenderer = promoteItemRenderer;
        node.standList.itemRenderer = relegationItemRenderer;
        node.downList.itemRenderer = demotionItemRenderer;

        node.upTopBarNode.status.selectedPage = RankingCommon.Up;
        node.downTopBarNode.status.selectedPage = RankingCommon.Down;
        node.standTopBarNode.status.selectedPage = RankingCommon.Stand;

        node.upTopBarNode.reload();
        node.downTopBarNode.reload();
        node.standTopBarNode.reload();


        // 排行榜接收
        NotificationCenter.Default.Register("GetLeagueRankListNotification", this, delegate (NotificationMessage msg) {
            var response = msg.UserInfo as HTTPMessage;
            if (response.ErrorCode == ServerErrorCode.SUCCESS) {
                // reload runs before the flag is set, so once isGuideReloadView is true the lists
                // already hold their rows.
                reload();
                this.isGuideReloadView = true;
            }
        });

        NotificationCenter.Default.Register("LeagueGotoMatchBattle", this, delegate(NotificationMessage msg) {
            var dict = msg.UserInfo.toDictionary();

            int enemyId = dict.intValue("enemyId");
            string enemyName = dict.stringValue("enemyName");
            // A zero enemy id or null name skips opening; a match battle always passes log id 0.
            if (enemyId != 0 && enemyName != null) {
                var battleTeamChooseWindow = new EducationUI.BattleTeamChooseWindow(BattleModeType.League, enemyName, enemyId, 0);
                SingletonData<PopupManager>.Instance.ShowWindow(battleTeamChooseWindow);
            }
        });

        // 防守战报
        NotificationCenter.Default.Register("GetLeagueDefenseLogListNotification", this, delegate(NotificationMessage msg) {
            var response = msg.UserInfo as HTTPMessage;
            if (response.ErrorCode == ServerErrorCode.SUCCESS) {
                updateLog(ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus());
            }
        });

        NotificationCenter.Default.Register("GetBeatenMessageDefenseLogListNotification", this, delegate (NotificationMessage msg) {
            updateLog(ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus());
        });

        // The button is synced with the cached status at once, and the log window opens by itself
        // when new logs are already known.
        updateLog(ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus());
        if (ConfigHandler<LeagueDataHandler>.Instance.getDefenseLogsStatus()) {
            showLogWindow();
        }
    }

    public override void Dispose() {
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("GetBeatenMessageDefenseLogListNotification", this);
        NotificationCenter.Default.RemoveRegister("GetLeagueRankListNotification", this);
        NotificationCenter.Default.RemoveRegister("LeagueGotoMatchBattle", this);
        NotificationCenter.Default.RemoveRegister("GetLeagueDefenseLogListNotification", this);

        if (_recordButtonSa != null) {
            _recordButtonSa.graph.removeFromParent(true);
            _recordButtonSa = null;
        }

        base.Dispose();
    }

    protected override void DoShowAnimation() {
        if (_battleBack == true) {
            ShowAnimation(OnShown);
        } else {
            OnShown();
            var node = EducationUI.EducationNode.educationNode;
            node.GotoBattleRankEvent();
        }
    }

    protected override void OnShown() {
        base.OnShown();
        // The rank list is requested each time the window is shown; the reply arrives through
        // GetLeagueRankListNotification.
        ConfigHandler<LeagueDataHandler>.Instance.GetRankListEvent(false);
    }

    private void promoteItemRenderer(int index, FairyGUI.GObject obj) {
        var node = (obj as LeagueBattleCellNode);
        node.index = index;

        // Indexes past the real rows are placeholder rows with null data and a rank one past the
        // previous row; with 3 users ranked 1 to 3 and PromoteCount 5, rows 3 and 4 get ranks 4
        // and 5.
        if (index < promoteUserDatas.Length) {
            var data = promoteUserDatas[index];
            node.reload(data, leagueData.PromoteCount, 0);
            _promoteRankIndex = data.Rank;
		} else {
            //假行
            _promoteRankIndex++;
            node.reload(null, leagueData.PromoteCount, _promoteRankIndex);
        }
    }

    private void relegationItemRenderer(int index, FairyGUI.GObject obj) {
        var node = (obj as LeagueBattleCellNode);
        node.index = index;

        if (index < relegationUserDatas.Length) {
            var data = relegationUserDatas[index];
            node.reload(data, leagueData.RelegationCount, 0);
            _relegationRankIndex = data.Rank;
        } else {
            // While no rank has been recorded for this list, numbering continues from the promote
            // list's last rank.
            if (_relegationRankIndex == 0) {
                _relegationRankIndex = _promoteRankIndex;
            }
            //假行
            _relegationRankIndex++;
            node.reload(null, leagueData.RelegationCount, _relegationRankIndex);
        }
    }

    private void demotionItemRenderer(int index, FairyGUI.GObject obj) {
        var node = (obj as LeagueBattleCellNode);
        node.index = index;

        if (index < demotionUserDatas.Length) {
            var data = demotionUserDatas[index];
            node.reload(data, leagueData.DemotionCount, 0);
            _demotionRankIndex = data.Rank;
        } else {
            // While no rank has been recorded for this list, numbering continues from the stand
            // list's last rank.
            if (_demotionRankIndex == 0){
                _demotionRankIndex = _relegationRankIndex;
            }

            //假行
            _demotionRankIndex++;
            node.reload(null, leagueData.DemotionCount, _demotionRankIndex);
        }
    }

    private void reloadList(GList list, bool isResize, int count) {
        // Setting numItems renders every row in order; ResizeToFit then sizes the list to show
        // exactly count rows.
        list.numItems = count;
		if (isResize) {
            list.ResizeToFit(count);
		}
	}

    private void reload() {
        var node = _mainNode.leagueNode;
        var model = ConfigHandler<LeagueDataHandler>.Instance;
        promoteUserDatas = model.getPromoteLeagueUserDatas();
        relegationUserDatas = model.getRelegationLeagueUserDatas();
        demotionUserDatas = model.getDemotionLeagueUserDatas();
        leagueData = model.getLeagueData(model.LeagueId);

        string state = "none";
        // The checks run in order, so when both flags are false the page ends up as "noDown".
        if (leagueData.IsShowPromote == false) {
            state = "noUp";
        }
        if (leagueData.IsShowDemotion == false) {
            state = "noDown";
        }
        _mainNode.leagueNode.status.selectedPage = state;

        // The up list is resized only when its section is not hidden by "noUp".
        reloadList(node.upList, state != "noUp", leagueData.PromoteCount);
        reloadList(node.standList, true, leagueData.RelegationCount);
        reloadList(node.downList, true, leagueData.DemotionCount);

        // IsPromotion is reset to false by LeagueCongratulationWindow.OnInit, so the
        // congratulation opens once per promotion though reload runs on every rank reply.
        if (model.IsPromotion == true) {
            var congratulationWindow = new LeagueCongratulationWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(congratulationWindow);
        }
    }

    public void showLogWindow() {
        var window = new LeagueDefenseLogWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    private void infoBtnEvent() {
        var allSegmentsWindow = new LeagueAllSegmentsWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(allSegmentsWindow);
    }

    private void updateLog(bool isNewLog) {
        var node = _mainNode.recordButton as ButtonUI.RedButton3;
        node.status.selectedPage = (isNewLog == true) ? "new" : "none";
        // With no new log the animation is detached from its parent and dropped.
        if (isNewLog == false) {
            if (_recordButtonSa != null) {
                _recordButtonSa.graph.removeFromParent(true);
                _recordButtonSa = null;
            }
        } else {
            // The looping "ui1" animation is attached to the button's saGraph while new logs
            // remain.
            _recordButtonSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_244", 2f, node.saGraph);
            _recordButtonSa.setAnimation("ui1", true, 0, 0);
        }
    }

    public LeagueBattleCellNode getGuideFirstEnemyNode() {
        var leagueNode = _mainNode.leagueNode;

        // Lists are checked top to bottom, and the first non-empty one decides the result, which
        // is null if that list has no attackable cell.
        if (leagueNode.upList.numItems > 0) {
            return getFirstEnemyNode(leagueNode.upList);
        }

        if (leagueNode.standList.numItems > 0) {
            return getFirstEnemyNode(leagueNode.standList);
        }

        if (leagueNode.downList.numItems > 0) {
            return getFirstEnemyNode(leagueNode.downList);
        }

        return null;
    }

    public LeagueBattleCellNode getFirstEnemyNode(GList list) {
        LeagueBattleCellNode liveEnemyNode = null;
        // Children that are not LeagueBattleCellNode are skipped; the first cell whose
        // getCanAttackStatus is true is returned, or null if there is none.
        foreach (var child in list.GetChildren()) {
            LeagueBattleCellNode enemyNode = child as LeagueBattleCellNode;
            if (enemyNode == null) {
                continue;
            }

            if (enemyNode.getCanAttackStatus() == true) {
                liveEnemyNode = enemyNode;
                break;
            }
        }
        return liveEnemyNode;
    }
}
