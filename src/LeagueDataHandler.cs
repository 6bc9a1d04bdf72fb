/*
 * Keeps the client-side league state: the league table loaded from config, the current standings,
 * the defense log and the league and settlement deadlines. Config is parsed in OnLoadConfig, login
 * data seeds the deadlines and league id, and the public *Event methods send WebSocket requests
 * whose handlers refill the lists and post a notification. Each request kind has a bit in the
 * shared _webStatus mask, so a second request of that kind is dropped until its handler clears the
 * bit. The countdown checks re-request the standings once a deadline has passed by three seconds,
 * and battle replies pass enemy and plunder data on to the battle handler.
 */
using GameHTTP;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 聯赛
/// </summary>
internal sealed class LeagueDataHandler : ConfigHandler<LeagueDataHandler>
{
    /// <summary>
    /// Module name sent with every WebSocket request this class builds; the action constants below
    /// pick the operation within it.
    /// </summary>
    public const string WebSocketModuleLeague = "League";

    /// <summary>
    /// WS:取得個人配置信息
    /// </summary>
    public const string WebSocketActionGetRankInfo = "getLeagueInfo";

    /// <summary>
    /// WS:聯賽對戰-開始
    /// <para>params-enemyId:敵方ID</para>
    /// </summary>
    public const string WebSocketActionBattleBegin = "battleBegin";

    /// <summary>
    /// WS:聯賽對戰-結束
    /// </summary>
    public const string WebSocketActionBattleEnd = "battleEnd";

    /// <summary>
    /// WS:聯賽對戰-復仇
    /// <para>params-enemyId:敵方ID</para>
    /// <para>params-logId:复仇日誌ID</para>
    /// </summary>
    public const string WebSocketActionRevenge = "revenge";

    /// <summary>
    /// WS:聯賽防禦日誌
    /// </summary>
    public const string WebSocketActionGetDefenseLog = "getDefenseLog";

    /// <summary>
    /// WS:聯赛防守日志状态更新
    /// </summary>
    public const string WebSocketActionUpdateDefenseLogStatus = "updateDefenseLogStatus";

	/// <summary>
	/// Action name for fetching an opponent's last battle; it is sent under the same League module
	/// by both enemy-info request methods.
	/// </summary>
	public const string WebGetEnemyLastBattleInfo = "getEnemyLastBattleInfo";

    /// <summary>
    /// 新手聯賽ID
    /// </summary>
    public static int NoviceLeagueId = 1;

    /// <summary>
    /// Fallback league id, used when login reports league 0 or when the local player is missing
    /// from fresh standings.
    /// </summary>
    public static int InitLeagueId = 1;

    /// <summary>
    /// 聯賽配置
    /// </summary>
    private List<LeagueConfig> _rankConfigDatas;

    /// <summary>
    /// 聯賽個人
    /// </summary>
    private List<LeagueUserData> _rankUserDatas;

    /// <summary>
    /// 聯賽防禦日誌
    /// </summary>
    private List<LeagueDefenseData> _defenseDatas;

    /// <summary>
    /// 聯賽伺服器狀態標記
    /// </summary>
    private LeagueWebStatus _webStatus;

    /// <summary>
    /// 第一個聯賽ID
    /// </summary>
    public int FirstLeagueId;
    /// <summary>
    /// 最後一個聯賽ID
    /// </summary>
    public int LastLeagueId;

    /// <summary>
    /// 最終時間(聯賽結束時間)
    /// </summary>
    public int FinalTime;

    /// <summary>
    /// 结算时间，大于这个时间后获取最新排行榜
    /// </summary>
    public int SettleTime;

    /// <summary>
    /// 最終聯賽ID
    /// </summary>
    public int LeagueId;

    /// <summary>
    /// 最終聯賽ID(獎勵發放用的聯賽ID)
    /// </summary>
    public int FinalLeagueId;

    /// <summary>
    /// 最終狀態
    /// <para>True:發聯賽獎勵中</para>
    /// </summary>
    public bool FinalStatus;
    /// <summary>
    /// Raw settlement flag as last assigned; the IsSetting getter filters it for novice leagues.
    /// </summary>
    bool _isSetting;
    public bool IsSetting
    {
        get
        {
            // A novice league never reports settlement, so battles there are not blocked by the
            // settling check in BattleBeginEvent and RevengEvent.
            if (IsNovice)
            {
                return false;
            }
            return _isSetting;
        }
        set
        {
            _isSetting = value;
        }
    } 

    /// <summary>
    /// 教學開打次數(0代表不需要)
    /// </summary>
    public int TutorialNum;

    /// <summary>
    /// 是否為晉升
    /// </summary>
    public bool IsPromotion;

    /// <summary>
    /// 晉升聯盟ID
    /// </summary>
    public int PromoteLeagueId;

