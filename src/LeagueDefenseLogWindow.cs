/*
 * Shows the league defense log list. OnInit sets the renderer, registers three notification
 * listeners and then requests the logs; the list fills only when a reply triggers reload, which
 * copies the logs from LeagueDataHandler. A log cell can post "LeagueGotoDefenseLogBattle", which
 * opens a League battle team choice against the logged enemy. Dispose removes all three
 * registrations and releases the package.
 */
using UnityEngine;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using LeagueUI;

public class LeagueDefenseLogWindow : PopupWindow<LeagueDefenseLogNode> {
    private LeagueDefenseData[] _leagueDefenseDatas;
    private BaseUISource _uiSource;

    public LeagueDefenseLogWindow() {
        _uiSource = new BaseUISource(true, new string[] { "LeagueUI" });
        AddUISource(_uiSource);

        PackageName = "LeagueUI";
        ResourceName = "LeagueDefenseLogNode";
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.list.itemRenderer = renderListItem;

        // 防守战报
        NotificationCenter.Default.Register("GetLeagueDefenseLogListNotification", this, delegate(NotificationMessage msg) {
            var response = msg.UserInfo as HTTPMessage;
            // Only a successful reply refreshes the list; an error leaves it as it was.
            if (response.ErrorCode == ServerErrorCode.SUCCESS) {
                reload();
            }
        });
        NotificationCenter.Default.Register("GetBeatenMessageDefenseLogListNotification", this, delegate(NotificationMessage msg) {
            // Unlike the listener above, this one reloads without checking any error code.
            reload();
        });

        // 从战报打开
        NotificationCenter.Default.Register("LeagueGotoDefenseLogBattle", this, delegate(NotificationMessage msg) {
            var dict = msg.UserInfo.toDictionary();
            int enemyId = dict.intValue("enemyId");
            int logId = dict.intValue("logId");
            string enemyName = dict.stringValue("enemyName");

            // A zero enemy id, zero log id or null name skips opening the window.
            if (enemyId != 0 && logId != 0 && enemyName != null) {
                var battleTeamChooseWindow = new EducationUI.BattleTeamChooseWindow(BattleModeType.League, enemyName, enemyId, logId);
                SingletonData<PopupManager>.Instance.ShowWindow(battleTeamChooseWindow);
            }
        });

        // 获取防守战报
        ConfigHandler<LeagueDataHandler>.Instance.GetDefenseLogsEvent(false);
    }

    public override void Dispose() {
        NotificationCenter.Default.RemoveRegister("GetBeatenMessageDefenseLogListNotification", this);
        NotificationCenter.Default.RemoveRegister("GetLeagueDefenseLogListNotification", this);
        NotificationCenter.Default.RemoveRegister("LeagueGotoDefenseLogBattle", this);

        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void reload() {
        _leagueDefenseDatas = ConfigHandler<LeagueDataHandler>.Instance.getLeagueDefenseDatas();
        _mainNode.list.numItems = _leagueDefenseDatas.Length;
        // An empty log array switches the page to "none"; UpdateLogNewEvent runs after each
        // reload, once the logs are shown.
        _mainNode.status.selectedPage = _leagueDefenseDatas.Length > 0 ? "have" : "none";
        ConfigHandler<LeagueDataHandler>.Instance.UpdateLogNewEvent();
    }

    private void renderListItem(int index, GObject obj) {
        LeagueDefenseLogCellNode cell = obj as LeagueDefenseLogCellNode;
        // Each cell receives its index, its own log and the total log count.
        cell.index = index;
        cell.reload(_leagueDefenseDatas[index], _leagueDefenseDatas.Length);
    }
}
