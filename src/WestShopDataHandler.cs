/*
 * Tracks the west shop: its slot contents, its refresh deadline, and the protobuf config that maps
 * slots to rewards and costs. User data yields per-slot WestShopData plus refresh time, count,
 * group and set ids. Loading arms a timer that requests a time-based refresh once the deadline
 * passes. Refresh and buy go over the WebSocket module "WestShop", and their handlers apply
 * changeObject, log spending and post WestShopNotification results. Server pushes through
 * SetCacheData overwrite top-level fields, reload the changed slots and announce a newer refresh
 * time.
 */
using System;
using System.Collections.Generic;
using GameLib;
using GameLib.ResourcesManager;
using GameLib.DataCache;
using GameLib.DataValidate;
using GameLib.MemoryCache;
using GameLib.Http;
using GameLib.NotificationCenter;
using GameHTTP;
using Google.Protobuf.Collections;

/// <summary>
/// 用户数据配置
/// </summary>
sealed class WestShopDataHandler: DataHandler<WestShopDataHandler>
{
    #region Web Function

    public const string WebSocketModuleWestShop = "WestShop";

    public const string WebSocketActionRefresh = "refresh";
    public const string WebSocketActionBuy = "buy";

    /// <summary>
    /// UserDefaults key that holds the last refresh time stored; the RefreshTime setter compares
    /// against it.
    /// </summary>
    public const string refreshWestShopTimeIndex = "refreshWestShopTimeIndex";//刷新的时间戳
    /// <summary>
    /// UserDefaults flag that is set to true whenever a refresh time arrives that differs from the
    /// stored one.
    /// </summary>
    public const string wasRefreshWestShop = "wasRefreshWestShop"; // 是否刷新过西部小店
    /// <summary>
    /// Refresh type strings sent as the type parameter. Only resource refreshes check and log a
    /// cost.
    /// </summary>
    public const string refreshByTime = "time";
    public const string refreshByAd = "ad";
    public const string refreshByResource = "resource";

    /// <summary>
    /// Upper bound on consecutive WEST_SHOP_CAN_NOT_REFRESH replies that re-arm the refresh timer;
    /// a successful refresh resets the count.
    /// </summary>
    public const int RefreshRequestCount = 10000;

    #endregion

    #region Data Fields
    #region Private Fields
    private WestShopConfigRoot _configRoot;
    private List<WestShopConfig> _westShopConfigList;
    private Dictionary<int, WestShopData> _westShopDatas;
    /// <summary>
    /// Public, and reset to 0 here only after each buy response.
    /// </summary>
    public int SeeAdWestShopDataId;

    /// <summary>
    /// Server refresh deadline on the same scale as NTPManger.Instance.time. A value of 0 leaves
    /// the refresh timer unarmed.
    /// </summary>
    private int _refreshTime;

    // 刷新请求index
    int refreshRequestIndex = 0;
    #endregion Private Fields
    #endregion

    /// <summary>
    /// Builds a new list on every read. Adding or removing list entries does not touch the cache,
    /// and each read allocates.
    /// </summary>
    public List<WestShopData> westShopDatas
    {
        get
        {
            return DictionaryConvert.getValuesList(_westShopDatas);
        }
    }

    public int RefreshTime
    {
        get
        {
            return _refreshTime;
        }
        set
        {
            // Acts only on a change. When the value also differs from the one in UserDefaults, it
            // stores the value and raises the refreshed flag. Example: stored 500, new 800 stores
            // 800 and sets the flag; after a restart, setting 800 finds 800 stored and leaves the
            // flag alone.
            if (_refreshTime != value)
            {
                //服务器过了刷新时间，使有新数据，这个判断放这里解决西部小店时间是UI瞬间倒退的问题
                int timeIndex = Common.IntegerFromUserDefaults(refreshWestShopTimeIndex);
                if (timeIndex != value)
                {
                    Common.SetIntegerToUserDefaults(value, refreshWestShopTimeIndex);
                    Common.SetBoolToUserDefaults(true, wasRefreshWestShop);
                }

                _refreshTime = value;
            }
        }
    }

    public int RefreshCostId
    {
        get;
        private set;
    }

    public int remainRefreshTime
    {
        get
        {
            // Clamped at zero. Example: a deadline of 1000 gives 60 at time 940 and 0 at time
            // 1200.
            return UnityEngine.Mathf.Max(0, _refreshTime - NTPManger.Instance.time);
        }
    }

    public int RefreshCount
    {
        get;
        private set;
    }

    public int GroupId
    {
        get;
        private set;
    }

