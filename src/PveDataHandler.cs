/*
 * Holds PVE chapter and stage config parsed from protobuf bytes, plus the player's PVE progress in
 * PveUserData. Answers queries about stage order, unlocks and pass state, and fills battle input
 * for a stage. End and collect requests go over the websocket, each guarded by a bit in _webStatus
 * that is set before sending and cleared in the response handler. Product line totals for the
 * current stage come from a cache that is rebuilt lazily after CleanProductLineDatas sets it to
 * null; the product line handler calls that on sync. Stage queries need config loaded first, since
 * every lookup reads StageConfigs or StageConfigList.
 */
#region

using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using GameHTTP;
using GameLib.NotificationCenter;

#endregion

public sealed class PveDataHandler : DataHandler<PveDataHandler>
{
    public const string WebSocketModulePve   = "Pve";
    public const string WebSocketActionEnd   = "end";
    public const string WebSocketActionCollect   = "collect";

    /// <summary>
    /// Player progress: the current ChapterId and StageId, and whether the current stage is Passed.
    /// </summary>
    public PveData  PveUserData      = new PveData();
    public const int ChapterId2                = 2;
    /// <summary>
    /// Reused for the user entry of each battle begin and cleared on every call.
    /// </summary>
    private Dictionary<string, object> _pveUserData = new Dictionary<string, object>();
    /// <summary>
    /// Reused result of getBattleStageInfo. Callers get the same instance each time, and its
    /// contents are replaced by the next call.
    /// </summary>
    private Dictionary<string, object> _getBattleStageInfo = new Dictionary<string, object>();
    private Dictionary<string, object> _getBattleStageInfoEnemy = new Dictionary<string, object>();
    
    public Dictionary<int,PveConfig>	    ChapterConfigs;
    public Dictionary<int, PveStageListData>   StageConfigs;
    public List<PveConfig>              ChapterConfigList;
    public List<PveStageListData>      StageConfigList;
    /// <summary>
    /// PVE product lines. Null means stale, and getProductLineKeyCount reloads it.
    /// </summary>
    private List<ProductLineData>     _productLineDataList;

    /// <summary>
    /// One entry per product line ObjectKey of the current stage. Counts are recomputed on each
    /// getProductLineKeyCount call.
    /// </summary>
    private List<ObjectKeyCount>      _productLineKeyCounts;

    public bool IsPveIdleAlertMark;
    //是否通关
    public bool IsClearance;
    public const string HideStageInfo = "hideStageInfo";
    /// <summary>
    /// Bit flags for requests still awaiting a response.
    /// </summary>
    private PveWebStatus   _webStatus;

    public PveConfigRoot ConfigRoot { get; private set; }

    protected override void OnInit()
    {
        _configRelativeURL = "pve.bytes";
        _tableName         = "pve";

        ChapterConfigs       = new Dictionary<int, PveConfig>();
        StageConfigs       = new Dictionary<int, PveStageListData>();
        _productLineKeyCounts = new List<ObjectKeyCount>();
        isProtobuf = true;
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // The config is read from the asset bytes with the protobuf parser.
        ConfigRoot = PveConfigRoot.Parser.ParseFrom(textAsset.bytes);
        
        ChapterConfigs.Clear();
        StageConfigs.Clear();

        foreach (var pveConfigPair in ConfigRoot.Config)
        {
            // Map keys are written into each chapter and stage, so a stage knows its chapter.
            // Indexer assignment means a repeated key overwrites the earlier entry.
            pveConfigPair.Value.ChapterId = pveConfigPair.Key;
            ChapterConfigs[pveConfigPair.Key] = pveConfigPair.Value;
            MapField<int, PveStageListData> stages = pveConfigPair.Value.Stage;
            foreach (var pveStagePair in stages)
            {
                pveStagePair.Value.ChapterId = pveConfigPair.Key;
                pveStagePair.Value.ReloadProductLineConfig();
                StageConfigs[pveStagePair.Key] = pveStagePair.Value;
            }
        }
        ChapterConfigList = ChapterConfigs.getValuesList<int, PveConfig>();
        // Chapters are sorted by Order. StageConfigList is left unsorted, and getChapterStageList
        // sorts per chapter on each call.
        ChapterConfigList.Sort((x, y) => x.Order.CompareTo(y.Order));

        StageConfigList = StageConfigs.getValuesList<int, PveStageListData>();
    }