    /// <summary>
    /// 聯賽時間倒數計時的開啟狀態
    /// </summary>
    private bool _startUpDataTimeStatus;

    /// <summary>
    /// 是否為新手聯賽
    /// </summary>
    public bool IsNovice
    {
        get
        {
            // Any id at or below the novice id counts, so a league id of 0 also reads as novice
            // until it is replaced by InitLeagueId.
            return LeagueId <= NoviceLeagueId;
        }
    }

    /// <summary>
    /// 聯賽時間倒數計時的開啟狀態
    /// </summary>
    public bool StartUpDataTimeStatus
    {
        get
        {
            return _startUpDataTimeStatus;
        }
        set
        {
            _startUpDataTimeStatus = value;
        }
    }

    /// <summary>
    /// 結束剩餘秒數 秒
    /// </summary>
    public int RemainingTime
    {
        get
        {
            // Clamped at zero, so a deadline already passed reads as 0 rather than a negative
            // count; BattleBeginEvent treats 0 as the league being over.
            return Mathf.Max(0,FinalTime-NTPManger.Instance.time);
        }
    }

    /// <summary>
    /// 结算剩余秒数，不小于0
    /// </summary>
    public int SettleRemainingTime
    {
        get
        {
            return Mathf.Max(0, SettleTime - NTPManger.Instance.time);
        }
    }

    /// <summary>
    /// 是否获取过胜利的奖励
    /// </summary>
    public bool HadFirstWinEnemyReward;  

    #region override

    protected override void OnInit()
    {
        // Relative path of the config asset that the base loader reads before OnLoadConfig runs.
        _configRelativeURL = "league.json";

        _rankConfigDatas = new List<LeagueConfig>();
        _rankUserDatas = new List<LeagueUserData>();
        _defenseDatas = new List<LeagueDefenseData>();
        // No request bits set; every web status flag starts cleared.
        _webStatus = LeagueWebStatus.None;

        IsPromotion = false;
        HadFirstWinEnemyReward = false;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        // The base load must run first because getRankRewardConfig and the tutorialNum lookup both
        // read _config.
        base.OnLoadConfig(textAsset);
        // Clears standings, defense logs and countdown state too, so a config reload starts from
        // empty data.
        CleanCacheData();
        List<Dictionary<string, object>> list = getRankRewardConfig();
        foreach (Dictionary<string, object> data in list)
        {
            LeagueConfig rank = new LeagueConfig();
            rank.ReloadData(data);
            _rankConfigDatas.Add(rank);
        }
        // Sorted by ascending LeagueId so the first and last entries give the lowest and highest
        // ids; the dictionary order of the config does not matter.
        _rankConfigDatas.Sort((LeagueConfig x, LeagueConfig y) => 
        {
            return x.LeagueId.CompareTo(y.LeagueId);
        });
        FirstLeagueId = _rankConfigDatas.objectValue(0).LeagueId;
        LastLeagueId = _rankConfigDatas.objectValue(_rankConfigDatas.Count - 1).LeagueId;
        // Number of league battles that still count as tutorial fights; the enemy-info handler
        // compares the battle count against it.
        TutorialNum = _config.dictionaryValue("config").intValue("tutorialNum");
    }

    public List<LeagueConfig> getFullView()
    {
        // Keeps only configs whose Level is 3 and orders them by descending LeagueId, so the
        // highest league comes first.
        List<LeagueConfig> items = _rankConfigDatas.FindAll((LeagueConfig x) => 
        {
            return x.Level == 3;
        });
        items.Sort((LeagueConfig x, LeagueConfig y) => 
        {
            return -x.LeagueId.CompareTo(y.LeagueId);
        });
        return items;
    }

    public LeagueConfig getNextLeagueData(int leagueId)
    {
        // Falls back to the given league when the next id has no config. For example, if the last
        // league is 10, getNextLeagueData(10) finds no 11 and returns league 10 itself.
        int nextLeagueId = leagueId + 1;
        LeagueConfig leagueData = getLeagueData(nextLeagueId);
        if (leagueData == null)
        {
            leagueData = getLeagueData(leagueId);
        }
        return leagueData;
    }

    public LeagueConfig getPreviousLeagueData(int leagueId)
    {
        // Mirror of getNextLeagueData: at the first league the lookup of id - 1 fails and the same
        // league is returned.
        int nextLeagueId = leagueId - 1;
        LeagueConfig leagueData = getLeagueData(nextLeagueId);
        if (leagueData == null)
        {
            leagueData = getLeagueData(leagueId);
        }
        return leagueData;
    }

    private void CleanCacheData()
    {
        _rankConfigDatas.Clear();
        _defenseDatas.Clear();
        _rankUserDatas.Clear();
        _startUpDataTimeStatus = false;

        IsPromotion = false;
        HadFirstWinEnemyReward = false;
    }

