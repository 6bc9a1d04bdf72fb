/*
 * Holds RankingCommon, a set of string keys and helpers that map rank, list position and
 * friend/VIP flags to controller page names, plus the main champion board window. The window
 * registers for rank-list and defense-log notifications, sets the log button's badge from the
 * handler's log status, and opens the log window at once when that status is true. OnShown
 * requests the rank list, and its notification fills the list, refreshes the personal node and
 * time label, and only then makes the battle button touchable. A repeating one-second timer keeps
 * the reset-time label current until Dispose removes it.
 */
using System;
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using GameHTTP;

public class RankingCommon
{
    /// <summary>
    /// Ranks 1 through this value get their own icon page, and every higher rank shares the "other"
    /// page.
    /// </summary>
    public static int ChampionThird = 3;
    /// <summary>
    /// Rich-text image tag for embedding the ticket icon inside label text.
    /// </summary>
    public static string TicktIcon = "<img src='ui://ChampionBoardUI/TicketIcon' width='114' height='70'/>";

    public static string None = "none";
    public static string VipAndFriend = "vipAndFriend";
    public static string Vip = "vip";
    public static string Friend = "friend";
    public static string Single = "single";
    public static string Up = "up";
    public static string Down = "down";
    public static string Rank = "rank";
    public static string Other = "other";
    public static string NoRank = "noRank";
    public static string Stand = "stand";
    public static string FbFriend = "fbFriend";
    public static string FbAndFriend = "vipAndFBFriend";

    /// <summary>
    /// Having both flags takes precedence over either one alone; for example (true, false) gives
    /// "vip" and (false, false) falls through to "none".
    /// </summary>
    public static string judgmentVipAndFriend(bool isVip, bool isFriend)
    {
        string name = RankingCommon.None;
        if (isVip && isFriend)
        {
            return RankingCommon.VipAndFriend;
        }
        if (isVip)
        {
            return RankingCommon.Vip;
        }
        if (isFriend)
        {
            return RankingCommon.Friend;
        }
        return name;
    }
    /// <summary>
    /// The one-item check runs first, so length 1 always gives "single" whatever isRival is. The
    /// index is compared as 1-based: with length 5, index 1 gives "up" (unless isRival), index 5
    /// gives "down", and index 3 gives "none".
    /// </summary>
    public static string judgmentCellNodeBg(int index, int length, bool isRival)
    {
        string name = RankingCommon.None;
        if (length == 1)
        {
            return name = RankingCommon.Single;
        }
        int count = length;
        if (index == 1 && !isRival)
        {
            return name = RankingCommon.Up;
        }
        if (index == count)
        {
            return name = RankingCommon.Down;
        }
        return name;
    }
    /// <summary>
    /// For example, rank 2 gives "rank2", rank 7 gives "other", and -1 gives "noRank".
    /// </summary>
    public static string judgmentRankingIcon(int rank)
    {
        if (rank == -1)
        {
            return RankingCommon.NoRank;
        }
        return rank <= RankingCommon.ChampionThird ? RankingCommon.Rank + rank : RankingCommon.Other;
    }
}

