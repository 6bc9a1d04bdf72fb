/*
 * Keeps client-side state for a cup ranking mode: it loads a protobuf config of reward tiers and
 * cost ids, and caches the rank list, matched opponents, one "friend" opponent and defense logs
 * sent back by WebSocket requests to the CupRank module. Each public *Event method sets a bit in
 * _webStatus and returns early if that bit is already set. The matching response handler clears
 * the bit first, parses the reply only on NO_ERROR, then posts a NotificationCenter notification
 * whether or not the request succeeded. UpdateFinalTime and UpdateFriendMatchDataTime compare
 * stored times with NTPManger time and fetch again once those times pass, but only after
 * startUpDataTimeStatus is set. The rank list is reused until _cacheRankTime, and
 * UpdateReloadCacheTime makes the next GetRankListEvent go to the server.
 */
using GameHTTP;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using UnityEngine;
using com.google.protobuf.datum;

/// <summary>
/// Other code reaches this handler as ConfigHandler&lt;CupRankDataHandler&gt;.Instance, the same
/// way this class reaches the cost, reward and object handlers.
/// </summary>
internal sealed class CupRankDataHandler : ConfigHandler<CupRankDataHandler>
{
    /// <summary>
    /// Reward tiers copied from the config in OnLoadConfig; none of the server responses change
    /// them.
    /// </summary>
    private ExtendList<CupRankRewardConfig> _rankConfigDatas;
    /// <summary>
    /// Rank list rows in the order the server sent them; HandlerRankList replaces the whole list on
    /// each successful fetch.
    /// </summary>
    private ExtendList<CupRankUserData> _rankUserDatas;
    /// <summary>
    /// Defense logs, kept sorted newest RecordTime first, whether filled by the full list fetch or
    /// by a single pushed log in beatenMessage.
    /// </summary>
    private ExtendList<CupRankDefenseData> _defenseDatas;
    /// <summary>
    /// Opponents from matchUserInfo plus higherFriendInfo, sorted by PlayerData.cup from highest to
    /// lowest.
    /// </summary>
    private ExtendList<CupRankMatchData> _matchDatas;
    /// <summary>
    /// Created once in OnInit and reused afterwards; when there is no friend opponent, IsEmpty is
    /// set to true and the object is kept.
    /// </summary>
    private CupRankMatchData _friendMatchData;

    /// <summary>
    /// The player's own cup count and rank; updateCupMyDataEvent and a successful rank list
    /// response overwrite them.
    /// </summary>
    public int cup;
    public int rank;
    /// <summary>
    /// End time of the current cycle, in the same units as NTPManger.Instance.time; while it is 0,
    /// UpdateFinalTime does nothing.
    /// </summary>
    public int finalTime;
    public int finalRank;
    public bool finalStatus;
    /// <summary>
    /// Read from the config; IsGuide stays true while BattleDataHandler.battleCanRankCount is below
    /// this number.
    /// </summary>
    public int tutorialNum;

    /// <summary>
    /// Time a successful rank fetch stays fresh: GetCupRankListHandler sets _cacheRankTime to now
    /// plus this value.
    /// </summary>
    private int _cacheTime = 300;
    /// <summary>
    /// The rank list is fetched again only once NTPManger time reaches this value; 0 (set by
    /// CleanCacheData) means fetch on the next call.
    /// </summary>
    private int _cacheRankTime;
    /// <summary>
    /// Cost id charged for refreshing the match list; WebReloadMatchDatas checks it locally and the
    /// refresh analytics event logs its first entry.
    /// </summary>
    private int _reloadMatchCostId;
    private int _battleCostId;
    /// <summary>
    /// Bit flags of the requests now in flight, combined with | and cleared with &amp; ~, so
    /// several requests can be pending at once.
    /// </summary>
    private CupRankWebStatus _webStatus;

    /// <summary>
    /// Gates both timer checks; CleanCacheData turns it off, and only code outside this class turns
    /// it back on through the property.
    /// </summary>
    private bool _startUpDataTimeStatus;
    
    public CupRankMatchData friendMatchData { get { return _friendMatchData; } }
    /// <summary>
    /// WebGetEnemyLastBattleInfoHandler reads this and replaces the server replay with local enemy
    /// data while it is true.
    /// </summary>
    public bool IsGuide { get { return DataHandler<BattleDataHandler>.Instance.battleCanRankCount < this.tutorialNum; } }

    #region 时间更新

    public bool startUpDataTimeStatus
    {
        get { return _startUpDataTimeStatus; }
        set { _startUpDataTimeStatus = value; }
    }

    public int remainingTime
    {
        // Clamped at 0, so with finalTime 1000 and time 1200 the result is 0, not -200.
        get { return Mathf.Max(0, finalTime - NTPManger.Instance.time); }
    }

    #endregion