    public int SetId
    {
        get;
        private set;
    }

    protected override void OnInit()
	{
        _westShopConfigList = new List<WestShopConfig>();
        _westShopDatas = new Dictionary<int,WestShopData>();

        // Set alongside the .bytes path; OnLoadConfig parses the asset's raw bytes as protobuf.
        isProtobuf = true;

		_configRelativeURL = "westShop.bytes";
		_tableName = "westShop";
	}

    public override void CleanCacheData()
    {
        // Resets the retry counter and the slot cache but leaves the refresh timer and the other
        // user fields as they are.
        refreshRequestIndex = 0;
        _westShopDatas.Clear();
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // The slot lookups below read their pools from this parsed root.
        _configRoot = WestShopConfigRoot.Parser.ParseFrom(textAsset.bytes);

        _westShopConfigList.Clear();
        foreach (KeyValuePair<int, WestShopConfig> pair in _configRoot.Config)
        {
            _westShopConfigList.Add(pair.Value);
        }

        // Rebuilt and sorted by Id on each load, so the list order does not depend on the map's
        // enumeration.
        _westShopConfigList.Sort((WestShopConfig x, WestShopConfig y) =>
            {
                return x.Id.CompareTo(y.Id);
            });

        RefreshCostId = _configRoot.RefreshCostId;
    }

	protected override void OnLoadUserData()
	{
        // Cleared first because the loop uses Add, which throws on a key that is already present.
        _westShopDatas.Clear();

        // Reads the refresh time and ids and re-arms the timer before the slots are built.
        ReloadUserOtherData();

        Dictionary<string, object> userMain = DictionaryConvert.dictionaryValue(_userData, "main");
        foreach (KeyValuePair<string, object> pair in userMain)
        {
            WestShopData data = new WestShopData();
            _westShopDatas.Add(ObjectConvert.toInt(pair.Key), data);
            data.ReloadData(ObjectConvert.toDictionary(pair.Value));
        }
	}

    private void ReloadUserOtherData()
    {
        RefreshTime = DictionaryConvert.intValue(_userData, "refreshTime");
        RefreshCount = DictionaryConvert.intValue(_userData, "refreshCount");
        GroupId = DictionaryConvert.intValue(_userData, "groupId");
        SetId = DictionaryConvert.intValue(_userData, "setId");

        ReloadRefreshTimer();
    }

    private void ReloadRefreshTimer()
    {
        // Removing any existing registration first keeps repeated reloads from stacking timers for
        // this callback.
        SingletonData<TimerManager>.Instance.Remove(refreshRefreshTime);
        // Nothing is scheduled without a deadline. An overdue deadline is scheduled with 1 in
        // place of the remaining time, so the refresh still fires.
        if (_refreshTime > 0)
        {
            if (remainRefreshTime > 0)
            {
                SingletonData<TimerManager>.Instance.Add(remainRefreshTime, 1, refreshRefreshTime);
            }
            else
            {
                SingletonData<TimerManager>.Instance.Add(1, 1, refreshRefreshTime);
            }
        }
    }

    private void refreshRefreshTime(object param = null)
    {
        // Timer callback; it always requests a time-type refresh, which skips the cost check.
        WebRefresh(refreshByTime);
    }

    ~WestShopDataHandler()
    {
        // Unregisters the refresh callback from TimerManager when the handler is finalized.
        SingletonData<TimerManager>.Instance.Remove(refreshRefreshTime);
    }

    public WestShopData GetCacheData(int slotId)
    {
        return DictionaryConvert.objectValue(_westShopDatas, slotId);
    }

    /// <summary>
    /// A backupObjectId of 0 selects the slot's own object:
    /// SiftPool[SetId].Groups[GroupId].Objects[slotId] gives an ObjectId whose ObjectPool entry
    /// holds the reward. Any other value reads SiftPool[SetId].BackupPool directly. GetCostId and
    /// GetCanBuyByAds follow the same path.
    /// </summary>
    public int GetRewardId(int slotId, int backupObjectId)
    {
        if (backupObjectId == 0)
        {
            int objId = MapFieldConvert.objectValue(MapFieldConvert.objectValue(MapFieldConvert.objectValue(_configRoot.SiftPool, SetId).Groups, GroupId).Objects, slotId).ObjectId;
            return MapFieldConvert.objectValue(_configRoot.ObjectPool, objId).RewardId;
        }

        return MapFieldConvert.objectValue(MapFieldConvert.objectValue(_configRoot.SiftPool, SetId).BackupPool, backupObjectId).RewardId;
    }