    private void ReloadProductLines()
    {
        var stageData = getStageData(PveUserData.StageId);
        if (stageData == null)
        {
            // Falls back to the first stage in the list when the current StageId has no config,
            // for example a StageId of 0.
            stageData = StageConfigList.objectValue(0);
        }
        _productLineKeyCounts.Clear();
        foreach (var productLineConfig in stageData.ProductLineConfig)
        {
            // Every count starts at 0 and is filled in by getProductLineKeyCount.
            _productLineKeyCounts.Add(new ObjectKeyCount(productLineConfig.ObjectKey, 0));
        }

        _productLineDataList = DataHandler<ProductLineDataHandler>.Instance.GetProductLineDataByType(ProductLineType.PVE);
    }

    public override void SetCacheData(object userData)
    {
        var dictUserData = userData.toDictionary(null);
        if (dictUserData != null)
        {
            // Merges into the stored user data, so keys missing from the update keep their old
            // values. Saves even when the payload is not a dictionary.
            _userData.addEntriesFromDictionary(dictUserData);
            PveUserData.ReloadData(_userData);
        }
        SaveUserData();
    }


    protected override void OnLoadUserData()
    {
        // The cache is cleared first, so product line counts are rebuilt against the newly loaded
        // progress.
        CleanProductLineDatas();
        PveUserData.ReloadData(_userData);
    }

    public void CleanProductLineDatas()
    {
        _productLineDataList = null;
        _productLineKeyCounts.Clear();
    }

    #region WebStatus
    public void addWebStatus(PveWebStatus webStatus)
    {
        // Flags combine. Example: add End, then Collect, and both are set; removing End leaves
        // Collect. checkWebStatus is true if any passed bit is set.
        _webStatus |= webStatus;
    }

    public void removeWebStatus(PveWebStatus webStatus)
    {
        _webStatus &= ~webStatus;
    }

    public bool checkWebStatus(PveWebStatus webStatus)
    {
        return (_webStatus & webStatus) != 0;
    }
    #endregion

    public int getCurrentStageIndex()
    {
        var index = 0;
        var list  = getChapterStageList(PveUserData.ChapterId);
        foreach (var item in list)
        {
            // Counts the chapter's stages whose id is at most the current StageId, giving a
            // 1-based position. Example: stages 101, 102 and 103 with StageId 102 give 2.
            if (PveUserData.StageId >= item.StageId)
            {
                index++;
            }
        }

        return index;
    }

    public int getStageIndex(int stageId, int chapterId)
    {
        var list  = getChapterStageList(chapterId);
        // Zero-based position within the chapter sorted by StageOrder, or -1 when the stage is not
        // in that chapter.
        return list.FindIndex(x => x.StageId == stageId);
    }

    public List<PveConfig> getChapterList()
    {
        return ChapterConfigList;
    }

    public bool checkChapterIsUnlock(int chapterId)
    {
        // Chapters up to and including the player's current ChapterId count as unlocked, by
        // numeric id.
        return chapterId <= PveUserData.ChapterId;
    }

    public int getIdleTeamForemanConfigId()
    {
        return DataHandler<BattlePrepareDataHandler>.Instance.getIdleForemanConfigId();
    }