    public void addWebStatus(LeagueWebStatus webStatus)
    {
        // Bitwise OR adds the given flags while keeping any that are already set.
        _webStatus = _webStatus | webStatus;
    }

    public void removeWebStatus(LeagueWebStatus webStatus)
    {
        // Clears only the given bits; other pending request flags stay set.
        _webStatus &= ~webStatus;
    }

    public bool checkWebStatus(LeagueWebStatus webStatus)
    {
        // True if any of the given bits is set, so passing several flags asks whether any of those
        // requests is pending.
        return (_webStatus & webStatus) != 0;
    }

    public LeagueConfig getLeagueData(int leagueId)
    {
        // Linear search over the loaded configs; returns null for an id that is not in the config.
        return _rankConfigDatas.Find((LeagueConfig x) =>
        {
            return x.LeagueId == leagueId;
        });
    }

    public LeagueConfig getMyLeagueData()
    {
       return getLeagueData(LeagueId);
    }

    public bool getCanAttackStatus(int enemyId)
    {
        LeagueUserData playerData = getMyLeagueUserData();
        // Attacks are refused while the local player is missing from the loaded standings.
        if (playerData == null || playerData.PlayerData.userId == enemyId)
        {
            return false;
        }
        // The final decision is left to the player's own standing entry, which knows which enemy
        // ids it may attack.
        return playerData.canAttackEvent(enemyId);
    }

    public List<Dictionary<string, object>> getRankRewardConfig()
    {
        Dictionary<string, object> config = _config.dictionaryValue("config");
        Dictionary<string, object> leagues = config.dictionaryValue("leagues");
        List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();
        // Collects each value under config.leagues as a dictionary; the keys are ignored.
        foreach (KeyValuePair<string, object> item in leagues)
        {
            results.Add(item.Value.toDictionary());
        }
        return results;
    }

    public bool getDefenseLogsStatus()
    {
        // True as soon as one log entry is still marked new; an empty log returns false.
        foreach (LeagueDefenseData leagueDefenseData in _defenseDatas)
        {
            if (leagueDefenseData.IsNew)
            {
                return true;
            }
        }
        return false;
    }

    public void beatenMessage(Dictionary<string, object> data)
    {
        if (data == null)
        {
            return;
        }
        // Updates an existing log entry with the same id or appends a new one, so a repeated push
        // for one log does not duplicate it.
        int logId = data.intValue("id");
        LeagueDefenseData result = _defenseDatas.Find((LeagueDefenseData x) => 
        {
            return x.Id == logId;
        });
        if (result == null)
        {
            LeagueDefenseData defenseData = new LeagueDefenseData();
            defenseData.ReloadData(data.toDictionary());
            _defenseDatas.Add(defenseData);
        }
        else
        {
            result.ReloadData(data);
        }
        // Re-sorted by descending RecordTime so the newest log stays first, matching the order
        // HandlerDefenseDatas gives.
        _defenseDatas.Sort((LeagueDefenseData x, LeagueDefenseData y) => 
        {
            return -x.RecordTime.CompareTo(y.RecordTime);
        });
        GameLib.NotificationCenter.NotificationCenter.Default.Post("GetBeatenMessageDefenseLogListNotification");
    }

    public void UpdateFinalTime()
    {
        // Does nothing until the countdown is switched on through StartUpDataTimeStatus, and
        // nothing while settlement is in progress, because UpdateSettleTime covers that phase.
        if (!_startUpDataTimeStatus)
        {
            return;
        }
        //检查是否结算中了
        if (IsSetting)
        {
            return;
        }

        if (FinalTime == 0)
        {
            return;
        }
        // Waits until at least three seconds past the deadline before refreshing silently. For
        // example, FinalTime 1000 and server time 1003 give left = -3, which triggers
        // GetRankListEvent(true); the GetRankList flag keeps repeated calls from stacking
        // requests.
        var left = FinalTime - NTPManger.Instance.time;
        if (left <= -3) //大于3秒后再sever 后再更新
        {
            GetRankListEvent(true);
        }
    }

    public void UpdateSettleTime()
    {
        if (!_startUpDataTimeStatus)
        {
            return;
        }

        // Counterpart of UpdateFinalTime: it acts only while settling, with the same three-second
        // margin past SettleTime.
        if (!IsSetting)
        {
            return;
        }

        if (SettleTime == 0)
        {
            return;
        }
        var left = SettleTime - NTPManger.Instance.time;
        if (left <= -3) //大于3秒后再sever 后再更新
        {
            GetRankListEvent(true);
        }
    }