    public int GetCostId(int slotId, int backupObjectId)
    {
        if (backupObjectId == 0)
        {
            int objId = MapFieldConvert.objectValue(MapFieldConvert.objectValue(MapFieldConvert.objectValue(_configRoot.SiftPool, SetId).Groups, GroupId).Objects, slotId).ObjectId;
            return MapFieldConvert.objectValue(_configRoot.ObjectPool, objId).CostId;
        }

        return MapFieldConvert.objectValue(MapFieldConvert.objectValue(_configRoot.SiftPool, SetId).BackupPool, backupObjectId).CostId;
    }

    public bool GetCanBuyByAds(int slotId, int backupObjectId)
    {
        if (backupObjectId == 0)
        {
            return MapFieldConvert.objectValue(MapFieldConvert.objectValue(MapFieldConvert.objectValue(_configRoot.SiftPool, SetId).Groups, GroupId).Objects, slotId).CanBuyByAds;
        }

        return MapFieldConvert.objectValue(MapFieldConvert.objectValue(_configRoot.SiftPool, SetId).BackupPool, backupObjectId).CanBuyByAds;
    }

    /// <summary>
    /// Returns true at the first unbought slot whose cost is affordable. Returns false when every
    /// slot is bought or unaffordable, or when there are no slots.
    /// </summary>
    public bool CheckCanBuy()
    {
        foreach(WestShopData data in westShopDatas)
        {
            ServerErrorCode code = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(data.CostId);
            if (!data.Bought && code == ServerErrorCode.NO_ERROR)
            {
                return true;
            }
        }

        return false;
    }

	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> changeData = ObjectConvert.toDictionary(userData);

		if (DictionaryConvert.isEmpty(changeData))
        {
			return;
        }

		Dictionary<string, object> changeDataMain = DictionaryConvert.dictionaryValue(changeData, "main");
		Dictionary<string, object> userDataMain = DictionaryConvert.dictionaryValue(_userData, "main");

        // Every top-level key except main overwrites _userData, so ReloadUserOtherData below sees
        // the new refresh time and ids.
        foreach (KeyValuePair<string, object> pair in changeData)
        {
            // 不是Main的数据直接覆盖
            if (pair.Key == "main")
            {
                continue;
            }

            _userData[pair.Key] = pair.Value;
        }

        // Checked before ReloadUserOtherData, which overwrites RefreshTime; a check made
        // afterwards would find the two values equal. Example: current 1000 with incoming 1600
        // sets the flag, while incoming 1000 or a missing key does not.
        bool hasNewRefreshTime = false;
        object refreshTime;
        if (changeData.TryGetValue("refreshTime", out refreshTime))
        {
            if (DictionaryConvert.intValue(changeData, "refreshTime") > RefreshTime)
            {
                hasNewRefreshTime = true;
            }
        }

        ReloadUserOtherData();

        if (!DictionaryConvert.isEmpty(changeDataMain))
        {
            foreach (KeyValuePair<string, object> pair in changeDataMain)
            {
                string key = pair.Key;
                Dictionary<string, object> data = ObjectConvert.toDictionary(pair.Value);

                // Each changed slot reloads its cached object. The object's Data is written back
                // into _userData main for SaveUserData, and DataReload is posted with the object.
                WestShopData cacheData = GetCacheData(ObjectConvert.toInt(key));
                cacheData.ReloadData(data);
                userDataMain[key] = cacheData.Data;

                NotificationCenter.Default.Post(WestShopNotification.DataReload, null, cacheData);
            }
        }

