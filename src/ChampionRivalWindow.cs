/*
 * Popup listing cup-rank match opponents, plus a separate friend-match cell. OnShown requests the
 * match list and immediately sets the status page from the handler's cached friendMatchData. The
 * match-list notification then loads the array, sizes the list and sets isGuideReloadView. While
 * the status page is "waiting", OnUpdate refreshes a countdown label every frame. A battle
 * notification that carries a nonzero enemy id and a name opens the team-choose window with log id
 * 0.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;
using GameHTTP;

public class ChampionRivalWindow : PopupWindow<ChampionBoardUI.ChampionRivalNode>
{
    BaseUISource _uiSource;
    CupRankMatchData[] _cupRankMatchDatas;
    DateTimeFormatter _dateTimeFormatter;
    /// <summary>
    /// Stays false until the first match-list notification has populated the list.
    /// </summary>
    public bool isGuideReloadView = false;
    public ChampionRivalWindow()
        : base()
    {
        _uiSource = new BaseUISource(true, "ChampionBoardUI");
        AddUISource(_uiSource);
        PackageName = "ChampionBoardUI";
        ResourceName = "ChampionRivalNode";
    }
    protected override void OnInit()
    {
        base.OnInit();
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
        isGuideReloadView = false;
        _mainNode.list.itemRenderer = renderListItem;
        NotificationCenter.Default.Register("GetCupRankMatchListNotification", this, msg =>
        {
            // No error code is checked here, so any notification reloads from the handler's
            // current data.
            _cupRankMatchDatas = ConfigHandler<CupRankDataHandler>.Instance.getCupRankMatchDatas();

            _mainNode.list.numItems = _cupRankMatchDatas.Length;
            updateStatus();
            isGuideReloadView = true;
        });
        NotificationCenter.Default.Register("CupRankGotoMatchBattle", this, msg => {
            Dictionary<string, object> data = ObjectConvert.toDictionary(msg.UserInfo, null);
            int enemyId = DictionaryConvert.intValue(data, "enemyId", 0);
            string enemyName = DictionaryConvert.stringValue(data, "enemyName", null);
            if (enemyId != 0 && enemyName != null)
            {
                // Passes 0 as the log id, whereas the defense-log window passes the log's own id.
                var window = new EducationUI.BattleTeamChooseWindow(BattleModeType.CupRank, enemyName, enemyId, 0);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        });
    }
    protected override void OnShown()
    {
        base.OnShown();
        ConfigHandler<CupRankDataHandler>.Instance.GetMatchListEvent();
        // Sets the status from cached friendMatchData right away, before the request returns; the
        // notification handler updates it again.
        updateStatus();
    }
    protected override void OnUpdate()
    {
        base.OnUpdate();
        // Countdown work only happens while the friend match is reloading, which is what selects
        // "waiting".
        if (this._mainNode.status.selectedPage != "waiting") { return; }
        updateRemainingTime();
    }
    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("GetCupRankMatchListNotification", this);
        NotificationCenter.Default.RemoveRegister("CupRankGotoMatchBattle", this);
        _cupRankMatchDatas = null;

        _uiSource.RemovePackage();

        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;

        base.Dispose();
    }
    void renderListItem(int index, GObject obj)
    {
        var node = obj as ChampionBoardUI.ChampionRivalCellNode;
        node.rivalIndex = index + 1;
        node.reload(_cupRankMatchDatas[index], _cupRankMatchDatas.Length);
    }
    /// <summary>
    /// IsReloading is checked before IsEmpty. An entry that is reloading shows "waiting" even if it
    /// is empty, a ready empty entry shows "up", and anything else shows "none".
    /// </summary>
    void updateStatus()
    {
        string status = "none";
        if (ConfigHandler<CupRankDataHandler>.Instance.friendMatchData.IsReloading)
        {
            status = "waiting";
        }
        else if (ConfigHandler<CupRankDataHandler>.Instance.friendMatchData.IsEmpty)
        {
            status = "up";
        }
        _mainNode.status.selectedPage = status;

        _mainNode.friendRivalCellNode.IsFriend = true;
        // The friend cell is always reloaded with a length of 1, as a list on its own.
        _mainNode.friendRivalCellNode.reload(ConfigHandler<CupRankDataHandler>.Instance.friendMatchData, 1);
    }
    void updateRemainingTime()
    {
        CupRankMatchData data = ConfigHandler<CupRankDataHandler>.Instance.friendMatchData;
        if (data.IsReloading)
        {
            // The text is the localized prefix, a space, and the formatted remaining time, rebuilt
            // on every frame.
            this._mainNode.waitingDesLabel.text = Common.LocalizedStringForKey("HAVE FUN AFTER") + " " + _dateTimeFormatter.GetFormatString(data.RemainingTime);
        }
    }

    /// <summary>
    /// Returns null when the list has no items; otherwise it returns the child at index, or null if
    /// that child is not a ChampionRivalCellNode.
    /// </summary>
    public ChampionBoardUI.ChampionRivalCellNode getEnemyNode(int index)
    {
        ChampionBoardUI.ChampionRivalCellNode node = null;

        if (this._mainNode.list.numItems == 0)
        {
            return node;
        }

        node = this._mainNode.list.GetChildAt(index) as ChampionBoardUI.ChampionRivalCellNode;

        return node;
    }
}