    /// <summary>
    /// 聯賽防禦日誌取得事件
    /// </summary>
    public void GetDefenseLogsEvent(bool notError = false)
    {
        // Skipped while a defense log request is pending; GetDefenseLogListHandler clears the flag
        // when the reply arrives.
        if (checkWebStatus(LeagueWebStatus.GetDefenseLogs))
        {
            return;
        }
        addWebStatus(LeagueWebStatus.GetDefenseLogs);
        webGetDefenseLogList(notError);
    }

    /// <summary>
    /// 聯盟排行榜取得事件
    /// </summary>
    public void GetRankListEvent(bool notError = false)
    {
        // Skipped while a standings request is pending; GetLeagueListHandler clears the flag
        // whether the reply succeeds or fails.
        if (checkWebStatus(LeagueWebStatus.GetRankList))
        {
            return;
        }
        addWebStatus(LeagueWebStatus.GetRankList);
        webGetLeagueList(notError);
    }

    /// <summary>
    /// 聯賽防禦日誌新狀態更新事件
    /// </summary>
    public void UpdateLogNewEvent()
    {
        if (checkWebStatus(LeagueWebStatus.UpdateLogNew))
        {
            return;
        }
        addWebStatus(LeagueWebStatus.UpdateLogNew);
        // Collects the ids of logs still marked new so the server can mark them seen in one
        // request.
        List<int> logIdList = new List<int>();
        foreach (LeagueDefenseData leagueDefenseData in _defenseDatas)
        {
            if (leagueDefenseData.IsNew)
            {
                logIdList.Add(leagueDefenseData.Id);
            }
        }
        if (logIdList.Count == 0)
        {
            // No request is sent when nothing is new, so the flag must be cleared here; no handler
            // would run to clear it.
            removeWebStatus(LeagueWebStatus.UpdateLogNew);
        }
        else
        {
            webUpdateNewStatus(logIdList);
        }
    }

	/// <summary>
	/// 取得对手最后一场的战斗信息
	/// </summary>
	public void GetEnemyLastBattleInfo(int enemyId, int logId)
	{
		if (checkWebStatus(LeagueWebStatus.GetEnemyLastBattleInfo))
		{
			return;
		}
		addWebStatus(LeagueWebStatus.GetEnemyLastBattleInfo);
		// A positive logId means the opponent is looked up in the defense log, where revenge
		// targets come from; otherwise it is looked up in the standings.
		if (logId > 0) {
			WebEnemyLastBattleInfoLog (enemyId);
		} else {
			WebEnemyLastBattleInfo (enemyId);
		}
	}

