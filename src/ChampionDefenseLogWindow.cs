/*
 * Shows the cup-rank defense log in a popup list. OnInit registers for two log-list notifications
 * that both call reload on success, and for a battle-jump notification that opens a team-choose
 * window. It then asks CupRankDataHandler for the logs. reload pulls the cached array from the
 * handler, sizes the list and switches between the empty and non-empty pages. renderListItem then
 * reads that same array by index, and Dispose unregisters all three notifications before releasing
 * the package.
 */
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using com.google.protobuf.datum;

public class ChampionDefenseLogWindow : PopupWindow<ChampionBoardUI.ChampionDefenseLogNode>
{
    BaseUISource _uiSource;
    CupRankDefenseData[] _cupRankDefenseDatas;
    public ChampionDefenseLogWindow()
        : base()
    {
        _uiSource = new BaseUISource(true, "ChampionBoardUI");
        AddUISource(_uiSource);
        PackageName = "ChampionBoardUI";
        ResourceName = "ChampionDefenseLogNode";
    }
    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.ticketRefreshNode.status.selectedPage = "waiting";
        // Assigned before any reload, because setting numItems renders rows through this callback,
        // which indexes _cupRankDefenseDatas.
        _mainNode.list.itemRenderer = renderListItem;
        NotificationCenter.Default.Register("GetCupRankDefenseLogListNotification", this, msg =>
        {
            GameHTTP.HTTPMessage http = msg.UserInfo as GameHTTP.HTTPMessage;
            // A failed response leaves the current list and page unchanged.
            if (http.ErrorCode != ServerErrorCode.NO_ERROR) { return; }
            this.reload();
        });
        NotificationCenter.Default.Register("GetDefenseLogListByMessageNotification", this, msg =>
        {
            GameHTTP.HTTPMessage http = msg.UserInfo as GameHTTP.HTTPMessage;
            if (http.ErrorCode != ServerErrorCode.NO_ERROR) { return; }
            this.reload();
        });
        NotificationCenter.Default.Register("CupRankGotoDefenseLogBattle", this, msg => {
            Dictionary<string, object> data = ObjectConvert.toDictionary(msg.UserInfo, null);
            int enemyId = DictionaryConvert.intValue(data, "enemyId", 0);
            int logId = DictionaryConvert.intValue(data, "logId", 0);
            string enemyName = DictionaryConvert.stringValue(data, "enemyName", null);
            // All three values must be present: a missing key yields the 0 or null default, and
            // then no battle window is opened.
            if (enemyId != 0 && logId != 0 && enemyName != null)
            {
                var window = new EducationUI.BattleTeamChooseWindow(BattleModeType.CupRank, enemyName, enemyId, logId);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        });
        // Sends the request whose response notification triggers reload, so the list stays
        // unfilled until it arrives.
        ConfigHandler<CupRankDataHandler>.Instance.GetDefenseLogsEvent();
    }
    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("GetDefenseLogListByMessageNotification", this);
        NotificationCenter.Default.RemoveRegister("GetCupRankDefenseLogListNotification", this);
        NotificationCenter.Default.RemoveRegister("CupRankGotoDefenseLogBattle", this);

        _cupRankDefenseDatas = null;

        _uiSource.RemovePackage();
        base.Dispose();
    }
    void renderListItem(int index, GObject obj)
    {
        var node = obj as ChampionBoardUI.ChampionDefenseLogCellNode;
        node.index = index;
        // Passes the total count along with the entry so the cell can style itself by its position
        // in the list.
        node.reload(_cupRankDefenseDatas[index], _cupRankDefenseDatas.Length);
    }
    void reload()
    {
        _cupRankDefenseDatas = ConfigHandler<CupRankDataHandler>.Instance.getCupRankDefenseDatas();

        _mainNode.list.numItems = _cupRankDefenseDatas.Length;
        // For example, zero logs selects the "none" page and any positive count selects "have".
        _mainNode.status.selectedPage = _cupRankDefenseDatas.Length > 0 ? "have" : "none";
        // Runs after every successful reload, once the list has been refreshed from the handler.
        ConfigHandler<CupRankDataHandler>.Instance.UpdateLogNewEvent();
    }
}
