/*
 * Keeps the raid mode's configuration and per-raid player state, and talks to the server's "Raid"
 * WebSocket module. OnLoadConfig parses the protobuf table into chapter and stage lookups, and
 * OnLoadUserData then builds one RaidData per configured raid, so it needs the config loaded
 * first. A battle runs in order: RaidBattleBegin stores raidId and stageId on the shared
 * battleInput, and RaidEnd reads them back, decides the result by comparing powers and sends it to
 * the server. Bit flags in _webStatus block a second end or buy-refresh request while one is
 * pending, and each response handler clears its flag.
 */
using System;
using System.Collections.Generic;
using GameHTTP;
using GameLib.Base;
using GameLib.NotificationCenter;
using Google.Protobuf.Collections;
using UnityEngine;

/// <summary>
/// 死龙 (考古队)
/// </summary>
public sealed class RaidDataHandler : DataHandler<RaidDataHandler>
{
    /// <summary>
    /// Module and action names passed to WebSocketRequest.CreateRequest for every raid request
    /// below.
    /// </summary>
    public const string WebSocketModuleRaid = "Raid";

    public const string WebSocketActionBattleEnd = "end";

    public const string WebSocketActionBuyRefresh = "buyRefresh";

    public const string WebSocketActionRefresh = "refresh";

    /// <summary>
    /// Key under which a time value is read from user defaults and compared with NextRefreshTime in
    /// CheckIsRefreshRaidCount.
    /// </summary>
    public const string LastRefreshRaicCountTimeMark = "LastRefreshRaicCountTimeMark";

    /// <summary>
    /// Bit set of RaidWebStatus values that marks which requests are pending; change it only
    /// through addWebStatus and removeWebStatus.
    /// </summary>
    private RaidWebStatus _webStatus;

    public RaidConfigRoot ConfigRoot;
    public Dictionary<int, RaidData> RaidUserData;

    /// <summary>
    /// Chapter and stage lookups by id, filled from ConfigRoot in OnLoadConfig; StageConfigs holds
    /// the stages of all chapters in one map.
    /// </summary>
    public Dictionary<int, RaidConfig> ChapterConfigs;
    public Dictionary<int, RaidStageConfig> StageConfigs;

    /// <summary>
    /// ChapterConfigList is sorted by Order, while StageConfigList keeps dictionary order, so
    /// GetStageListData sorts what it returns.
    /// </summary>
    public List<RaidConfig> ChapterConfigList;
    public List<RaidStageConfig> StageConfigList;

    public Dictionary<int, RaidRefreshCost> RefreshCostConfigs;

    /// <summary>
    /// RefreshTime is the server value or the last zero-time stamp, and NextRefreshTime is always
    /// NTPManger's ZeroTimeStamp, which RemainingTime measures against.
    /// </summary>
    public int RefreshTime;
    public int NextRefreshTime;

    /// <summary>
    /// Set as a side effect of GetBattleEndResults so other code can read the powers from the last
    /// comparison.
    /// </summary>
    public long enemyPower;
    public long playerPower;

    /// <summary>
    /// 剩余时间
    /// </summary>
    public int RemainingTime => Mathf.Max(0, NextRefreshTime - NTPManger.Instance.time);

    /// <summary>
    /// Scratch dictionaries reused on every call; getBattleStageInfo returns _getBattleStageInfo
    /// itself, so the next call overwrites a result that a caller still holds.
    /// </summary>
    private Dictionary<string, object> _battleUserData = new Dictionary<string, object>();
    private Dictionary<string, object> _getBattleStageInfo = new Dictionary<string, object>();
    private Dictionary<string, object> _getBattleStageInfoEnemy = new Dictionary<string, object>();

    //初始化
    protected override void OnInit()
    {
        // Marks the raid table as protobuf, so OnLoadConfig parses textAsset.bytes with
        // RaidConfigRoot.Parser.
        isProtobuf = true;
        _configRelativeURL = "raid.bytes";
        _tableName = "raid";

        RaidUserData = new Dictionary<int, RaidData>();
        ChapterConfigs = new Dictionary<int, RaidConfig>();
        RefreshCostConfigs = new Dictionary<int, RaidRefreshCost>();
        StageConfigs = new Dictionary<int, RaidStageConfig>();

        // Subscribes to the zero-time notification for the daily reset; the finalizer removes this
        // registration.
        NotificationCenter.Default.Register("PassZeroTimeNotification", this, (msg) => { PassZeroTimeEvent(); });
    }

