/*
 * Keeps the fuse slot config table and the player's per-slot state on the client, and sends the
 * slot actions to the server. OnInit creates both dictionaries, which the base-class hooks
 * OnLoadConfig and OnLoadUserData then rebuild. SetCacheData merges realtime pushes into the
 * existing FuseSlotData objects and into _userData, then saves. The query helpers build slot lists
 * in config order and sort them for display. Each Web* method checks costs locally, sends a
 * WebSocket request to the "Composite" module and returns at once; its handler applies the
 * server's "changeObject" and always posts a result notification.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;

internal sealed class FuseSlotDataHandler : DataHandler<FuseSlotDataHandler>
{
    public const string WebSocketModuleFuseSlot = "Composite";
    public const string WebSocketActionAddComplex = "executeComposite";
    public const string WebSocketActionCollectComplex = "collectComplex";
    public const string WebSocketActionUnlockSlot = "unlockSlot";
    public const string WebSocketActionSpeedUpFuse = "speedComposite";

    /// <summary>
    /// Config objects keyed by slot id, rebuilt from the "config" section on every config load.
    /// </summary>
    Dictionary<int, FuseSlotConfig> _fuseSlotConfiglDatas;
    /// <summary>
    /// Per-player slot state keyed by slot id; SetCacheData updates these same instances in place
    /// instead of replacing them.
    /// </summary>
    Dictionary<int, FuseSlotData> _fuseSlotDatas;

    public FuseSlotDataHandler()
    {
    }

    public Dictionary<int, FuseSlotConfig> fuseSlotConfigDatas
    {
        get { return _fuseSlotConfiglDatas; }
    }

    public Dictionary<int, FuseSlotData> fuseSlotDatas
    {
        get { return _fuseSlotDatas; }
    }

    /// <summary>
    /// Read from the top level of the user data, not from the "main" section, both on load and on
    /// realtime pushes.
    /// </summary>
    public int speedUpCount { get; private set; }    

    protected override void OnInit()
    {
        _fuseSlotConfiglDatas = new Dictionary<int, FuseSlotConfig>();
        _fuseSlotDatas = new Dictionary<int, FuseSlotData>();
        // Sets the base-class fields that identify this handler's config file and table.
        _configRelativeURL = "fuseSlot.json";
        _tableName = "fuseSlot";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        // The base call runs first because _config, read below, is not set in this method.
        base.OnLoadConfig(textAsset);

        _fuseSlotConfiglDatas.Clear();
        var config = DictionaryConvert.dictionaryValue<string, object>(_config, "config");
        foreach (var item in config)
        {
            FuseSlotConfig data = new FuseSlotConfig();
            // Dictionary.Add throws if two config keys convert to the same int id.
            _fuseSlotConfiglDatas.Add(
                ObjectConvert.toInt(item.Key), data);
            // The object is already in the dictionary, so ReloadConfig fills the same instance the
            // dictionary holds.
            data.ReloadConfig(ObjectConvert.toDictionary(item.Value));
        }
    }

    protected override void OnLoadUserData()
    {
        // Clearing drops earlier FuseSlotData instances, so references kept from before a reload
        // are no longer updated by SetCacheData.
        _fuseSlotDatas.Clear();

        var main = DictionaryConvert.dictionaryValue(_userData, "main");
        speedUpCount = ObjectConvert.toInt(DictionaryConvert.objectValue(_userData, "speedUpCount"));

        foreach (var item in main)
        {
            FuseSlotData data = new FuseSlotData();
            _fuseSlotDatas.Add(
                ObjectConvert.toInt(item.Key), data);
            data.ReloadData(DictionaryConvert.dictionaryValue(main, item.Key));
        }
    }

    public FuseSlotConfig GetConfigData(int fuseSlotId)
    {
        // Returns null when the id is not configured.
        return DictionaryConvert.objectValue(_fuseSlotConfiglDatas, fuseSlotId, (FuseSlotConfig)null);
    }

    public FuseSlotData GetCacheData(int fuseSlotId)
    {
        // Returns null when the player has no data for that slot id.
        return DictionaryConvert.objectValue(_fuseSlotDatas, fuseSlotId, (FuseSlotData)null);
    }

    /// <summary>
    /// Builds one entry per configured slot, looked up by the config's Id, so every configured slot
    /// is expected to have player data; a missing one adds a null entry.
    /// </summary>
    public List<FuseSlotData> GetSlotListByLevel()
    {
        List<FuseSlotData> slotDataList = new List<FuseSlotData>();

        foreach (var pair in _fuseSlotConfiglDatas)
        {
            FuseSlotData data = GetCacheData(pair.Value.Id);            
            slotDataList.Add(data);
        }
        return slotDataList;
    }

    public List<FuseSlotData> GetSlotShowList()
    {
        List<FuseSlotData> slotDataList = GetSlotListByLevel();
        // Unlocked slots come first, ordered by CompleteTime, and locked slots follow, ordered by
        // Id. Example: unlocked slots with CompleteTime 300, 0 and 120 plus locked slot 5 sort as
        // 120, 300, 0, then 5.
        slotDataList.Sort(delegate (FuseSlotData x, FuseSlotData y)
        {
            // A locked slot scores 1, so the CompareTo below places unlocked slots first; a mixed
            // pair returns here.
            int emptyX = x.Status == FuseSlotStatus.Lock ? 1 : 0;
            int emptyY = y.Status == FuseSlotStatus.Lock ? 1 : 0;
            int result = emptyX.CompareTo(emptyY);
            if (result != 0)
                return result;

            if (x.Status == FuseSlotStatus.Lock && y.Status == FuseSlotStatus.Lock)
            {
                result = x.Id.CompareTo(y.Id);
            }
            else if (x.Status != FuseSlotStatus.Lock && y.Status != FuseSlotStatus.Lock)
            {
                // A CompleteTime of zero or less counts as int.MaxValue and sorts after every
                // running timer.
                result = x.CompleteTime <= 0 ? int.MaxValue : x.CompleteTime;
                int remaind = y.CompleteTime <= 0 ? int.MaxValue : y.CompleteTime;
                result = result.CompareTo(remaind);
            }
            return result;
        });
        return slotDataList;
    }

    /// <summary>
    /// Returns true as soon as any slot has Empty status; the sorted order does not change the
    /// answer.
    /// </summary>
    public bool isAnyEmptySlot()
    {
        var slotShowList = GetSlotShowList();
        foreach (var slotData in slotShowList)
        {
            if (slotData.Status == FuseSlotStatus.Empty)
                return true;
        }
        return false;
    }

    /// <summary>
    /// True when some locked slot has a smaller id than the given one, meaning the given slot lies
    /// past at least one slot still locked.
    /// </summary>
    public bool isUnknownSlot(int fuseSlotId)
    {
        var slotShowList = GetSlotListByLevel();
        foreach (var slotData in slotShowList)
        {
            if (slotData.Status == FuseSlotStatus.Lock && slotData.Id < fuseSlotId)
                return true;
        }
        return false;
    }


    /// <summary>
    /// Returns the largest RemainTime across all player slots, or 0 when there are none or none are
    /// positive.
    /// </summary>
    public int getAllCompleteRemainTime()
    {
        int remaindTime = 0;
        foreach (var pair in _fuseSlotDatas)
        {
            int curRemaind = pair.Value.RemainTime;
            if (curRemaind > remaindTime)
            {
                remaindTime = curRemaind;
            }
        }

        return remaindTime;
    }


    //-------------------------------------------------------------------------------
    // Realtime Data
    //-------------------------------------------------------------------------------
    public override void SetCacheData(object userData)
    {
        var main = ObjectConvert.toDictionary(userData);
        // An empty push returns without rescheduling or saving.
        if (DictionaryConvert.isEmpty(main))
            return;

        {
            object speedUpCountObj;
            // The count is updated only when the push carries it, and it is written into _userData
            // as well as into the property.
            if(main.TryGetValue("speedUpCount", out speedUpCountObj))
            {
                _userData["speedUpCount"] = speedUpCountObj;
                speedUpCount = ObjectConvert.toInt(speedUpCountObj, 0);
            }
        }

        var bulidData = DictionaryConvert.dictionaryValue(main, "main");
        var userBuilding = DictionaryConvert.dictionaryValue(_userData, "main");

        foreach (var item in bulidData)
        {
            var subKey = item.Key;
            var subValue = ObjectConvert.toDictionary(item.Value);

            // The push is expected to hold only slot ids already loaded by OnLoadUserData, because
            // GetCacheData returns null for any other id.
            var comData = GetCacheData(ObjectConvert.toInt(subKey));
            comData.ReloadData(subValue);
            // Assigned by key, so slots in the push overwrite their stored entry and slots left
            // out keep theirs.
            userBuilding[subKey] = comData.Data;
            
            // Posts one DataReload per pushed slot, with that slot's data as the payload.
            NotificationCenter.Default.Post(FuseSlotNotification.DataReload, null, comData);
        }

        // Schedule complex local push
        SingletonData<NotificationManager>.Instance.ScheduleFuseComplete();

        // Saves once, after every pushed slot is merged and the push is scheduled.
        SaveUserData();
    }
    //-------------------------------------------------------------------------------
    // Web Param
    //-------------------------------------------------------------------------------
    // add complex
    public ServerErrorCode WebAddComplex(int complexId)
    {
        // Checks a free slot first and the cost second. NO_ERROR only means the request was sent;
        // the outcome arrives through AddComplexResult.
        ComplexConfig complexConfig = DataHandler<ComplexDataHandler>.Instance.GetConfigData(complexId);
        
        bool isEmpty = isAnyEmptySlot();
        if (!isEmpty)
            return ServerErrorCode.FUSESlOT_INSUFFICIENT;

        int costId = complexConfig.CostId;
        List<ObjectKeyCount> costList = ConfigHandler<CostDataHandler>.Instance.GetCostList(costId);
        ServerErrorCode code = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costList);
        if (code != ServerErrorCode.NO_ERROR)
            return ServerErrorCode.COMPLEX_NOT_ENOUGH;
        
        var reqAddCom = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleFuseSlot, WebSocketActionAddComplex, WebAddComplexHandler);
        reqAddCom.SetParams("complexId", complexId);       
        reqAddCom.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    void WebAddComplexHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // Changed objects are applied only on success, but the result is posted in every case, so
        // listeners must check response.ErrorCode.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var main = ObjectConvert.toDictionary(response.Data);
            var changeObject = DictionaryConvert.dictionaryValue(main, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }
        NotificationCenter.Default.Post(FuseSlotNotification.AddComplexResult, request, response);     
    }

    // collect complex
    public ServerErrorCode WebCollectComplex(int slotId)
    {
        var storageData = DataHandler<StorageDataHandler>.Instance.GetCacheData(StorageType.FIRE);
        // Collecting is refused while FIRE storage is full. Example: RealCurrent 100 with Limit
        // 100 returns STORAGE_REACH_LIMIT and sends no request.
        if (storageData.RealCurrent >= storageData.Limit)
            return ServerErrorCode.STORAGE_REACH_LIMIT;

        var request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleFuseSlot, WebSocketActionCollectComplex, WebCollectComplexHandler);
        request.SetParams("fuseSlotId", slotId);
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    void WebCollectComplexHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var main = ObjectConvert.toDictionary(response.Data);
            var changeObject = DictionaryConvert.dictionaryValue(main, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }
        NotificationCenter.Default.Post(FuseSlotNotification.CollectComplexResult, request, response);
    }
  

    // unlock slot
    public ServerErrorCode WebUnlockSlot(int slotId)
    {        
        var fuseSlotConfig = GetConfigData(slotId);
        int costId = fuseSlotConfig.UnlockCostId;
        List<ObjectKeyCount> costList = ConfigHandler<CostDataHandler>.Instance.GetCostList(costId);
        ServerErrorCode code = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costList);
        if (code != ServerErrorCode.NO_ERROR)
            return code;

        var request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleFuseSlot, WebSocketActionUnlockSlot, WebUnlockSlotHandler);
        request.SetParams("fuseSlotId", slotId);
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    void WebUnlockSlotHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var main = ObjectConvert.toDictionary(response.Data);
            var changeObject = DictionaryConvert.dictionaryValue(main, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            // The slot id is read back from the request params set in WebUnlockSlot, and the cost
            // comes from config rather than from the response.
            int fuseSlotId = DictionaryConvert.intValue(request.Params, "fuseSlotId");
            var fuseSlotConfig = GetConfigData(fuseSlotId);
            int costId = fuseSlotConfig.UnlockCostId;
            var costField = ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(costId);

            // Only the first cost entry is logged.
            if (costField.Count > 0)
            {
                var costKeyCount = costField[0];
                DataHandler<StatisticDataHandler>.Instance.LogFuseSlotSpendVirtualCurrencyEvent(fuseSlotId, costKeyCount.Key, costKeyCount.Count);
            }
        }
        NotificationCenter.Default.Post(FuseSlotNotification.UnlockFuseSlotResult, request, response);
    }


    /// <summary>
    /// The speed-up cost comes from the slot's current data, and key is sent to the server as
    /// "speedUpType".
    /// </summary>
    public ServerErrorCode WebSpeedUpFuse(int slotId, string key)
    {
        FuseSlotData fuseSlotData = GetCacheData(slotId);
        ObjectKeyCount costData = fuseSlotData.SpeedUpCostData; 
        ServerErrorCode code = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costData);
        if (code != ServerErrorCode.NO_ERROR)
            return code;

        var request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleFuseSlot, WebSocketActionSpeedUpFuse, WebSpeedUpFuseHandler);
        request.SetParams("fuseSlotId", slotId);

        request.SetParams("speedUpType", key);
        // The cost count travels on the request so the handler can log the amount charged when the
        // request was sent.
        request.userData = costData.Count;
        
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Runs the same local cost check as WebSpeedUpFuse without sending a request.
    /// </summary>
    public ServerErrorCode WebCheckSpeedUpTicket(int slotId, string key)
    {
        FuseSlotData fuseSlotData = GetCacheData(slotId);
        ObjectKeyCount costData = fuseSlotData.SpeedUpCostData;
        ServerErrorCode code = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costData);
        if (code != ServerErrorCode.NO_ERROR)
            return code;

        return ServerErrorCode.NO_ERROR;
    }

    void WebSpeedUpFuseHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var main = ObjectConvert.toDictionary(response.Data);
            var changeObject = DictionaryConvert.dictionaryValue(main, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            string speedUpType = DictionaryConvert.stringValue(request.Params, "speedUpType");
            // Spend is logged only for the "isUsingDollar" speed-up type, using the count stored
            // at send time.
            if (speedUpType == "isUsingDollar")           
            {
                var costDiamond = ObjectConvert.toLong(request.userData, 0);
                DataHandler<StatisticDataHandler>.Instance.LogSpendVirtualCurrencyEvent("speed_fuse_slot", "resourceDollar", costDiamond);
            }
        }
        NotificationCenter.Default.Post(FuseSlotNotification.SpeedUpFuseResult, request, response);
    }

}