public class ChampionMainWindow : PopupWindow<ChampionBoardUI.ChampionMainNode>
{
    BaseUISource _uiSource;
    CupRankUserData[] _cupRankUserDatas;
    DateTimeFormatter _dateTimeFormatter;
    int index = 0;
    /// <summary>
    /// When false, the window skips its show animation and switches the education node to the
    /// battle entrance tab instead.
    /// </summary>
    bool _battleBack = true;
    /// <summary>
    /// Reset here on construction and in OnInit; set true only once a rank-list response has filled
    /// the list.
    /// </summary>
    public bool isGuideReloadView = false;
    public ChampionMainWindow(bool battleBack = true) : base()
    {
        _uiSource = new BaseUISource(true, "ChampionBoardUI");
        AddUISource(_uiSource);
        PackageName = "ChampionBoardUI";
        ResourceName = "ChampionMainNode";
        _battleBack = battleBack;
    }
    protected override void OnInit()
    {
        base.OnInit();
        // Shared by updateTime on every timer tick and disposed in Dispose.
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
        _mainNode.logBtn.onClick.Add(showLogWindow);
        _mainNode.rewardsBtn.onClick.Add(showRewardsWindow);
        _mainNode.battleBtn.onClick.Add(battleBtnEvent);
        // Stays untouchable until the rank-list notification has filled the list and the personal
        // node.
        _mainNode.battleBtn.touchable = false;
        _mainNode.list.itemRenderer = renderListItem;
        isGuideReloadView = false;
        NotificationCenter.Default.Register("GetCupRankListNotification", this, msg =>
        {
            GameHTTP.HTTPMessage http = msg.UserInfo as GameHTTP.HTTPMessage;
            // A null UserInfo is treated as success, and only an explicit error code aborts the
            // refresh.
            if (http != null && http.ErrorCode != ServerErrorCode.NO_ERROR) { return; }
            _cupRankUserDatas = ConfigHandler<CupRankDataHandler>.Instance.getCupRankUserDatas();

            _mainNode.list.numItems = _cupRankUserDatas.Length;
            _mainNode.status.selectedPage = _cupRankUserDatas.Length > 0 ? "have" : "none";
            _mainNode.personalNode.reload();
            updateTime();
            _mainNode.battleBtn.touchable = true;
            isGuideReloadView = true;
        });
        NotificationCenter.Default.Register("GetCupRankDefenseLogListNotification", this, msg =>
        {
            GameHTTP.HTTPMessage http = msg.UserInfo as GameHTTP.HTTPMessage;
            if (http != null && http.ErrorCode != ServerErrorCode.NO_ERROR) { return; }
            this.updateLog(ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus());
        });
        NotificationCenter.Default.Register("GetDefenseLogListByMessageNotification", this, msg =>
        {
            GameHTTP.HTTPMessage http = msg.UserInfo as GameHTTP.HTTPMessage;
            if (http != null && http.ErrorCode != ServerErrorCode.NO_ERROR) { return; }
            this.updateLog(ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus());
        });
        // Sets the badge from the handler's current status before any response arrives; if logs
        // are already marked new, the log window opens straight away on top.
        updateLog(ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus());
        if (ConfigHandler<CupRankDataHandler>.Instance.getDefenseLogsStatus())
        {
            showLogWindow();
        }

        // FairyGUI Timers with repeat 0 fires every second indefinitely, until Dispose removes it.
        Timers.inst.Add(1f, 0, updateTime);
        // French text gets a smaller title font size than every other language.
        if (Common.GetCurrentLanguage() == "fr")
        {
            _mainNode.titleBg.titleFontSize = 80;
        }
        else
        {
            _mainNode.titleBg.titleFontSize = 100;
        }
    }
    protected override void DoShowAnimation()
    {
        if (_battleBack)
        {
            // OnShown runs after the animation here or directly in the else branch, so the
            // rank-list request is sent either way.
            ShowAnimation(OnShown);
        }
        else
        {
            this.OnShown();
            var educationNode = EducationUI.EducationNode.educationNode;
            educationNode.page.selectedPage = "battle";
            educationNode.battlePrepareNode.Tab = EducationUI.BattlePrepareNodeTab.BattleEntrance;
        }
    }
    protected override void OnShown()
    {
        base.OnShown();
        // The response comes back as GetCupRankListNotification, which is handled in OnInit.
        ConfigHandler<CupRankDataHandler>.Instance.GetRankListEvent();
    }
    public override void Dispose()
    {
        NotificationCenter.Default.RemoveRegister("GetDefenseLogListByMessageNotification", this);
        NotificationCenter.Default.RemoveRegister("GetCupRankListNotification", this);
        NotificationCenter.Default.RemoveRegister("GetCupRankDefenseLogListNotification", this);
        // Removed before the formatter is disposed, since every tick of updateTime formats through
        // _dateTimeFormatter.
        Timers.inst.Remove(updateTime);
        _cupRankUserDatas = null;
        _mainNode.logBtn.onClick.Remove(showLogWindow);
        _mainNode.rewardsBtn.onClick.Remove(showRewardsWindow);
        _mainNode.battleBtn.onClick.Remove(battleBtnEvent);

        _uiSource.RemovePackage();
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;

        base.Dispose();
    }
    void updateTime(object param = null)
    {
        // remainingTime is read fresh from the handler on each tick; the label is not counted down
        // locally.
        _mainNode.resetTimeLabel.text = _dateTimeFormatter.GetFormatString(ConfigHandler<CupRankDataHandler>.Instance.remainingTime);
    }
    void updateLog(bool isNewLog)
    {
        var btn = _mainNode.logBtn as ButtonUI.YellowButton;
        // The "new" page shows the badge and "none" hides it.
        btn.status.selectedPage = isNewLog ? "new" : "none";
    }
    public void showLogWindow()
    {
        var window = new ChampionDefenseLogWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }
    void showRewardsWindow()
    {
        var window = new ChampionRewardsWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }
    void battleBtnEvent()
    {
        var window = new ChampionRivalWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }
    void renderListItem(int index, GObject obj)
    {
        var node = obj as ChampionBoardUI.ChampionBoardCellNode;
        // Passes the total count so the cell can choose its background from its position.
        node.reload(_cupRankUserDatas[index], _cupRankUserDatas.Length, true);
    }
}