        // Posted after the slot updates, so listeners see the new slots.
        if (hasNewRefreshTime)
        {
            NotificationCenter.Default.Post(WestShopNotification.WestShopRefreshDataReload);
        }
		SaveUserData();
	}
	
	#region Function

    /// <summary>
    /// 请求刷新
    /// </summary>
    public ServerErrorCode WebRefresh(string refreshType = refreshByTime)
    {
        // Only resource refreshes check the refresh cost; time and ad refreshes are sent without a
        // check.
        ServerErrorCode status = ServerErrorCode.NO_ERROR;

        // 图钉免费
        if (refreshType == refreshByResource)
        {
            status = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(RefreshCostId);
        }

        if (status != ServerErrorCode.NO_ERROR)
        {
            return status;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleWestShop, WebSocketActionRefresh, WebRefreshHandler);
        // The request shows no activity indicator and no error popup; the handler deals with error
        // codes itself.
        request.IndicatorType = ActivityIndicatorType.None;
        request.PopupType = ErrorPopupType.None;
        request.SetParams("type", refreshType);
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

	private void WebRefreshHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			// update common object data
			Dictionary<string, object> json = ObjectConvert.toDictionary(response.Data);
            
			Dictionary<string, object> changeDict = DictionaryConvert.dictionaryValue(json, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeDict);

            // Success resets the retry counter, so later refusals get the full allowance again.
            refreshRequestIndex = 0;
            Dictionary<string, object> redisData = DictionaryConvert.dictionaryValue(json, "redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
            // The type is read back from the request params to decide whether spending is logged.
            string refreshType = DictionaryConvert.stringValue(request.Params, "type");
            // 打点洗牌花费
            if (refreshType == refreshByResource)
            {
                // Only the first cost entry of RefreshCostId is logged.
                ObjectKeyCount objectKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(RefreshCostId);
                DataHandler<StatisticDataHandler>.Instance.LogSpendVirtualCurrencyEvent("west_shop_refresh", objectKeyCount.Key, objectKeyCount.Count);
            }
		}
        else if (response.ErrorCode == ServerErrorCode.WEST_SHOP_CAN_NOT_REFRESH)
        {
            // The server refused the refresh for now. The timer is re-armed until
            // RefreshRequestCount consecutive refusals; it fires after the remaining time, or
            // after 1 if the deadline is overdue.
            refreshRequestIndex++;
            if (refreshRequestIndex < RefreshRequestCount)
            {
                ReloadRefreshTimer();
            }
        }
        else if (response.ErrorCode != ServerErrorCode.REQUEST_CLEAN_ONRELOAD)
        {
            // REQUEST_CLEAN_ONRELOAD passes silently; any other error opens a popup with the
            // Restart option.
            request.ShowErrorWindow(response.ErrorCode, ErrorPopupType.Restart);
        }

        // Posted for every outcome.
        NotificationCenter.Default.Post(WestShopNotification.RefreshResult, request, response);
	}

    /// <summary>
    /// 请求购买
    /// </summary>
    public ServerErrorCode WebBuy(int slotId, int costId, ObjectConfig rewardObj, bool buyByAds = false)
    {
        ServerErrorCode status = ServerErrorCode.NO_ERROR;
        // Ad purchases skip the cost check.
        if (!buyByAds)
        {
            status = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costId);
            if (status != ServerErrorCode.NO_ERROR)
            {
                return status;
            }
        }

        // Armor, weapon and material rewards check their own storage; other types skip the storage
        // check.
        if (rewardObj.Type == "armor")
        {
            status = DataHandler<StorageDataHandler>.Instance.isStorageFull(GameDefine.ObjectItemHeightType.STORAGE_ARMOR);
        }
        else if (rewardObj.Type == "weapon")
        {
            status = DataHandler<StorageDataHandler>.Instance.isStorageFull(GameDefine.ObjectItemHeightType.STORAGE_WEAPON);
        }
        else if (rewardObj.Type == "material")
        {
            status = DataHandler<StorageDataHandler>.Instance.isStorageFull(GameDefine.ObjectItemHeightType.STORAGE_OBJECT);
        }

        if (status != ServerErrorCode.NO_ERROR)
        {
            return status;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleWestShop, WebSocketActionBuy, WebBuyHandler);
        request.SetParams("slotId", slotId);
        request.SetParams("buyByAds", buyByAds ? 1 : 0);
        // The cost id travels with the request so the handler can look it up for logging.
        request.userData = costId;
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    private void WebBuyHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            // update common object data
            Dictionary<string, object> json = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeDict = DictionaryConvert.dictionaryValue(json, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeDict);

            int withAdParam = DictionaryConvert.intValue(request.Params, "buyByAds");
            // Only paid purchases are logged, using the first cost entry and the slot's RewardId;
            // a cost with no entries logs nothing.
            if (withAdParam == 0) // 不是免费
            {
                int slotId = DictionaryConvert.intValue(request.Params, "slotId");
                WestShopData data = GetCacheData(slotId);
                int costId = ObjectConvert.toInt(request.userData);
                RepeatedField<ObjectKeyCount> costData = ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(costId);
                if (costData.Count > 0)
                {
                    ObjectKeyCount objectKeyCount = costData[0];
                    int outputId = data.RewardId;
                    DataHandler<StatisticDataHandler>.Instance.LogWestShopSpendVirtualCurrencyEvent(outputId, objectKeyCount.Key, objectKeyCount.Count);
                }
            }
        }

        NotificationCenter.Default.Post(WestShopNotification.BuyResult, request, response);

        // Cleared after every buy response, whether it succeeded or not.
        SeeAdWestShopDataId = 0;
    }

	#endregion

}