    public int getIdleCurrentStageForemanConfigId(ref bool isBoss)
    {
        // Starts from the first foreman config as the default. With StageId 0 that default is
        // returned without reading stage config.
        var stageId = PveUserData.StageId;
        var firstData = ForemanDataHandler.Instance.GetFirstConfigData();
        var idleForemanConfigId = firstData.Id;
        var idleForemanConfigDefaultGrade = firstData.DefaultGrade;
        
        if (stageId == 0)
        {
            return idleForemanConfigId;
        }
        

        var dict      = ConfigHandler<PveStageDataHandler>.Instance.getStageConfig(stageId);
        var battlet   = dict.dictionaryValue("battleTeam");
        var foremanList = battlet.listValue("foreman");
        foreach (var foremanData in foremanList)
        {
            var item = foremanData.toDictionary(null);
                
            var foremanId = item.intValue("foremanId", 0);
            var isItemBoss = item.boolValue("isBoss", false);
                
            var foremanConfig = ForemanDataHandler.Instance.GetConfigData(foremanId);
            if (foremanConfig == null)
            {
                continue;
            }

            // A boss entry wins at once and sets isBoss. isBoss is never set to false, so the
            // caller's value stays when no boss is found.
            if (isItemBoss)
            {
                isBoss = isItemBoss;
                idleForemanConfigId = foremanConfig.Id;
                break;
            }

            //如果配置的工头品质强于默认工头，就替换默认的休息工头
            if (foremanConfig.DefaultGrade > idleForemanConfigDefaultGrade
                && idleForemanConfigId != foremanConfig.Id)
            {
                idleForemanConfigId = foremanConfig.Id;
            }
        }
        return idleForemanConfigId;
    }
    
    public List<ObjectKeyCount> getProductLineKeyCount()
    {
        // A null list means the cache was cleared, so product lines and keys are reloaded for the
        // current stage.
        if (_productLineDataList == null)
        {
            ReloadProductLines();
        }
        for (var i = 0; i < _productLineKeyCounts.Count; i++)
        {
            var objectKey = _productLineKeyCounts[i].Key;
            long count = 0;
            // Sums ProductCount over lines sharing the key. Example: two lines with key X holding
            // 5 and 7 give 12.
            foreach (var productLineData in _productLineDataList)
            {
                if (productLineData.ObjectKey == objectKey)
                {
                    count += productLineData.ProductCount;
                }
            }
            _productLineKeyCounts[i].Count = count;
        }

        // Returns the shared list, whose counts are overwritten on the next call.
        return _productLineKeyCounts;
    }

    public bool canCollect()
    {
        // Goes through getProductLineKeyCount, so it may rebuild the cache. True as soon as any
        // key has a positive count.
        var items = getProductLineKeyCount();
        foreach (var item in items)
        {
            if (item.Count > 0)
            {
                return true;
            }
        }

        return false;
    }

    public List<PveStageListData> getChapterStageList(int chapterId)
    {
        // Builds a new list on each call, ordered by StageOrder within the chapter.
        var stages = StageConfigList.FindAll(x => x.ChapterId == chapterId);
        stages.Sort((x, y) => x.StageOrder.CompareTo(y.StageOrder));

        return stages;
    }

    public PveConfig getCurrentChapterData()
    {
        return ChapterConfigs.objectValue(PveUserData.ChapterId, null);
    }

    public PveConfig getChapterData(int chapterId)
    {
        return ChapterConfigs.objectValue(chapterId,null);
    }

    public int getCurrentChapterStageCount()
    {
        var list  = getChapterStageList(PveUserData.ChapterId);
        return list.Count;
    }

    public bool checkStageIdIsPass(int stageId)
    {
        // A stage with no config gives chapter 0 and is never passed.
        var tmpchapterId = getStageIdWithChapterId(stageId);
        if (tmpchapterId == 0)
        {
            return false;
        }

        if (tmpchapterId > PveUserData.ChapterId)
        {
            return false;
        }

        // Relies on numeric stage ids: a stage id above the current one is not yet reached.
        if (stageId > PveUserData.StageId)
        {
            return false;
        }

        // The current stage counts as passed only if Passed is set. Lower stage ids count as
        // passed.
        if (PveUserData.StageId == stageId)
        {
            return PveUserData.Passed;
        }

        return true;
    }