    /// <summary>
    /// 聯賽戰鬥 - 開始
    /// </summary>
    public ServerErrorCode BattleBeginEvent(int enemyId)
    {
        // Blocked while settling or once RemainingTime reaches 0, returning LEAGUE_IS_SETTLEMENT
        // to the caller.
        if (IsSetting || RemainingTime <= 0)
        {
            return ServerErrorCode.LEAGUE_IS_SETTLEMENT;
        }

        // A call made while a battle start is pending is dropped but still returns NO_ERROR.
        if (checkWebStatus(LeagueWebStatus.BattleBegin))
        {
            return ServerErrorCode.NO_ERROR;
        }
        addWebStatus(LeagueWebStatus.BattleBegin);
        WebBattleBegin(enemyId);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// 聯賽戰鬥 - 復仇
    /// </summary>
    public ServerErrorCode RevengEvent(int logId, int enemyId)
    {
        // Uses the same BattleBegin flag as BattleBeginEvent, so a normal battle start and a
        // revenge cannot be in flight together.
        if (IsSetting || RemainingTime <= 0)
        {
            return ServerErrorCode.LEAGUE_IS_SETTLEMENT;
        }
        if (checkWebStatus(LeagueWebStatus.BattleBegin))
        {
            return ServerErrorCode.NO_ERROR;
        }
        addWebStatus(LeagueWebStatus.BattleBegin);
        WebRevenge(logId, enemyId);
        return ServerErrorCode.NO_ERROR;
    }

    public LeagueUserData[] getLeagueUserDatas()
    {
        // Returns a new array in standings order; the entries are the same objects held in the
        // list.
        return _rankUserDatas.ToArray();
    }

    public LeagueUserData getMyLeagueUserData()
    {
        // Matches on the logged-in user's id from UserDataHandler; returns null when the player is
        // not in the loaded standings.
        int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        return _rankUserDatas.Find((LeagueUserData x) => 
        {
            return x.PlayerData.userId == userId;
        });
    }

    public LeagueUserData getLeagueUserData(int userId)
    {
        return _rankUserDatas.Find((LeagueUserData obj)=>
        {
            // Skips entries without PlayerData, so malformed rows do not match.
            return obj.PlayerData != null && obj.PlayerData.userId == userId;
        });
    }

    /// <summary>
    /// 聯賽晉升的玩家
    /// </summary>
    public LeagueUserData[] getPromoteLeagueUserDatas()
    {
        // Promotion zone is standings positions 1 to PromoteCount. For example, with PromoteCount
        // 3 it is positions 1 to 3.
        LeagueConfig leagueConfig = getLeagueData(LeagueId);
        int minCount = 0;
        int maxCount = leagueConfig.PromoteCount;
        return getZoneLeagueUserDatas(minCount, maxCount);
    }

    /// <summary>
    /// 聯賽升級狀態的玩家
    /// </summary>
    public LeagueUserData[] getRelegationLeagueUserDatas()
    {
        LeagueConfig leagueConfig = getLeagueData(LeagueId);
        // The zone right after promotion. With PromoteCount 3 and RelegationCount 4, it covers
        // positions 4 to 7.
        int minCount = leagueConfig.PromoteCount;
        int maxCount = leagueConfig.PromoteCount + leagueConfig.RelegationCount;
        return getZoneLeagueUserDatas(minCount, maxCount);
    }

    /// <summary>
    /// 聯賽降級狀態的玩家
    /// </summary>
    public LeagueUserData[] getDemotionLeagueUserDatas()
    {
        LeagueConfig leagueConfig = getLeagueData(LeagueId);
        // The zone after the first two. With counts 3, 4 and 2, it covers positions 8 to 9.
        int minCount = leagueConfig.PromoteCount + leagueConfig.RelegationCount;
        int maxCount = leagueConfig.PromoteCount + leagueConfig.RelegationCount + leagueConfig.DemotionCount;
        return getZoneLeagueUserDatas(minCount, maxCount);
    }

    /// <summary>
    /// 指定排名區域的排行榜玩家
    /// </summary>
    /// <param name="minCount">最小排名</param>
    /// <param name="maxCount">最大排名</param>
    public LeagueUserData[] getZoneLeagueUserDatas(int minCount, int maxCount)
    {
        List<LeagueUserData> results = new List<LeagueUserData>();
        LeagueUserData[] datas = getLeagueUserDatas();
        // rankIndex is the 1-based position in the standings, and only positions in (minCount,
        // maxCount] are kept. For example, minCount 3 and maxCount 5 keep positions 4 and 5 and
        // set their Rank to 4 and 5, because searchRank starts at 3.
        int rankIndex = 1;
        int searchRank = minCount;
        foreach (LeagueUserData playerData in datas)
        {
            if (rankIndex > minCount && rankIndex <= maxCount)
            {
                searchRank++;
                results.Add(playerData);
                // Writes Rank onto the stored standing entries themselves, so later readers of the
                // standings see the rank set here.
                playerData.Rank = searchRank;
            }
            rankIndex++;
        }
        return results.ToArray();
    }

    /// <summary>
    /// 聯賽防禦日誌資料
    /// </summary>
    public LeagueDefenseData[] getLeagueDefenseDatas()
    {
        return _defenseDatas.ToArray();
    }

    public LeagueDefenseData getLeagueDefenseData(int userId)
    {
        return _defenseDatas.Find((LeagueDefenseData obj) =>
        {
            return obj.PlayerData != null && obj.PlayerData.userId == userId;
        });
    }

    public LeagueDefenseData getNewDefensePlayer()
    {
        if (_defenseDatas == null)
        {
            return null;
        }

        var userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;

        // The log is kept newest first, so this returns the most recent unseen attack that was not
        // made by the local player, or null if there is none.
        foreach (var data in _defenseDatas)
        {
            if (data.IsNew && data.PlayerData.userId != userId)
            {
                return data;
            }
        }

        return null;
    }
    #endregion

    #region handler

    private void HandlerRankList(List<object> list)
    {
        // An empty or missing list leaves the previous standings in place instead of clearing
        // them.
        if (list == null || list.Count == 0)
        {
            return;
        }
        _rankUserDatas.Clear();
        foreach (object value in list)
        {
            LeagueUserData rankUserData = new LeagueUserData();
            // Rows are kept in the server's order, which the zone queries read as rank order.
            _rankUserDatas.Add(rankUserData);
            rankUserData.ReloadData(value.toDictionary());
        }
    }

    private void HandlerDefenseDatas(List<object> list)
    {
        // Cleared before the null check, so a missing list empties the log.
        _defenseDatas.Clear();
        if (list.isNull())
        {
            return;
        }
        foreach (object value in list)
        {
            LeagueDefenseData defenseData = new LeagueDefenseData();
            defenseData.ReloadData(value.toDictionary());
            // Entries flagged as deleted are dropped and never shown.
            if (!defenseData.IsDelete)
            {
                _defenseDatas.Add(defenseData);
            }
        }
        _defenseDatas.Sort((LeagueDefenseData x, LeagueDefenseData y) => 
        {
            return -x.RecordTime.CompareTo(y.RecordTime);
        });
    }

    private void HandlerDefenseDataNewStatus(List<object> logIdList)
    {
        if (logIdList == null || logIdList.Count == 0)
        {
            return;
        }
        foreach (object id in logIdList)
        {
            LeagueDefenseData leagueDefenseData = _defenseDatas.Find((LeagueDefenseData x) => 
            {
                // Ids come back as untyped JSON values, so each one is converted with toInt before
                // comparing with the int log id.
                return x.Id == id.toInt(); 
            });
            if (leagueDefenseData != null)
            {
                leagueDefenseData.IsNew = false;
            }
        }
    }

    public void HandlerLoginLeague(Dictionary<string, object> userData)
    {
        // Without a league section the login leaves every league field unchanged.
        if (userData.ContainsKey("league"))
        {
            Dictionary<string, object> leagueData = userData.dictionaryValue("league");
            FinalTime = leagueData.intValue("endTime");
            FinalLeagueId = leagueData.intValue("lastLeagueConfigId");
            LeagueId = leagueData.intValue("currentLeagueConfigId");
            FinalStatus = leagueData.boolValue("status");
            // The setter stores the server flag; for novice leagues it is forced false just below,
            // and the getter hides it as well.
            IsSetting = leagueData.boolValue("settling");
            SettleTime = leagueData.intValue("settleEndTime");
            // A zero league id from the server means no league yet, so the player starts in
            // InitLeagueId.
            if (LeagueId == 0)
            {
                LeagueId = InitLeagueId;
            }
            if (IsNovice)
            {
                IsSetting = false;
                // Novice deadlines are local: a deadline already passed is pushed forward by the
                // offset in config settleTime or finalTime, counted from the current server time.
                if (SettleTime < NTPManger.Instance.time)
                {
                    SettleTime = NTPManger.Instance.time + _config.dictionaryValue("config").
                        intValue("settleTime");
                }
                if (FinalTime < NTPManger.Instance.time)
                {
                    FinalTime = NTPManger.Instance.time + _config.dictionaryValue("config").
                        intValue("finalTime");
                }
            }
           
            // The server is handing out league rewards, so the reward popup is queued.
            if (FinalStatus)
            {
                //彈出窗 - 聯賽結束
                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.LeagueRewardNode);
            }
        }
    }