    //配置
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        ConfigRoot = RaidConfigRoot.Parser.ParseFrom(textAsset.bytes);
        ChapterConfigs.Clear();
        RefreshCostConfigs.Clear();
        StageConfigs.Clear();

        foreach (var pair in ConfigRoot.Config)
        {
            // Each stage's RaidId is set to its chapter key, so stages can later be filtered by
            // raid and RaidBattleBegin can pick a battle type. If two chapters share a stage id,
            // the later one replaces the earlier in StageConfigs.
            ChapterConfigs[pair.Key] = pair.Value;

            MapField<int, RaidStageConfig> stage = pair.Value.Stage;
            foreach (var stagePair in stage)
            {
                stagePair.Value.RaidId = pair.Key;
                StageConfigs[stagePair.Key] = stagePair.Value;
            }
        }

        foreach (var pair in ConfigRoot.RefreshCost)
        {
            RefreshCostConfigs[pair.Key] = pair.Value;
        }

        ChapterConfigList = DictionaryConvert.getValuesList(ChapterConfigs);
        ChapterConfigList.Sort((x, y) => x.Order.CompareTo(y.Order));

        StageConfigList = DictionaryConvert.getValuesList(StageConfigs);
    }

    //玩家数据
    protected override void OnLoadUserData()
    {
        RaidUserData.Clear();

        // Saved raid records are keyed by the raid id as a string under "main" in the stored user
        // data.
        Dictionary<string, object> raidData =
            DictionaryConvert.dictionaryValue(_userData, "main");
        RefreshTime = DictionaryConvert.intValue(_userData, "refreshTime", 0);
        NextRefreshTime = NTPManger.Instance.ZeroTimeStamp;
        // Every configured raid gets a RaidData, even one with no saved record; a missing record
        // is seeded with only its id before the config is applied.
        foreach (var pair in ConfigRoot.Config)
        {
            RaidData data = new RaidData();
            RaidUserData.Add(pair.Key, data);
            if (raidData.TryGetValue(pair.Key.ToString(), out object rData))
            {
                data.ReloadData(ObjectConvert.toDictionary(rData));
            }
            else
            {
                data.ReloadData(new Dictionary<string, object> { { "id", pair.Key } });
            }

            data.ReloadConfig(pair.Value);
        }

        // Asks the server for a refresh when at least a day remains until NextRefreshTime. For
        // example, with DaySeconds at 86400 and ZeroTimeStamp 86400 seconds after now,
        // RemainingTime is 86400 and the request is sent.
        if (RemainingTime >= Common.DaySeconds)
        {
            WebRefresh();
        }
    }

    /// <summary>
    /// Adds the flags with OR, and removeWebStatus clears them with AND NOT; checkWebStatus is true
    /// if any of the given bits are set.
    /// </summary>
    public void addWebStatus(RaidWebStatus webStatus)
    {
        _webStatus |= webStatus;
    }

    public void removeWebStatus(RaidWebStatus webStatus)
    {
        _webStatus &= ~webStatus;
    }

    public bool checkWebStatus(RaidWebStatus webStatus)
    {
        return (_webStatus & webStatus) != 0;
    }

    #region 推送

    /// <summary>
    /// 过零事件  0点刷新
    /// </summary>
    private void PassZeroTimeEvent()
    {
        // Sets both times to the new zero stamp and writes refreshTime into _userData without
        // saving it. Every raid then goes back to its initial data before listeners are told to
        // reload.
        RefreshTime = NTPManger.Instance.ZeroTimeStamp;
        NextRefreshTime = NTPManger.Instance.ZeroTimeStamp;
        _userData["refreshTime"] = RefreshTime;

        foreach (var pair in RaidUserData)
        {
            pair.Value.ReloadInitData();
        }

        NotificationCenter.Default.Post("RaidDataReloadAll");

        if (RemainingTime >= Common.DaySeconds)
        {
            WebRefresh();
        }
    }

    #endregion

    #region CacheData

    public bool CheckIsRefreshRaidCount()
    {
        // True whenever the stored mark differs from NextRefreshTime, including when no mark has
        // been stored.
        var nextTime = Common.IntegerFromUserDefaults(LastRefreshRaicCountTimeMark);
        if (nextTime != NextRefreshTime)
        {
            return true;
        }

        return false;
    }

    public RaidData GetCacheData(int raidId)
    {
        return DictionaryConvert.objectValue(RaidUserData, raidId, (RaidData)null);
    }

    public RaidConfig GetCacheConfig(int raidId)
    {
        return DictionaryConvert.objectValue(ChapterConfigs, raidId, (RaidConfig)null);
    }

    public RaidRefreshCost GetRefreshConfig(int count)
    {
        return DictionaryConvert.objectValue(RefreshCostConfigs, count, (RaidRefreshCost)null);
    }

    public List<RaidStageConfig> GetStageListData(int raidId)
    {
        // Filters all stages to the given raid through the RaidId set in OnLoadConfig, then sorts
        // a new list by Order.
        List<RaidStageConfig> list = StageConfigList.FindAll(x => x.RaidId == raidId);
        list.Sort((x, y) => x.Order.CompareTo(y.Order));
        return list;
    }

    public RaidStageConfig getStageData(int stageId)
    {
        return DictionaryConvert.objectValue(StageConfigs, stageId, (RaidStageConfig)null);
    }
        
    public RaidStageConfig GetLastUnlockedStageData(int raidId)
    {
        List<RaidStageConfig> list = GetStageListData(raidId);
        // Walks from the highest Order down and returns the first stage whose UserLevel the
        // player's level reaches. With levels 1, 5 and 10 and a player at level 7, this returns
        // the level-5 stage; it returns null when no stage qualifies.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].UserLevel <= DataHandler<UserDataHandler>.Instance.GameUserData.userLevel)
            {
                return list[i];
            }
        }

        return null;
    }

    public BattleModeType getRaidBattleType(int raidId)
    {
        // Raid 1 maps to Raid1 and raid 2 to Raid2; any other id, including 0, maps to Raid3.
        return raidId == 1 ? BattleModeType.Raid1 : raidId == 2 ? BattleModeType.Raid2 : BattleModeType.Raid3;
    }

    public bool GetCurrentBattleEndResults(int raidId, int stageId)
    {
        RaidStageConfig stageInfo = getStageData(stageId);
        return GetBattleEndResults(raidId, stageId, stageInfo.TeamLimit);
    }

    public bool GetBattleEndResults(int raidId, int stageId, int teamCount)
    {
        Dictionary<string, object> stageData = getBattleStageInfo(stageId);
        Dictionary<string, object> enemyData = DictionaryConvert.dictionaryValue(stageData, "enemyData");
        enemyPower = DictionaryConvert.longValue(enemyData, "allPower");
        BattleModeType battleType = getRaidBattleType(raidId);

        // Player power is the sum of the Power of each foreman that BattlePrepareDataHandler
        // uploads for this battle type, up to teamCount.
        var uploadIds = DataHandler<BattlePrepareDataHandler>.Instance.BattleBeginUploadIds(battleType, teamCount);
        playerPower = 0;
        foreach (var id in uploadIds)
        {
            ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(id);
            playerPower += foremanData.Power;
        }

        if (!CommonConfig.IsProduction())
        {
            Common.Log("自己的战斗力 " + playerPower);
            Common.Log("对方的战斗力 " + enemyPower);
            Common.Log("自己的战斗力 展示 " + ObjectConvert.toPowerString(playerPower));
            Common.Log("对方的战斗力 展示 " + ObjectConvert.toPowerString(enemyPower));
        }
        // The player wins only with strictly more power, so equal powers count as a loss.
        return playerPower > enemyPower;
    }

    public Dictionary<string, object> getBattleStageInfo(int stageId)
    {
        _getBattleStageInfo.Clear();
        _getBattleStageInfoEnemy.Clear();

        // Resets battleInput before it builds the enemy foreman list. The stage config is
        // deep-copied so the cached raidStage data is left unchanged.
        DataHandler<BattleDataHandler>.Instance.battleInput.InitData();
        Dictionary<string, object> data = DictionaryConvert.deepCopy(ConfigHandler<RaidStageDataHandler>.Instance.getStageConfig(stageId));
        RaidStageConfig raidStageConfig = getStageData(stageId);
        string raidName = Common.LocalizedStringForKey(raidStageConfig.Title);
        _getBattleStageInfo["userName"] = raidName;

        _getBattleStageInfoEnemy["user"] = new Dictionary<string, object> { { "userName", raidName } };
        long power = 0L;
        bool hadBoss = false;
        // getEnemyForemanList fills power and hadBoss through ref, and they are stored under
        // "allPower" and "hadBoss".
        List<Dictionary<string, object>> foremanList =
            DataHandler<BattleDataHandler>.Instance.battleInput.getEnemyForemanList(data, ref power, ref hadBoss);
        _getBattleStageInfoEnemy["foreman"] = foremanList;
        _getBattleStageInfoEnemy["allPower"] = power;
        _getBattleStageInfo["enemyData"] = _getBattleStageInfoEnemy;
        _getBattleStageInfo["hadBoss"] = hadBoss;
        return _getBattleStageInfo;
    }
    #endregion

    #region Battle

    public void RaidBattleBegin(int stageId)
    {
        RaidStageConfig raidStageConfig = getStageData(stageId);
        // Deep copy, because the "user" entry added below would otherwise be written into the
        // cached stage config.
        Dictionary<string, object> data = DictionaryConvert.deepCopy(ConfigHandler<RaidStageDataHandler>.Instance.getStageConfig(stageId));

        _battleUserData.Clear();
        string raidName = Common.LocalizedStringForKey(raidStageConfig.Title);
        _battleUserData["userName"] = raidName;

        data["user"] = _battleUserData;

        DataHandler<BattleDataHandler>.Instance.battleModeType = getRaidBattleType(raidStageConfig.RaidId);

        // The battle mode type is set before the battle starts, and raidId and stageId are stored
        // after it, for RaidEnd to read back.
        DataHandler<BattleDataHandler>.Instance.UpdateBattleBeginHandler(data, 0);

        DataHandler<BattleDataHandler>.Instance.battleInput.raidId = raidStageConfig.RaidId;
        DataHandler<BattleDataHandler>.Instance.battleInput.stageId = raidStageConfig.StageId;
        DataHandler<BattleDataHandler>.Instance.battleInput.stageName = string.Format(Common.LocalizedStringForKey("stage {0}"), raidName);
        
        NotificationCenter.Default.Post("RaidBattleBegin");
    }

    public void RaidEnd()
    {
        // Ignores the call while an end request is pending; the flag is cleared only in
        // WebBattleEndHandler.
        if (checkWebStatus(RaidWebStatus.RaidWebStatusEnd))
        {
            return;
        }
        // The ids are copied into locals before GetCurrentBattleEndResults runs, because through
        // getBattleStageInfo it calls battleInput.InitData.
        BattleInput input = DataHandler<BattleDataHandler>.Instance.battleInput;
        int raidId = input.raidId;
        int stageId = input.stageId;
        bool isSuccess = GetCurrentBattleEndResults(raidId,stageId);
        addWebStatus(RaidWebStatus.RaidWebStatusEnd);
        int fightResult = isSuccess ? 1 : 0;
        WebBattleEnd(raidId, stageId, fightResult);
    }
    #endregion

    #region buyRefresh

    public ServerErrorCode BuyRefresh(int raidId, int buyCount, long totalCost)
    {
        // Checks funds first, so a shortage returns DOLLAR_NOT_ENOUGH even while a purchase is
        // pending. A pending purchase returns NO_ERROR without sending another request.
        bool checkEnough = DataHandler<ResourceDataHandler>.Instance.CheckEnough(
            2, totalCost);
        if (!checkEnough)
        {
            return ServerErrorCode.DOLLAR_NOT_ENOUGH;
        }
        if (checkWebStatus(RaidWebStatus.RaidWebStatusBuyRefresh))
        {
            return ServerErrorCode.NO_ERROR;
        }
        addWebStatus(RaidWebStatus.RaidWebStatusBuyRefresh);
        WebBuyRefresh(raidId, buyCount);
        return ServerErrorCode.NO_ERROR;
    }
    #endregion

    #region Web
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> dic = ObjectConvert.toDictionary(userData);
        if (dic.isEmpty())
        {
            return;
        }

        // Merges each server raid record keyed by id into its RaidData, then writes the merged
        // Data back into _userData["main"] before saving.
        Dictionary<string, object> mainData = DictionaryConvert.dictionaryValue(dic, "main");
        if (!mainData.isEmpty())
        {
            Dictionary<string, object> raidData = DictionaryConvert.dictionaryValue(_userData, "main");
            foreach (var kv in mainData)
            {
                string key = kv.Key;
                Dictionary<string, object> vData = ObjectConvert.toDictionary(kv.Value);
                RaidData data = GetCacheData(ObjectConvert.toInt(key));
                data.ReloadData(vData);

                raidData[key] = data.Data;

                NotificationCenter.Default.Post("RaidDataReload", null, data);
            }
        }

        // A server refreshTime replaces the stored one, and NextRefreshTime is reset to the
        // current zero stamp.
        if (dic.ContainsKey("refreshTime"))
        {
            _userData["refreshTime"] = DictionaryConvert.objectValue(dic, "refreshTime");
            RefreshTime = DictionaryConvert.intValue(_userData, "refreshTime", 0);
            NextRefreshTime = NTPManger.Instance.ZeroTimeStamp;
        }
        SaveUserData();

        NotificationCenter.Default.Post("RaidDataReloadAll");

        if (RemainingTime >= Common.DaySeconds)
        {
            WebRefresh();
        }
    }

    #region 战斗结果

    private ServerErrorCode WebBattleEnd(int raidId, int stageId, int fightResult)
    {
        var request = WebSocketRequest.CreateRequest(WebSocketModuleRaid,
            WebSocketActionBattleEnd, WebBattleEndHandler);
        request.SetParams("raidId", raidId);
        request.SetParams("stageId", stageId);
        request.SetParams("fightResult", fightResult);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebBattleEndHandler(HTTPRequest request, HTTPMessage response)
    {
        // On success, the server's changeObject is applied through ModuleManager. The pending flag
        // is cleared and the result posted whether or not the request failed.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        removeWebStatus(RaidWebStatus.RaidWebStatusEnd);
        NotificationCenter.Default.Post("RaidBattleEndResult", request, response);
    }
    #endregion

    #region BuyRefresh

    private ServerErrorCode WebBuyRefresh(int raidId, int buyCount)
    {
        var request = WebSocketRequest.CreateRequest(WebSocketModuleRaid,
            WebSocketActionBuyRefresh, WebBuyRefreshHandler);
        request.SetParams("raidId", raidId);
        request.SetParams("buyCount", buyCount);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebBuyRefreshHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        removeWebStatus(RaidWebStatus.RaidWebStatusBuyRefresh);
        NotificationCenter.Default.Post("RaidBuyRefreshResult", request, response);
    }
    #endregion


    #region Refresh

    private ServerErrorCode WebRefresh()
    {
        var request = WebSocketRequest.CreateRequest(WebSocketModuleRaid,
            WebSocketActionRefresh, WebRefreshHandler);
        // Sent with no error popup and no activity indicator, and no status flag guards it, so
        // repeated triggers send repeated requests.
        request.PopupType = ErrorPopupType.None;
        request.IndicatorType = ActivityIndicatorType.None;
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebRefreshHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }
        // Posts the same RaidBuyRefreshResult notification as WebBuyRefreshHandler, so its
        // listeners receive both results.
        NotificationCenter.Default.Post("RaidBuyRefreshResult", request, response);
    }
    #endregion

    #endregion

    /// <summary>
    /// The finalizer unregisters from the zero-time notification.
    /// </summary>
    ~RaidDataHandler()
    {
        NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this);
    }
}