    public int getStageIdWithChapterId(int stageId)
    {
        var d = StageConfigs.objectValue(stageId, null);
        if (d != null)
        {
            return d.ChapterId;
        }
        return 0;
    }

    public PveStageListData getCurrentStageData()
    {
        return getStageData(PveUserData.StageId);
    }

    public bool checkStageIsLast(int stageId)
    {
        var chapterId = getStageIdWithChapterId(stageId);
        if (chapterId == 0)
        {
            return false;
        }

        // The stage has a config with this chapter, so the list holds at least this stage and the
        // index is valid.
        var list = getChapterStageList(chapterId);

        var lastStage = list[list.Count - 1];

        return lastStage.StageId == stageId;
    }

    public bool checkStageIsFirst(int stageId)
    {
        var chapterId = getStageIdWithChapterId(stageId);
        if (chapterId == 0)
        {
            return false;
        }

        var list = getChapterStageList(chapterId);

        // Index 0 is the stage with the lowest StageOrder in the chapter.
        var lastStage = list[0];

        return lastStage.StageId == stageId;
    }

    public PveStageListData getStageData(int stageId)
    {
        return StageConfigs.objectValue(stageId,null);
    }

    //获取章节最后一个关卡的奖励工头
    public ObjectConfig getChapterLastStageRewardForemanData(int chapterId)
    {
        var items = getChapterStageList(chapterId);
        // A chapter with no stages gives null instead of a reward.
        if (items == null || items.Count == 0)
        {
            return null;
        }

        var stageData = items[items.Count - 1];
        return stageData.getPassRewardForemanData();
    }

    //获取章节最后一个关卡的其他奖励
    public ObjectKeyCount getChapterLastStageReward(int chapterId)
    {
        var items = getChapterStageList(chapterId);
        if (items == null || items.Count == 0)
        {
            return null;
        }

        var stageData = items[items.Count - 1];
        return stageData.getPassReward();
    }

    //获取关卡的战斗数据
    public Dictionary<string,object> getBattleStageInfo(int stageId)
    {
        // Both shared dictionaries and the battle input are reset before rebuilding, so nothing
        // from an earlier stage carries over.
        _getBattleStageInfo.Clear();
        _getBattleStageInfoEnemy.Clear();
        DataHandler<BattleDataHandler>.Instance.battleInput.InitData();

        var dict    = ConfigHandler<PveStageDataHandler>.Instance.getStageConfig(stageId).deepCopy();
        var data    = getStageData(stageId);
        var stageName = Common.LocalizedStringForKey(data.Name,true);
        
        _getBattleStageInfo["userName"] = stageName;
        
        _getBattleStageInfoEnemy["user"] = new Dictionary<string, object> { { "userName", stageName } };
        long allPower = 0;
        var hadBoss = false;
        // allPower and hadBoss are filled through ref by getEnemyForemanList and stored next to
        // the foreman list.
        var foreMans = DataHandler<BattleDataHandler>.Instance.battleInput.getEnemyForemanList(dict, ref allPower, ref hadBoss);
        _getBattleStageInfoEnemy["foreman"] = foreMans;
        _getBattleStageInfoEnemy["allPower"] = allPower;
        _getBattleStageInfo["enemyData"] = _getBattleStageInfoEnemy;
        _getBattleStageInfo["hadBoss"] = hadBoss;
        return _getBattleStageInfo;
    }