    #endregion

    #region webSocket

    public void webGetLeagueList(bool notError = false)
    {
        var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebSocketActionGetRankInfo, GetLeagueListHandler);
        // Silent mode, used by the timed refreshes, turns off both the error popup and the
        // activity indicator.
        if (notError)
        {
            req.PopupType = ErrorPopupType.None;
            req.IndicatorType = ActivityIndicatorType.None;
        }
        req.RequestStart();
    }

    private void GetLeagueListHandler(HTTPRequest request, HTTPMessage response)
    {
        // Cleared first so a new standings request can start even when this reply is an error.
        removeWebStatus(LeagueWebStatus.GetRankList);
        if ((int)response.ErrorCode == (int)ServerErrorCode.NO_ERROR)
        {
            var resCode = response.Data.toDictionary();
            var rankInfo = resCode.listValue("leagueInfo");
            HandlerRankList(rankInfo);
            var isSetting = resCode.boolValue("settling");
            // While settling, the stored league id is kept, because the standings may already
            // belong to the next round.
            if (!isSetting)
            {
                var playerdata = getMyLeagueUserData();
                if (playerdata == null)
                {
                    // A player missing from the standings drops back to InitLeagueId.
                    LeagueId = InitLeagueId;
                }
                else
                {
                    LeagueId = playerdata.LeagueId;
                }
            }
            // Novice leagues ignore the server deadlines and keep local ones, extended from config
            // when passed, the same way as in HandlerLoginLeague.
            if (IsNovice)
            {
                IsSetting = false;
                if (SettleTime < NTPManger.Instance.time)
                {
                    SettleTime = NTPManger.Instance.time + _config.dictionaryValue("config").
                        intValue("settleTime");
                }
                if (FinalTime < NTPManger.Instance.time)
                {
                    FinalTime = NTPManger.Instance.time + _config.dictionaryValue("config").
                        intValue("finalTime");
                }
            }
            else
            {
                FinalTime = resCode.intValue("endTime");
                IsSetting = isSetting;
                SettleTime = resCode.intValue("settleEndTime");
            }
        }
        else
        {
            // On failure any deadline already passed is moved 300 seconds ahead. For example, time
            // 5000 and FinalTime 4990 give FinalTime 5300, which stops UpdateFinalTime from
            // retrying every tick.
            if (SettleTime < NTPManger.Instance.time)
            {
                SettleTime = NTPManger.Instance.time + 300;
            }
            if (FinalTime < NTPManger.Instance.time)
            {
                FinalTime = NTPManger.Instance.time + 300;
            }
        }
		// Posted for success and failure alike, so listeners must check the response error code.
		GameLib.NotificationCenter.NotificationCenter.Default.Post("GetLeagueRankListNotification", request, response);
    }

    public void webGetDefenseLogList(bool notError = false)
    {
        var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebSocketActionGetDefenseLog, GetDefenseLogListHandler);
        if (notError)
        {
            req.PopupType = ErrorPopupType.None;
            req.IndicatorType = ActivityIndicatorType.None;
        }
        req.RequestStart();
    }

    private void GetDefenseLogListHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(LeagueWebStatus.GetDefenseLogs);
        if ((int)response.ErrorCode == (int)ServerErrorCode.NO_ERROR)
        {
            // The defense log reply is a bare list rather than a dictionary.
            var resCode = response.Data.toList();
            HandlerDefenseDatas(resCode);
        }
		GameLib.NotificationCenter.NotificationCenter.Default.Post("GetLeagueDefenseLogListNotification", request, response);
    }

    private void webUpdateNewStatus(List<int> logIdList)
    {
        var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebSocketActionUpdateDefenseLogStatus, UpdateNewStatusHandler);

        // The id list is sent as a JSON string; the handler reads it back from the request to know
        // which logs to clear.
        req.SetParams("logIdList", JsonParse.SerializeObject(logIdList));
        req.RequestStart();
    }

    private void UpdateNewStatusHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(LeagueWebStatus.UpdateLogNew);

        if ((int)response.ErrorCode == (int)ServerErrorCode.NO_ERROR)
        {
            var resCode = response.Data.toDictionary();
            var changeObject = resCode.dictionaryValue("changeObject");
            // Server-side changes in changeObject are applied through ModuleManager before the
            // local flags are updated.
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            string data = request.Params.stringValue("logIdList");
            // Only the ids sent with this request are marked seen, so logs that arrived after the
            // request was built stay new.
            var logIdList = JsonParse.DeserializeObject<List<object>>(data);
            HandlerDefenseDataNewStatus(logIdList);
        }
		GameLib.NotificationCenter.NotificationCenter.Default.Post("GetLeagueDefenseLogListNotification", request, response);
    }

    private void WebBattleBegin(int enemyId)
    {
        // The enemy must appear in the current standings; otherwise no request is sent and the
        // flag is cleared here, since no handler will run.
        LeagueUserData playerData = getLeagueUserData(enemyId);
        if (playerData == null)
        {
            removeWebStatus(LeagueWebStatus.BattleBegin);
            return;
        }
        var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebSocketActionBattleBegin, BattleBeginHandler);
        req.SetParams("enemyId", enemyId);
        // The opponent's raw standing data rides along with the request so the handler can read
        // plunderGold from it.
        req.userData = playerData.Data;
        req.RequestStart();
    }

    private void WebRevenge(int logId, int enemyId)
    {
        // Revenge targets are looked up in the defense log by the attacker's user id instead of in
        // the standings.
        LeagueDefenseData playerData = getLeagueDefenseData(enemyId);
        if (playerData == null)
        {
            removeWebStatus(LeagueWebStatus.BattleBegin);
            return;
        }
        // Shares BattleBeginHandler with normal battles; only revenge requests carry a logId
        // parameter.
        var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebSocketActionRevenge, BattleBeginHandler);
        req.SetParams("enemyId", enemyId);
        req.SetParams("logId", logId);
        req.userData = playerData.Data;
        req.RequestStart();
    }

    private void BattleBeginHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(LeagueWebStatus.BattleBegin);
        if ((int)response.ErrorCode == (int)ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> resCode = response.Data.toDictionary();

            var changeObject = resCode.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            //联赛的话，缓存logid以及对手的plunderGold
            int logId = request.Params.intValue("logId");
            DataHandler<BattleDataHandler>.Instance.battleInput.logId = logId;
            int enemyId = request.Params.intValue("enemyId");
            Dictionary<string, object> userData = request.userData.toDictionary();
            // Skipped when no opponent data was attached, leaving the previous plunderGold in
            // place.
            if (!userData.isEmpty())
            {
                Int64 plunderGold = userData.longValue("plunderGold");
                DataHandler<BattleDataHandler>.Instance.plunderGold = plunderGold;
            }
		}
		// Posted whether or not the start succeeded; listeners read the error code from the
		// response.
		GameLib.NotificationCenter.NotificationCenter.Default.Post("LeagueBattleBeginResult", request, response);
    }

	public void WebEnemyLastBattleInfo(int enemyId)
	{
        // Opponent picked from the standings; the Log variant below uses the defense log for
        // revenge targets.
        LeagueUserData playerData = getLeagueUserData(enemyId);
		if (playerData == null)
		{
			removeWebStatus(LeagueWebStatus.GetEnemyLastBattleInfo);
			return;
		}
		var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebGetEnemyLastBattleInfo, WebGetEnemyLastBattleInfoHandler);
		req.SetParams("enemyId", enemyId);
		req.userData = playerData.Data;
		req.RequestStart();
	}

    public void WebEnemyLastBattleInfoLog(int enemyId)
    {
        LeagueDefenseData playerData = getLeagueDefenseData(enemyId);
        if (playerData == null)
        {
            removeWebStatus(LeagueWebStatus.GetEnemyLastBattleInfo);
            return;
        }
        // Same action and handler as WebEnemyLastBattleInfo; only the source of the attached
        // opponent data differs.
        var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebGetEnemyLastBattleInfo, WebGetEnemyLastBattleInfoHandler);
        req.SetParams("enemyId", enemyId);
        req.userData = playerData.Data;
        req.RequestStart();
    }

	private void WebGetEnemyLastBattleInfoHandler(HTTPRequest request, HTTPMessage response)
	{
		removeWebStatus(LeagueWebStatus.GetEnemyLastBattleInfo);
		if ((int)response.ErrorCode == (int)ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> resCode = response.Data.toDictionary();
			var changeObject = resCode.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            int enemyId = request.Params.intValue("enemyId");
            // Set to true when BattleDataHandler's check returns false for this enemy id.
            HadFirstWinEnemyReward = !DataHandler<BattleDataHandler>.Instance.checkLeagueFirstWinRewardFromUserId(enemyId);
            //判断当前是否是教学模式或者新手联赛
            var isTeachBattle = DataHandler<BattleDataHandler>.Instance.battleLeagueCount < TutorialNum || IsNovice;
            var replayData = resCode.dictionaryValue("replayData");
            var teamData = new Dictionary<string,object>();
            if (!replayData.isEmpty())
            {
                teamData = replayData.dictionaryValue("battleTeam");
            }

            //缓存plunderGold
			Dictionary<string, object> userData = ObjectConvert.toDictionary(request.userData);
            Int64 plunderGold = userData.longValue("plunderGold");
            // Teaching battles, or replies without replay or team data, use locally configured
            // enemy data for the current league; either way the opponent's user data is set under
            // "user".
            if (isTeachBattle || replayData.isEmpty() || teamData.isEmpty())//服务器没返回对手的战斗数据的话就使用本地伪装的对战数据
            {
                Dictionary<string,object> localData = ConfigHandler<LeagueMatchEnemyDataHandler>.Instance.GetLocalBattleEnemyData(LeagueId);
                replayData = localData.deepCopy();
                replayData["user"] = userData;
            }else{
                replayData["user"] = userData;
            }
            // The battle mode is set to League before the battle data is handed over.
            DataHandler<BattleDataHandler>.Instance.battleModeType = BattleModeType.League;
            DataHandler<BattleDataHandler>.Instance.UpdateBattleBeginHandler(replayData,plunderGold);
		}
		GameLib.NotificationCenter.NotificationCenter.Default.Post("LeagueRankGetEnemyLastBattleInfo", request, response);
	}

    public void WebBattleEnd(int enemyId, int logId, Int64 plunderGold,
        List<int> fightResult, Dictionary<string, object> userBattle, Dictionary<string, object> enemyBattle)
    {
		var req = WebSocketRequest.CreateRequest(WebSocketModuleLeague, WebSocketActionBattleEnd, WebBattleEndHandler);
        req.SetParams("enemyId", enemyId);
        req.SetParams("logId", logId);
        req.SetParams("plunderGold", plunderGold);
        // List and dictionary arguments are sent as JSON strings; the scalar ids and plunderGold
        // are passed directly.
        req.SetParams("fightResult", JsonParse.SerializeObject(fightResult));
        req.SetParams("userBattle", JsonParse.SerializeObject(userBattle));
        req.SetParams("enemyBattle", JsonParse.SerializeObject(enemyBattle));
        req.RequestStart();
    }

	/// <summary>
	/// No web status flag guards battle end, so nothing is cleared here; on success the server
	/// changes are applied and the battle counts reloaded.
	/// </summary>
	private void WebBattleEndHandler(HTTPRequest request, HTTPMessage response)
	{
		if ((int)response.ErrorCode == (int)ServerErrorCode.NO_ERROR)
		{
			var resCode = response.Data.toDictionary();
			var changeObject = resCode.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            DataHandler<BattleDataHandler>.Instance.ReloadBattleCount();
		}
		// Posted for success and failure alike, so listeners must check the response error code.
		GameLib.NotificationCenter.NotificationCenter.Default.Post("LeagueBattleEndResult", request, response);
	}
        
    #endregion
}