    public ObjectKeyCount reloadMatchCostData
    {
        // Only the first cost entry of the refresh cost id, as returned by
        // CostDataHandler.GetFirstCost.
        get { return ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_reloadMatchCostId); }
    }

    public ObjectKeyCount battleCostCostData
    {
        get { return ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_battleCostId); }
    }
    

    #region 初始化
    
    /// <summary>
    /// Creates the containers that OnLoadConfig and CleanCacheData later clear and refill, so these
    /// lists must exist before either of them runs.
    /// </summary>
    protected override void OnInit()
    {
        _configRelativeURL = "cupRank.bytes";

        isProtobuf = true;
        _rankConfigDatas = new ExtendList<CupRankRewardConfig>();
        _rankUserDatas = new ExtendList<CupRankUserData>();
        _defenseDatas = new ExtendList<CupRankDefenseData>();
        _matchDatas = new ExtendList<CupRankMatchData>();
        _friendMatchData = new CupRankMatchData();
        _webStatus = CupRankWebStatus.None;
       
    }


    private CupRankConfigRoot _configRoot;


    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // The parsed root is kept because GetBattleEndrewardId reads its RewardPools long after
        // loading.
        _configRoot = CupRankConfigRoot.Parser.ParseFrom(textAsset.bytes);
        // Must run after the parse and before the loop below: it also clears _rankConfigDatas, so
        // running it after the loop would drop the tiers just added. It also drops any server data
        // cached under the previous config.
        CleanCacheData();
        foreach (var cupRankConfig in _configRoot.Config.Ranks)
        {
            _rankConfigDatas.Add(cupRankConfig);
        }
        _reloadMatchCostId = _configRoot.Config.ReloadMatchCostId;
        _battleCostId = _configRoot.Config.BattleCostId;
        tutorialNum = _configRoot.Config.TutorialNum;
    }

    private void CleanCacheData()
    {
        _rankUserDatas.Clear();
        _defenseDatas.Clear();
        _matchDatas.Clear();
        _rankConfigDatas.Clear();
        // Only marks the entry as empty and keeps the same instance, because friendMatchData hands
        // this object out to callers.
        _friendMatchData.IsEmpty = true;
        _startUpDataTimeStatus = false;
        // Resetting to 0 means the next GetRankListEvent always requests fresh data.
        _cacheRankTime = 0;
    }

    /// <summary>
    /// These three lists are reused on every call, and the returned list is _battleEndRetList
    /// itself, so a later call clears and refills a list that an earlier caller may still hold.
    /// </summary>
    private List<ObjectKeyCount> _battleEndRetList=new List<ObjectKeyCount>();
    private List<ObjectKeyCount> _battleEndSameList = new List<ObjectKeyCount>();
    private List<ObjectKeyCount> _battleEndNotSameList = new List<ObjectKeyCount>();

    /// <summary>
    /// Returns two rewards from pool rewardPoolId. The first is drawn at random from the pool
    /// rewards whose Key equals the Key of rewardId's first reward. The second is drawn from the
    /// rewards with a different Key, or from the same-key list again if there are none, so it can
    /// repeat the first. For example, if the base reward is gold and the pool holds gold10, gold20
    /// and gem5, the result is one random gold entry followed by gem5. The pool must contain at
    /// least one reward with the base Key.
    /// </summary>
    public List<ObjectKeyCount> GetBattleEndrewardId(int rewardPoolId,int rewardId)
    {
        _battleEndRetList.Clear();
        _battleEndSameList.Clear();
        _battleEndNotSameList.Clear();
        var baseReward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(rewardId);
        // The pool is looked up by id in the config's RewardPools map, with null as the default.
        var poolConfig = MapFieldConvert.objectValue(_configRoot.RewardPools, rewardPoolId, null);
        foreach (var poolRewardId in poolConfig.Rewards)
        {
            var poolReward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(poolRewardId);
            if (poolReward.Key == baseReward.Key)
            {
                _battleEndSameList.Add(poolReward);
            }
            else _battleEndNotSameList.Add(poolReward);
        }
        
        // Each index comes from IntConvert.toCCRandomIndex over the count of the list it indexes.
        var sameKeyReward = _battleEndSameList[IntConvert.toCCRandomIndex(_battleEndSameList.Count)];
        _battleEndRetList.Add(sameKeyReward);
        if (_battleEndNotSameList.Count!=0)
        {
            var secondReward = _battleEndNotSameList[IntConvert.toCCRandomIndex(_battleEndNotSameList.Count)];
            _battleEndRetList.Add(secondReward);
        }
        else
        {
            var secondReward = _battleEndSameList[IntConvert.toCCRandomIndex(_battleEndSameList.Count)];
            _battleEndRetList.Add(secondReward);
        }

        return _battleEndRetList;
    }

    #endregion

    #region WebSocket状态

    /// <summary>
    /// ORs the bits in, so adding a flag that is already set changes nothing.
    /// </summary>
    public void addWebStatus(CupRankWebStatus webStatus)
    {
        _webStatus |= webStatus;
    }

    public void removeWebStatus(CupRankWebStatus webStatus)
    {
        // Clears only the given bits and leaves flags for other pending requests set.
        _webStatus &= ~webStatus;
    }

    public bool checkWebStatus(CupRankWebStatus webStatus)
    {
        // True if any of the given bits is set; with GetRankList|GetMatchList pending, checking
        // GetMatchList returns true.
        return (_webStatus & webStatus) != 0;
    }

    #endregion

    #region 当前回合杯赛数量更新

    /// <summary>
    /// Only stores the two values; it posts no notification and does not touch the cached rank
    /// list.
    /// </summary>
    public void updateCupMyDataEvent(int cup, int rank)
    {
        this.rank = rank;
        this.cup = cup;
    }

    #endregion

    /// <summary>
    /// 获取战报新状态
    /// </summary>
    public bool getDefenseLogsStatus()
    {
        // True as soon as any cached defense log is still flagged IsNew.
        foreach (var defenseData in _defenseDatas.ToArray)
        {
            if (defenseData.IsNew)
            {
                return true;
            }
        }

        return false;
    }

    #region 时间更新

    /// <summary>
    /// Meant to be called repeatedly. Once the time is at least 3 past finalTime (finalTime 1000
    /// and time 1003 give -3), it expires the rank cache and fetches quietly. The response then
    /// moves finalTime: to the server's endTime on success, or 300 ahead on failure if it had
    /// passed. That stops the check from firing again on each call.
    /// </summary>
    public void UpdateFinalTime()
    {
        if (!_startUpDataTimeStatus) return;
        if (finalTime == 0) return;
        var times = finalTime - NTPManger.Instance.time;
        if (times <= -3)
        {
            UpdateReloadCacheTime();
            GetRankListEvent(true);
        }
    }

    /// <summary>
    /// Fetches the match list again once the friend opponent's ReloadTime is reached, but only when
    /// a friend entry exists and IsReloading is set. Errors from this fetch show the usual popup,
    /// because notError is left false.
    /// </summary>
    public void UpdateFriendMatchDataTime()
    {
        if (!_startUpDataTimeStatus) return;
        if (_friendMatchData.IsEmpty) return;
        if (!_friendMatchData.IsReloading) return;
        var times = _friendMatchData.ReloadTime - NTPManger.Instance.time;
        if (times <= 0)
        {
            GetMatchListEvent();
        }
    }

    #endregion

    #region 刷新匹配对手列表
    
    /// <summary>
    /// Sets no _webStatus bit. A code other than NO_ERROR means the local cost check failed and
    /// nothing was sent.
    /// </summary>
    public ServerErrorCode ReloadMatchDatasEvent()
    {
        return WebReloadMatchDatas();
    }

    #endregion

    #region 更新查看战斗日志为已读

    /// <summary>
    /// Sends the ids of every log still flagged IsNew. The logs keep that flag until
    /// UpdateNewStatusHandler gets NO_ERROR.
    /// </summary>
    public void UpdateLogNewEvent()
    {
        if (checkWebStatus(CupRankWebStatus.UpdateLogNew)) return;
        addWebStatus(CupRankWebStatus.UpdateLogNew);
        _updateLogNewEventListIds.Clear();
        foreach (var defenseData in _defenseDatas.ToArray)
        {
            if (defenseData.IsNew)
            {
                _updateLogNewEventListIds.Add(defenseData.Id);
            }
        }
        // With nothing to send, the bit must be cleared here, because no handler will run to clear
        // it and every later call would return early.
        if (_updateLogNewEventListIds.Count == 0)
        {
            removeWebStatus(CupRankWebStatus.UpdateLogNew);
            return;
        }
        // The id list is serialized to a JSON string inside webUpdateNewStatus, so clearing
        // _updateLogNewEventListIds on the next call does not change the request already sent.
        webUpdateNewStatus(_updateLogNewEventListIds);
    }
    private List<int> _updateLogNewEventListIds = new List<int>();
    #endregion

    /// <summary>
    /// 发起战斗
    /// </summary>
    public void BattleBeginEvent(int enemyId)
    {
        // Shares the BattleBegin bit with RevengEvent, so a pending normal battle blocks a revenge
        // battle and the other way round.
        if (checkWebStatus(CupRankWebStatus.BattleBegin)) return;
        addWebStatus(CupRankWebStatus.BattleBegin);
        WebBattleBegin(enemyId);
    }

    /// <summary>
    /// 报仇
    /// </summary>
    public void RevengEvent(int logId, int enemyId)
    {
        if (checkWebStatus(CupRankWebStatus.BattleBegin)) return;
        addWebStatus(CupRankWebStatus.BattleBegin);
        WebRevenge(logId, enemyId);
    }

    #region 获取战报

    /// <summary>
    /// notError removes the error popup and the activity indicator for this request.
    /// </summary>
    public void GetDefenseLogsEvent(bool notError = false)
    {
        if (checkWebStatus(CupRankWebStatus.GetDefenseLogs)) return;
        addWebStatus(CupRankWebStatus.GetDefenseLogs);
        webGetDefenseLogList(notError);
    }

    #endregion

    #region 获取匹配对手列表

    public void GetMatchListEvent(bool notError = false)
    {
        if (checkWebStatus(CupRankWebStatus.GetMatchList)) return;
        addWebStatus(CupRankWebStatus.GetMatchList);
        webGetMatchList(notError);
    }

    #endregion

    #region 获取排行榜列表

    /// <summary>
    /// Goes to the server only when the cache has expired. For example, a success at time 1000 sets
    /// the cache to 1300, so a call at 1200 gets the cached list. In the cached case the bit is
    /// cleared at once and the same notification is posted with a null request and response, so
    /// listeners must handle nulls.
    /// </summary>
    public void GetRankListEvent(bool notError = false)
    {
        if (checkWebStatus(CupRankWebStatus.GetRankList)) return;
        addWebStatus(CupRankWebStatus.GetRankList);
        if (_cacheRankTime <= NTPManger.Instance.time)
        {
            webGetCupRankList(notError);
        }
        else
        {
            removeWebStatus(CupRankWebStatus.GetRankList);
            NotificationCenter.Default.Post("GetCupRankListNotification", null, null, false);
        }
    }

    #endregion

    #region 获取上场战斗信息

    public void GetEnemyLastBattleInfo(int enemyId, int logId)
    {
        if (checkWebStatus(CupRankWebStatus.GetEnemyLastBattleInfo)) return;
        addWebStatus(CupRankWebStatus.GetEnemyLastBattleInfo);
        // A logId of 0 means the opponent comes from the match list or the friend entry; any other
        // value means it comes from the defense logs. The logId itself is not sent in either
        // request.
        if (logId == 0)
        {
            WebEnemyLastBattleInfo(enemyId);
        }
        else
        {
            WebEnemyLastBattleInfoLog(enemyId);
        }
    }

    #endregion

    #region 操作缓存杯赛排行榜信息的时间

    /// <summary>
    /// Setting the expiry to now makes the check _cacheRankTime &lt;= now pass, so the next
    /// GetRankListEvent fetches.
    /// </summary>
    public void UpdateReloadCacheTime()
    {
        _cacheRankTime = NTPManger.Instance.time;
    }

    #endregion

    #region 获取当前排行榜

    public CupRankRewardConfig[] getCupRankRewardDatas()
    {
        return _rankConfigDatas.ToArray;
    }

    #endregion

    #region 获取排行榜列表

    public CupRankUserData[] getCupRankUserDatas()
    {
        return _rankUserDatas.ToArray;
    }


    #endregion
    
    #region 获取排行榜指定玩家数据

    public CupRankUserData getCupRankUserData(int userId)
    {
        // Returns the first row whose PlayerData matches userId and skips rows without PlayerData;
        // callers such as WebBattleBegin treat a null result as not found.
        return _rankUserDatas.Find(obj => obj.PlayerData != null && obj.PlayerData.userId == userId);
    }

    #endregion
    
    #region 获取新的进攻记录

    /// <summary>
    /// Returns the first new log, in newest-first order, whose attacker is not the current user, or
    /// null if there is none.
    /// </summary>
    public CupRankDefenseData getNewDefensePlayer()
    {
        if(_defenseDatas == null) return null;
        foreach (var defenseData in _defenseDatas.ToArray)
        {
            if (defenseData.IsNew && defenseData.PlayerData.userId != DataHandler<UserDataHandler>.Instance.GameUserData.userId)
            {
                return defenseData;
            }
        }
        return null;
    }
    
    #endregion
    
    #region 获取防守玩家数据列表

    public CupRankDefenseData[] getCupRankDefenseDatas()
    {
        return _defenseDatas.ToArray;
    }

    #endregion

    #region 获取防守玩家数据

    public CupRankDefenseData getCupRankDefenseData(int userId)
    {
        return _defenseDatas.Find(obj => obj.PlayerData != null && obj.PlayerData.userId == userId);
    }
    #endregion

    #region 获取匹配玩家数据列表

    public CupRankMatchData[] getCupRankMatchDatas()
    {
        return _matchDatas.ToArray;
    }

    #endregion

    #region 获取匹配玩家数据

    public CupRankMatchData getCupRankMatchData(int userId)
    {
        return _matchDatas.Find(obj => obj.PlayerData != null && obj.PlayerData.userId == userId);
    }

    #endregion

    #region 处理排行榜列表

    /// <summary>
    /// The old rows are dropped before the new ones are added, and the server's order is kept
    /// unsorted.
    /// </summary>
    private void HandlerRankList(List<object> rankInfo)
    {
        _rankUserDatas.Clear();
        foreach (var rankObject in rankInfo)
        {
            CupRankUserData rankUserData = new CupRankUserData();
            _rankUserDatas.Add(rankUserData);
            rankUserData.ReloadData(ObjectConvert.toDictionary(rankObject));
        }
    }

    #endregion

    #region 处理匹配玩家数据列表

    private void HandlerMatchDatas(List<object> list)
    {
        _matchDatas.Clear();
        foreach (var matchObject in list)
        {
            CupRankMatchData matchData = new CupRankMatchData();
            _matchDatas.Add(matchData);
            matchData.ReloadData(ObjectConvert.toDictionary(matchObject));
        }
        // The comparison is negated to sort from most to fewest cups, so cups 5, 12 and 8 become
        // 12, 8, 5. Every entry must have PlayerData after ReloadData.
        _matchDatas.Sort((x, y) => -x.PlayerData.cup.CompareTo(y.PlayerData.cup));
    }

    #endregion

    #region 处理上局记录玩家信息

    private void HandlerFriendMatchData(Dictionary<string, object> friendData)
    {
        // An empty dictionary only sets IsEmpty; the fields from the last load are left on the
        // object.
        if (DictionaryConvert.isEmpty(friendData))
        {
            _friendMatchData.IsEmpty = true;
        }
        else
        {
            _friendMatchData.ReloadData(friendData);
        }
    }

    #endregion

    #region 上局记录玩家重置时间

    /// <summary>
    /// Used when there is no friend opponent, so only the time is stored on the empty entry.
    /// </summary>
    private void HandlerFriendMatchDataTime(int time)
    {
        _friendMatchData.ReloadTime = time;
    }

    #endregion

    #region 处理被打信息

    /// <summary>
    /// Handles a single pushed defense log: it updates the cached log with the same id or appends a
    /// new one. It then sorts again by RecordTime, newest first, and posts its own notification so
    /// listeners can refresh without fetching the list again.
    /// </summary>
    public void beatenMessage(Dictionary<string, object> data)
    {
        if (data == null) return;
        var id = DictionaryConvert.intValue(data, "id", 0);
        var cupRankDefenseData = _defenseDatas.Find(x => x.Id == id);
        if (cupRankDefenseData == null)
        {
            var defenseData = new CupRankDefenseData();
            defenseData.ReloadData(ObjectConvert.toDictionary(data));
            _defenseDatas.Add(defenseData);
        }
        else
        {
            cupRankDefenseData.ReloadData(data);
        }
        _defenseDatas.Sort((x, y) => -x.RecordTime.CompareTo(y.RecordTime));
        NotificationCenter.Default.Post("GetDefenseLogListByMessageNotification", null, null, false);
    }

    #endregion

    #region 处理防守记录列表

    private void HandlerDefenseDatas(List<object> list)
    {
        // Clears before the null check, so a null list leaves the cache empty rather than stale;
        // entries flagged IsDelete are left out.
        _defenseDatas.Clear();
        if (ObjectConvert.isNull(list)) return;

        foreach (var defenseObject in list)
        {
            CupRankDefenseData defenseData = new CupRankDefenseData();
            defenseData.ReloadData(ObjectConvert.toDictionary(defenseObject));
            if (!defenseData.IsDelete)
                _defenseDatas.Add(defenseData);
        }
        _defenseDatas.Sort((x, y) => -x.RecordTime.CompareTo(y.RecordTime));
    }

    /// <summary>
    /// Marks each listed id as read. Each id arrives as a deserialized object, so it is converted
    /// with ObjectConvert.toInt before comparing, and ids with no cached log are skipped.
    /// </summary>
    private void HandlerDefenseDataNewStatus(List<object> logIdList)
    {
        if (logIdList == null || logIdList.Count == 0) return;
        
        foreach (var id in logIdList)
        {
            var cupRankDefenseData = _defenseDatas.Find(x => x.Id == ObjectConvert.toInt(id));
            if (cupRankDefenseData != null)
            {
                cupRankDefenseData.IsNew = false;
            }
        }
    }

    #endregion
    #region 用户加载杯赛升级活动 比赛结算
    /// <summary>
    /// Reads the cupRank block from the login data, if present. The reward popup is queued only
    /// when status is true and the current rank differs from the last cycle's rank; for example,
    /// status true with currentRank 0 and lastCycleRank 3 queues it.
    /// </summary>
    public void HandlerLoginCupRank(Dictionary<string, object> userData)
    {
        if (userData.ContainsKey("cupRank"))
        {
            var cupRankData = DictionaryConvert.dictionaryValue(userData, "cupRank", null);
            finalTime = DictionaryConvert.intValue(cupRankData, "endTime");
            int currentRank=DictionaryConvert.intValue(cupRankData, "currentRank");
            finalRank = DictionaryConvert.intValue(cupRankData, "lastCycleRank");
            finalStatus = DictionaryConvert.boolValue(cupRankData, "status");
            if (finalStatus && currentRank!=finalRank)
            {
                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.CupRewardNode);
            }
        }
    }
    #endregion

    #region HTTP-GetCupRankList

    public const string WebSocketModuleCupRank = "CupRank";
    public const string WebSocketActionGetRankInfo = "getRankInfo";

    private void webGetCupRankList(bool notError = false)
    {
        // GetCupRankListHandler runs when the reply arrives; nothing in this method sets or clears
        // the GetRankList bit.
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionGetRankInfo, GetCupRankListHandler);
        if (notError)
        {
            webRequest.PopupType = ErrorPopupType.None;
            webRequest.IndicatorType = ActivityIndicatorType.None;
        }
        webRequest.RequestStart();
    }

    private void GetCupRankListHandler(HTTPRequest request, HTTPMessage response)
    {
        // The bit is cleared before the notification goes out, so a listener can request again at
        // once.
        removeWebStatus(CupRankWebStatus.GetRankList);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseData = ObjectConvert.toDictionary(response.Data);
            finalTime = DictionaryConvert.intValue(responseData, "endTime", 0);
            var rankInfo = DictionaryConvert.listValue(responseData, "rankInfo", null);
            var userInfo = DictionaryConvert.dictionaryValue(responseData, "userInfo", null);
            rank = DictionaryConvert.intValue(userInfo, "rank", 0);
            cup = DictionaryConvert.intValue(userInfo, "cup", 0);
            HandlerRankList(rankInfo);
            // The cache lasts _cacheTime from the reply, so a reply at 1000 serves cached data
            // until 1300.
            _cacheRankTime = NTPManger.Instance.time + _cacheTime;
        }
        else
        {
            // When the cycle end has already passed, it is pushed 300 ahead. With time 2000 and
            // finalTime 1990 it becomes 2300, so UpdateFinalTime retries after that rather than on
            // every call.
            if (finalTime < NTPManger.Instance.time)
            {
                finalTime = NTPManger.Instance.time + 300;
            }
        }

        NotificationCenter.Default.Post("GetCupRankListNotification", request, response, false);
    }

    #endregion


    #region HTTP-GetCupRankDefenseLogList

    public const string WebSocketActionGetDefenseLog = "getDefenseLog";

    private void webGetDefenseLogList(bool notError = false)
    {
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionGetDefenseLog, GetDefenseLogListHandler);
        if (notError)
        {
            webRequest.PopupType = ErrorPopupType.None;
            webRequest.IndicatorType = ActivityIndicatorType.None;
        }
        webRequest.RequestStart();
    }

    private void GetDefenseLogListHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(CupRankWebStatus.GetDefenseLogs);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseData = ObjectConvert.toList(response.Data);
            // The reply data is a bare list of logs, not a dictionary.
            HandlerDefenseDatas(responseData);
        }

        NotificationCenter.Default.Post("GetCupRankDefenseLogListNotification", request, response, false);
    }

    #endregion

    #region HTTP-CupRankUpdateDefenseLogStatus

    public const string WebSocketActionUpdateDefenseLogStatus = "updateDefenseLogStatus";

    private void webUpdateNewStatus(List<int> logIdList)
    {
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionUpdateDefenseLogStatus, UpdateNewStatusHandler);
        // The ids travel as one JSON string under "logIdList"; this request always runs with no
        // error popup and no activity indicator.
        webRequest.SetParams("logIdList", JsonParse.SerializeObject(logIdList));
        webRequest.PopupType = ErrorPopupType.None;
        webRequest.IndicatorType = ActivityIndicatorType.None;
        webRequest.RequestStart();
    }

    private void UpdateNewStatusHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(CupRankWebStatus.UpdateLogNew);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseData = ObjectConvert.toDictionary(response.Data);
            var responseChangeObject = DictionaryConvert.dictionaryValue(responseData, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(responseChangeObject);
            // The ids are read back from the request's own params, so only the logs that were sent
            // are marked read.
            var logIdsStr = DictionaryConvert.stringValue(request.Params, "logIdList", null);
            var logIdList = JsonParse.DeserializeObject<List<object>>(logIdsStr);
            HandlerDefenseDataNewStatus(logIdList);
        }

        NotificationCenter.Default.Post("GetCupRankDefenseLogListNotification", request, response, false);
    }

    #endregion

    #region HTTP-GetRankMatchList

    public const string WebSocketActionMatchEnemy = "matchEnemy";
    public const string WebSocketActionBattleBegin = "battleBegin";
    public const string WebSocketActionBattleEnd = "battleEnd";
    public const string WebSocketActionRevenge = "revenge";
    public const string WebGetEnemyLastBattleInfo = "getEnemyLastBattleInfo";
    public const string WebSocketActionRefreshMatch = "refreshMatch";

    /// <summary>
    /// Reusable buffers for building the match list and the friend entry's data on each response.
    /// </summary>
    private List<object> _matchListHandlerList = new List<object>();
    private Dictionary<string, object> _matchListHandlerDic = new Dictionary<string, object>();

    private void webGetMatchList(bool notError = false)
    {
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionMatchEnemy, GetMatchListHandler);
        if (notError)
        {
            webRequest.PopupType = ErrorPopupType.None;
            webRequest.IndicatorType = ActivityIndicatorType.None;
        }
        webRequest.RequestStart();
    }
    
    /// <summary>
    /// Serves both matchEnemy and refreshMatch, and the two are told apart by request.action.
    /// </summary>
    private void GetMatchListHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(CupRankWebStatus.GetMatchList);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseData = ObjectConvert.toDictionary(response.Data);
            var responseChangeObject = DictionaryConvert.dictionaryValue(responseData, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(responseChangeObject);
            var reloadTime = DictionaryConvert.intValue(responseData, "reloadTime", 0);
            var matchUserInfo = DictionaryConvert.listValue(responseData, "matchUserInfo", null);
            var higherFriendInfo = DictionaryConvert.listValue(responseData, "higherFriendInfo", null);
            var lowerFriendInfo = DictionaryConvert.listValue(responseData, "lowerFriendInfo", null);
            _matchListHandlerList.Clear();
            if (matchUserInfo != null)
            {
                _matchListHandlerList.AddRange(matchUserInfo);
            }

            if (higherFriendInfo != null)
            {
                _matchListHandlerList.AddRange(higherFriendInfo);
            }
            // matchUserInfo and higherFriendInfo are merged into one list; lowerFriendInfo is kept
            // apart as the friend opponent.
            HandlerMatchDatas(_matchListHandlerList);
            _matchListHandlerDic.Clear();
            if (!ListConvert.isEmpty(lowerFriendInfo))
            {
                // Only the first lowerFriendInfo entry is used, copied into the reused dictionary
                // together with the response's reloadTime.
                DictionaryConvert.addEntriesFromDictionary(_matchListHandlerDic, ListConvert.dictionaryValue<object>(lowerFriendInfo, 0));
                _matchListHandlerDic["reloadTime"] = reloadTime;
                HandlerFriendMatchData(_matchListHandlerDic);
            }
            else
            {
                _friendMatchData.IsEmpty = true;
                HandlerFriendMatchDataTime(reloadTime);
            }

            if (request.action == WebSocketActionRefreshMatch)
            {
                // Spend analytics are logged only for a refresh, using the first configured cost
                // entry rather than anything in the reply.
                var repeatedField =ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(_reloadMatchCostId);
                if (repeatedField.Count>0)
                {
                    var first = repeatedField[0];
                    DataHandler<StatisticDataHandler>.Instance.LogSpendVirtualCurrencyEvent("refresh_cup_rank_enemy", first.Key, first.Count);
                }
            }
            
        }

        NotificationCenter.Default.Post("GetCupRankMatchListNotification", request, response, false);
    }

    public ServerErrorCode WebReloadMatchDatas()
    {
        // Checks locally that the player can pay the cost, so an unaffordable refresh returns that
        // error without a request; this request keeps the default error popup and activity
        // indicator.
        var errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_reloadMatchCostId);
        if (errorCode != ServerErrorCode.NO_ERROR)
        {
            return errorCode;
        }

        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionRefreshMatch, GetMatchListHandler);
        webRequest.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    #endregion




    #region HTTP-CupRankBattleBegin

    private void WebBattleBegin(int enemyId)
    {
        // Looks for the opponent in the match list first, then in the friend entry.
        CupRankMatchData cupRankMatchData = getCupRankMatchData(enemyId);
        if (cupRankMatchData == null && _friendMatchData.PlayerData.userId == enemyId)
        {
            cupRankMatchData = _friendMatchData;
        }

        // With no known opponent the bit is cleared and no CupRankBattleBeginResult is posted, so
        // a caller waiting for it gets nothing.
        if (cupRankMatchData == null)
        {
            removeWebStatus(CupRankWebStatus.BattleBegin);
            return;
        }
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionBattleBegin,  BattleBeginHandler);
        webRequest.SetParams("enemyId", enemyId);
        // The opponent's Data rides along as userData; the BattleBeginHandler shown here does not
        // read it.
        webRequest.userData = cupRankMatchData.Data;
        webRequest.RequestStart();
    }

    /// <summary>
    /// 报仇
    /// </summary>
    private void WebRevenge(int logId, int enemyId)
    {
        // A revenge target must be in the cached defense logs; the logId is sent so
        // BattleBeginHandler can read it back from the params.
        CupRankDefenseData cupRankDefenseData = getCupRankDefenseData(enemyId);
        if (cupRankDefenseData == null)
        {
            removeWebStatus(CupRankWebStatus.BattleBegin);
            return;
        }
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionRevenge, BattleBeginHandler);
        webRequest.SetParams("enemyId", enemyId);
        webRequest.SetParams("logId", logId);
        webRequest.userData = cupRankDefenseData.Data;
        webRequest.RequestStart();
    }

    private void BattleBeginHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(CupRankWebStatus.BattleBegin);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseData = ObjectConvert.toDictionary(response.Data);
            var responseChangeObject = DictionaryConvert.dictionaryValue(responseData, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(responseChangeObject);

            // logId is read from the request params, which only the revenge path fills, and is
            // copied into BattleDataHandler's battle input.
            var logId = DictionaryConvert.intValue(request.Params, "logId");
            DataHandler<BattleDataHandler>.Instance.battleInput.logId = logId;
        }
        NotificationCenter.Default.Post("CupRankBattleBeginResult", null, response, false);
    }

    #endregion

    #region HTTP-GetLastBattleInfo

    public void WebEnemyLastBattleInfo(int enemyId)
    {
        // Uses the same opponent lookup as WebBattleBegin. The opponent's Data later becomes the
        // "user" entry of the replay.
        CupRankMatchData cupRankMatchData = getCupRankMatchData(enemyId);
        if (cupRankMatchData == null && _friendMatchData.PlayerData.userId == enemyId)
        {
            cupRankMatchData = _friendMatchData;
        }

        if (cupRankMatchData == null)
        {
            removeWebStatus(CupRankWebStatus.GetEnemyLastBattleInfo);
            return;
        }

        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebGetEnemyLastBattleInfo, WebGetEnemyLastBattleInfoHandler);
        webRequest.SetParams("enemyId", enemyId);
        webRequest.userData = cupRankMatchData.Data;
        webRequest.RequestStart();
    }

    public void WebEnemyLastBattleInfoLog(int enemyId)
    {
        // The opponent comes from the defense logs, for the case where GetEnemyLastBattleInfo got
        // a logId other than 0.
        CupRankDefenseData cupRankDefenseData = getCupRankDefenseData(enemyId);
        if (cupRankDefenseData == null)
        {
            removeWebStatus(CupRankWebStatus.GetEnemyLastBattleInfo);
            return;
        }

        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebGetEnemyLastBattleInfo, WebGetEnemyLastBattleInfoHandler);
        webRequest.SetParams("enemyId", enemyId);
        webRequest.userData = cupRankDefenseData.Data;
        webRequest.RequestStart();
    }
    
    private void WebGetEnemyLastBattleInfoHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(CupRankWebStatus.GetEnemyLastBattleInfo);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            
            var responseData = ObjectConvert.toDictionary(response.Data);
            var responseChangeObject = DictionaryConvert.dictionaryValue(responseData, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(responseChangeObject);

            var replayData = DictionaryConvert.dictionaryValue(responseData, "replayData", null);
            Dictionary<string, object> battleTeam = null;
            if (!DictionaryConvert.isEmpty(replayData))
            {
                battleTeam = DictionaryConvert.dictionaryValue(replayData, "battleTeam", null);
            }

            var userData = ObjectConvert.toDictionary(request.userData);
            // While in the guide, or when the server sent no replay or no battleTeam, a deep copy
            // of the local enemy data is used instead. The copy keeps the local template unchanged
            // when "user" is written into it.
            if (IsGuide || DictionaryConvert.isEmpty(replayData) || DictionaryConvert.isEmpty(battleTeam))
            {
                var battleEnemyData = ConfigHandler<CupRankMatchEnemyDataHandler>.Instance.GetLocalBattleEnemyData(BattleModeType.CupRank);
                replayData = DictionaryConvert.deepCopy(battleEnemyData);
                replayData["user"] = userData;
            }
            else 
            {
                replayData["user"] = userData;

            }
            // The mode must be set before UpdateBattleBeginHandler receives the replay.
            DataHandler<BattleDataHandler>.Instance.battleModeType = BattleModeType.CupRank;

            DataHandler<BattleDataHandler>.Instance.UpdateBattleBeginHandler(replayData, 0);
        }

        NotificationCenter.Default.Post("CupRankGetEnemyLastBattleInfo", null, response, false);
    }

    #endregion

    #region HTTP-CupRankBattleEnd

    /// <summary>
    /// Sets no _webStatus bit; the result list and both battle dictionaries are sent as JSON
    /// strings.
    /// </summary>
    public void WebBattleEnd(int enemyId, int logId, List<int> fightResult, Dictionary<string, object> userBattle, Dictionary<string, object> enemyBattle)
    {
        WebSocketRequest webRequest = WebSocketRequest.CreateRequest(WebSocketModuleCupRank, WebSocketActionBattleEnd, WebBattleEndHandler);
        webRequest.SetParams("enemyId", enemyId);
        webRequest.SetParams("logId", logId);
        webRequest.SetParams("fightResult", JsonParse.SerializeObject(fightResult));
        webRequest.SetParams("userBattle", JsonParse.SerializeObject(userBattle));
        webRequest.SetParams("enemyBattle", JsonParse.SerializeObject(enemyBattle));
        webRequest.RequestStart();
    }

    private void WebBattleEndHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseData = ObjectConvert.toDictionary(response.Data);

            var responseChangeObject = DictionaryConvert.dictionaryValue(responseData, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(responseChangeObject);

            // On success it reloads the battle count and expires the rank cache, so the next
            // GetRankListEvent fetches the new standings.
            DataHandler<BattleDataHandler>.Instance.ReloadBattleCount();
            UpdateReloadCacheTime();
        }

        NotificationCenter.Default.Post("CupRankBattleEndResult", request, response, false);
    }

    #endregion
}