    public void PveBattleBegin()
    {
        // Always starts the battle for the current StageId and ChapterId from PveUserData.
        var stageId = PveUserData.StageId;
        var dict = ConfigHandler<PveStageDataHandler>.Instance.getStageConfig(stageId).deepCopy();
        var data = getStageData(stageId);
        var pveConfigModel = getCurrentChapterData();

        _pveUserData.Clear();
        
        var stageName = Common.LocalizedStringForKey(data.Name,true);
        _pveUserData["userName"] = stageName;
        
        // The stage's localized name goes in as the opposing user's name.
        dict["user"] = _pveUserData;
        
        // The battle mode is set before UpdateBattleBeginHandler receives the stage dictionary.
        DataHandler<BattleDataHandler>.Instance.battleModeType = BattleModeType.PVE;
        DataHandler<BattleDataHandler>.Instance.UpdateBattleBeginHandler(dict, 0);

        DataHandler<BattleDataHandler>.Instance.battleInput.chapterId = pveConfigModel.ChapterId;
        DataHandler<BattleDataHandler>.Instance.battleInput.stageId     = stageId;
        DataHandler<BattleDataHandler>.Instance.battleInput.stageName   = string.Format(Common.LocalizedStringForKey("stage {0}",true),stageName);
        DataHandler<BattleDataHandler>.Instance.battleInput.chapterName = Common.LocalizedStringForKey(pveConfigModel.ChapterName,true);
        // Posted after all battle input fields are written, so listeners read the finished values.
        NotificationCenter.Default.Post(PveStageNotification.BattleBegin);
    }

    public void PveEnd(bool victory)
    {
        // A second end while one is awaiting a response is ignored. The flag is cleared in
        // WebPveEndHandler whatever the result.
        if (checkWebStatus(PveWebStatus.End))
        {
            return;
        }
        addWebStatus(PveWebStatus.End);

        // Victory is sent as 1 and defeat as 0.
        var fightResult = victory ? 1 : 0;

        WebPveEnd(fightResult);

    }

    public ServerErrorCode PveCollect()
    {
        if (checkWebStatus(PveWebStatus.Collect))
        {
            // A collect already in progress also returns NO_ERROR, so callers cannot tell it from
            // a newly started request.
            return ServerErrorCode.NO_ERROR;
        }
        addWebStatus(PveWebStatus.Collect);
        
        return WebPveCollect();
    }

    private void WebPveEnd(int fightResult)
    {
        var request = WebSocketRequest.CreateRequest(WebSocketModulePve, WebSocketActionEnd, WebPveEndHandler);
        request.SetParams("fightResult", fightResult);
        request.RequestStart();
    }

    private void WebPveEndHandler(HTTPRequest request, HTTPMessage response)
    {
        // The flag is cleared before the error check, so a failed end can be retried.
        removeWebStatus(PveWebStatus.End);
        
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseObject = response.Data.toDictionary(null);
            var changeObject   = responseObject.dictionaryValue("changeObject");

            // On success the changed objects are applied, then product lines are reloaded for the
            // stage now current.
            ModuleManager.Instance.SetObjects(changeObject);
            ReloadProductLines();
        }
            
        // Posted on success and failure alike, with the request and response, so listeners check
        // the error code.
        NotificationCenter.Default.Post(PveStageNotification.BattleEnd, request, response);

    }

    private ServerErrorCode WebPveCollect()
    {
        // When there is nothing to collect, no response arrives, so the Collect flag is cleared
        // here.
        var canCollect = this.canCollect();
        if (!canCollect)
        {
            removeWebStatus(PveWebStatus.Collect);
            return ServerErrorCode.PVE_NOT_COLLECT;
        }

        // Here the Collect flag stays set until WebPveCollectHandler runs.
        var request = WebSocketRequest.CreateRequest(WebSocketModulePve, WebSocketActionCollect, WebPveCollectHandler);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebPveCollectHandler(HTTPRequest request, HTTPMessage response)
    {
        // The flag is cleared first, and the Collect notification is posted whether or not the
        // request succeeded.
        removeWebStatus(PveWebStatus.Collect);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var responseObject = response.Data.toDictionary(null);
            var changeObject   = responseObject.dictionaryValue("changeObject");
            ModuleManager.Instance.SetObjects(changeObject);
        }
        NotificationCenter.Default.Post(PveStageNotification.Collect, request, response);
    }
}
