/*
 * Holds the player's order state. OnLoadConfig parses the protobuf order config and creates the
 * reward box data. OnLoadUserData then builds one OrderData for each configured order id and
 * applies the saved "main" and "rewardBox" sections over them, so the config must be loaded first.
 * SetCacheData merges server pushes into that state, saves it and posts reload notifications. Each
 * order's chosen count index is stored in PlayerPrefs and resolved against the multigroup count
 * list for the player's level band. WebCompleteTrade checks the order locally before sending a
 * websocket request, and WebCompleteTradeHandler applies the server's changed objects and posts
 * the result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using PurchaseSDK.Common;
using GameHTTP;
using GameLib.NotificationCenter;
using ImperialDefault.Configs;

public class OrderDataHandler : DataHandler<OrderDataHandler>
{
    public const string WebSocketModuleOrder = "Order";
    public const string WebSocketActionCompleteOrder = "complete";

    /// <summary>
    /// Format key for each order's stored select index; the order id fills the placeholder.
    /// SetSelectAll, GetSelectIndex and SaveSelectOrderCountIndex all build the key this way.
    /// </summary>
    public const string SelectOrderCountKey = "SelectOrderCount{0}";
    public const string SetSelectAllKey = "SetSelectAllKey";

    public const long AllSelectCount = 0;
    /// <summary>
    /// Largest select index GetSelectIndex returns, and the index SetSelectAll writes for every
    /// order.
    /// </summary>
    public const int AllSelectIndex = 2;

    /// <summary>
    /// OnLoadConfig sets this to the minimum level of the first multigroup band whose last count is
    /// 0. It stays 0 when no band qualifies.
    /// </summary>
    public int AllSelectUserLevel = 0;

    private OrderConfigRoot _configRoot;
    private Dictionary<int, OrderData> _oreTradeDatas;
    private RewardBoxData _rewardBoxData;
    /// <summary>
    /// Bit flags combined by addWebStatus, removeWebStatus and checkWebStatus; OnInit and
    /// CleanCacheData reset it to None.
    /// </summary>
    private OrderWebStatus _webStatus;

    public List<int> CompleteRewardIds = new List<int>();

    public OrderDataHandler()
    {
    }

    public RewardBoxData RewardBoxData
    {
        get { return _rewardBoxData; }
    }

    public long PointsCount
    {
        // These reward box accessors read _rewardBoxData, which exists only after OnLoadConfig has
        // run.
        get { return _rewardBoxData.PointData.count; }
    }

    public int CostPoints
    {
        get { return _rewardBoxData.CostPoints; }
    }

    public int OriginalCostPoints
    {
        get { return _rewardBoxData.OriginalCostPoints; }
    }

    public int RewardId
    {
        get { return _rewardBoxData.RewardId; }
    }

    protected override void OnInit()
    {
        _oreTradeDatas = new Dictionary<int, OrderData>();
        isProtobuf = true;
        _configRelativeURL = "order.bytes";
        _tableName = "order";

        _webStatus = OrderWebStatus.None;
    }

    public override void CleanCacheData()
    {
        _webStatus = OrderWebStatus.None;
        // Along with the status flags, clears the cached "orderPoint" object data kept by
        // ObjectDataHandler.
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByKey("orderPoint");
    }

    public void addWebStatus(OrderWebStatus webStatus)
    {
        _webStatus |= webStatus;
    }

    public void removeWebStatus(OrderWebStatus webStatus)
    {
        _webStatus &= ~webStatus;
    }

    public bool checkWebStatus(OrderWebStatus webStatus)
    {
        // True if any of the given flags is set, not only if all are. For example, checking A|B
        // while only A is set returns true.
        return (_webStatus & webStatus) != OrderWebStatus.None;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = OrderConfigRoot.Parser.ParseFrom(textAsset.bytes);
        
        _rewardBoxData = new RewardBoxData();
        _rewardBoxData.Config = _configRoot.RewardBox;

        // Computed here because it depends only on the config, so it is refreshed on each config
        // load.
        AllSelectUserLevel = GetSellAllMultigroupOrderUserLevel();
    }

    protected override void OnLoadUserData()
    {
        // Cleared first because Dictionary.Add below throws on a duplicate key when user data is
        // reloaded.
        _oreTradeDatas.Clear();

        MapField<int, OrderConfig> configs = _configRoot.Config;
        foreach ( KeyValuePair<int, OrderConfig> kvp in configs )
        {
            OrderData oreTradeData = new OrderData();
            _oreTradeDatas.Add(kvp.Key, oreTradeData);
            // Every configured order starts with data holding only its id, so orders missing from
            // the save still have an entry.
            Dictionary<string, object> oreTradeDataDic = new Dictionary<string, object>();
            oreTradeDataDic.Add("id", kvp.Key);
            oreTradeData.ReloadData(oreTradeDataDic);
            oreTradeData.ReloadUnlockData();
        }

        Dictionary<string, object> mainDatas = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
        if ( !DictionaryConvert.isEmpty(mainDatas) )
        {
            foreach ( KeyValuePair<string, object> kvp in mainDatas )
            {
                int id = ObjectConvert.toInt(kvp.Key);
                // Reuses the default entry created above; an id present in saved data but not in
                // the config gives null here and is skipped.
                OrderData oreTradeData = DictionaryConvert.objectValue<int, OrderData>(_oreTradeDatas, id);
                if ( oreTradeData == null )
                {
                    continue;
                }
                _oreTradeDatas[ObjectConvert.toInt(kvp.Key)] = oreTradeData;
                oreTradeData.ReloadData(ObjectConvert.toDictionary(kvp.Value));
            }
        }

        // Reward box data is reloaded from the "rewardBox" section even when "main" is empty.
        _rewardBoxData.ReloadData(DictionaryConvert.dictionaryValue<string, object>(_userData, "rewardBox"));
    }

    public OrderConfig GetCacheConfig(int oreId)
    {
        return MapFieldConvert.objectValue(_configRoot.Config, oreId);
    }

    public OrderData GetCacheData(int oreId)
    {
        return DictionaryConvert.objectValue(_oreTradeDatas, oreId);
    }

    public List<long> GetMultigroupOrderList()
    {
        int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
        foreach ( var it in _configRoot.MultigroupOrder )
        {
            // Band bounds are inclusive, and the first matching band wins. For example, level 10
            // matches a 5..15 band. With no match the method returns an empty list.
            if ( userLevel >= it.Value.MinLevel && userLevel <= it.Value.MaxLevel )
            {
                return RepeatedFieldConvert.toList<long>(it.Value.Count);
            }
        }
        return new List<long>();
    }

    public int GetSellAllMultigroupOrderUserLevel()
    {
        foreach ( var it in _configRoot.MultigroupOrder )
        {
            List<long> arr = RepeatedFieldConvert.toList<long>(it.Value.Count);
            long lastValue = ListConvert.objectValue<long>(arr, arr.Count - 1);
            // A trailing 0 count marks the band that offers selling all, so the result is the
            // lowest level where that option appears.
            if ( lastValue == 0 )
            {
                return it.Value.MinLevel;
            }
        }
        return 0;
    }

    public void SetSelectAll()
    {
        int isSetSelectAll = PlayerPrefs.GetInt(SetSelectAllKey);
        // Runs once per device: after the first pass the flag is 1 and stored indices are left as
        // they are.
        if (isSetSelectAll == 1)
        {
            return;
        }

        foreach (KeyValuePair<int, OrderData> kvp in _oreTradeDatas)
        {
            string key = string.Format(SelectOrderCountKey, kvp.Value.Id);
            PlayerPrefs.SetInt(key, AllSelectIndex);
        }
        PlayerPrefs.SetInt(SetSelectAllKey, 1);
        PlayerPrefs.Save();
    }

    public long GetSelectCount(int index)
    {
        List<long> arr = GetMultigroupOrderList();
        // An index beyond the band's list falls back to 0. For example, index 5 with three counts
        // returns arr[0].
        if (index >= arr.Count)
        {
            index = 0;
        }
        return arr[index];
    }

    public int GetSelectIndex(int id)
    {
        string key = string.Format(SelectOrderCountKey, id);
        int selectIndex = PlayerPrefs.GetInt(key);
        // An unset key reads as 0 from PlayerPrefs. Stored values above AllSelectIndex are clamped
        // to it, so 4 becomes 2.
        return selectIndex > AllSelectIndex ? AllSelectIndex : selectIndex;
    }

    public void SaveSelectOrderCountIndex(int id, int index)
    {
        string key = string.Format(SelectOrderCountKey, id);
        PlayerPrefs.SetInt(key, index);
        PlayerPrefs.Save();
    }

    public List<OrderData> GetOrderDatas ()
    {
        List<OrderData> oreTradeDatas = DictionaryConvert.getValuesList(_oreTradeDatas);
        // Orders sort by unlock level ascending, and ties are broken by id.
        oreTradeDatas.Sort( delegate(OrderData x, OrderData y) {
            int cmpUnlockLevel = x.UnlockLevel.CompareTo(y.UnlockLevel);
            if ( cmpUnlockLevel == 0 )
            {
                return x.Id.CompareTo(y.Id);
            }
            return x.UnlockLevel.CompareTo(y.UnlockLevel);
        });
        return oreTradeDatas;
    }

    public List<UnitTradeRewardIdConfig> GetAllOreRewards()
    {
        return MapFieldConvert.getValuesList(_configRoot.UnitTradeRewardId);
    }

    public UnitTradeRewardIdConfig GetOreRewardId(int oreId)
    {
        return MapFieldConvert.objectValue(_configRoot.UnitTradeRewardId, oreId);
    }

    public UserLevelModulusConfig GetUserLevelModulus(int userLevel)
    {
        return MapFieldConvert.objectValue(_configRoot.UserLevelModulus, userLevel);
    }

    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> data = ObjectConvert.toDictionary(userData);
        if ( DictionaryConvert.isEmpty(data) )
        {
            return;
        }

        // The first non-empty push replaces the user data and rebuilds everything. Later pushes
        // merge only the orders present in "main".
        if ( DictionaryConvert.isEmpty(_userData) )
        {
            _userData = data;
            OnLoadUserData();
        }
        else
        {
            Dictionary<string, object> mainDatas = DictionaryConvert.dictionaryValue<string, object>(data, "main");
            Dictionary<string, object> userMainDatas = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
            if ( !DictionaryConvert.isEmpty(mainDatas) )
            {
                foreach ( KeyValuePair<string, object> kvp in mainDatas )
                {
                    string key = kvp.Key;
                    Dictionary<string, object> orderData = ObjectConvert.toDictionary(kvp.Value);
                    OrderData oreTradeData = GetCacheData(ObjectConvert.toInt(key));
                    // Each pushed order reloads its cached OrderData and writes the result back
                    // into the stored "main" map, so SaveUserData persists the merged state. One
                    // notification is posted per order.
                    oreTradeData.ReloadData(orderData);
                    userMainDatas[key] = oreTradeData.Data;
                    NotificationCenter.Default.Post("OrderSingleDataReload", null, oreTradeData);
                }
            }
            // The reward box is reloaded from the pushed "rewardBox" on every merge, even if that
            // section is absent.
            _rewardBoxData.ReloadData(DictionaryConvert.dictionaryValue<string, object>(data, "rewardBox"));
            _userData["rewardBox"] = _rewardBoxData.Data;
        }
        SaveUserData();
        NotificationCenter.Default.Post("OrderDataReload", null, null);
    }

    /// <summary>
    /// Scales the base reward list of the order's ore by count and the level modulus. Only
    /// "resourceExp" and "resourceGold" are multiplied by ceil(count × modulus); other rewards keep
    /// their base count. For example, gold base 10, count 3 and modulus 1.5 give 10 × ceil(4.5) =
    /// 50.
    /// </summary>
    private List<ObjectKeyCount> GetSectionOrderIdRewards (int orderId, int sectionId, int userLevel, long count)
    {
        OrderData order = GetCacheData(orderId);
        UnitTradeRewardIdConfig oreRewardId = GetOreRewardId(order.OreId);
        UserLevelModulusConfig userLevelModulus = GetUserLevelModulus(userLevel);
        List<ObjectKeyCount> rewards = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(oreRewardId.RewardId);
        List<ObjectKeyCount> ret = new List<ObjectKeyCount>();
        foreach ( ObjectKeyCount reward in rewards )
        {
            long curCount = reward.Count;
            if ( reward.Key == "resourceExp" )
            {
                curCount *= Mathl.CeilToLong(count * userLevelModulus.ResourceExp);
            }
            else if ( reward.Key == "resourceGold" )
            {
                curCount *= Mathl.CeilToLong(count * userLevelModulus.ResourceGold);
            }
                
            ObjectKeyCount r = new ObjectKeyCount(reward.Key, curCount);
            ret.Add(r);
        }


        // Order points are appended last. With RewardPoints 4, count 3 and modulus 0.5, the value
        // is 4 × ceil(1.5) = 8.
        long orderPointCount = oreRewardId.RewardPoints * Mathl.CeilToLong(count*userLevelModulus.RewardPoint);
        ObjectKeyCount orderPoint = new ObjectKeyCount("orderPoint", orderPointCount);

        ret.Add(orderPoint);

        return ret;
    }

    public ServerErrorCode WebCompleteTrade(int oreId)
    {
        OrderData orderData = GetCacheData(oreId);
        // A locked ore is rejected before resources are checked, so no request is sent.
        bool sysUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("ore", ObjectConvert.toString(oreId));
        if ( !sysUnlock )
        {
            return ServerErrorCode.ILLEGAL_TRADE_ID;
        }

        // The local resource check uses the order's multiplied request, matching the count sent
        // below.
        ServerErrorCode enoughCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(orderData.MultiplyRequest);
        if ( enoughCode != ServerErrorCode.NO_ERROR )
        {
            return enoughCode;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleOrder, WebSocketActionCompleteOrder, WebCompleteTradeHandler);
        request.SetParams("oreId", oreId);
        // The server receives the order's current select count, so the completion size follows the
        // player's stored choice.
        request.SetParams("completeCount", orderData.SelectCount);
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    private void WebCompleteTradeHandler (HTTPRequest request, HTTPMessage response)
    {
        // Cleared on every response, so a failed request leaves the list empty.
        CompleteRewardIds.Clear();
        if ( response.ErrorCode == ServerErrorCode.NO_ERROR )
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");

            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            List<object> rewardIds = DictionaryConvert.listValue<string, object>(data, "boxRewardId");
            foreach ( object rewardId in rewardIds )
            {
                int id = ObjectConvert.toInt(rewardId);
                // Zero ids in "boxRewardId" are dropped, so the list holds only real reward ids.
                if ( id != 0 )
                {
                    CompleteRewardIds.Add(id);
                }
            }

        }
        // Posted for success and failure alike; listeners read the error code from the response.
        NotificationCenter.Default.Post("CompleteOrderResult", request, response);
    }

}

/// <summary>
/// Notification name strings for order section events, kept in one place for posting and observing.
/// </summary>
public class OrderSectionNotification
{
    public const string DataReload = "OrderSectionDataReload";
    public const string OrderSectionRefreshDataReload = "OrderSectionRefreshDataReload";

    public const string SingleDataReload = "OrderSectionSingleDataReload";

    public const string CompleteTradeResult = "CompleteOrderSectionResult";
    public const string RefreshTradeResult = "RefreshOrderSectionResult";
    public const string DeleteTradeResult = "DeleteOrderSectionResult";
    public const string SpeedUpCooldownResult = "OrderSectionSpeedUpCooldownResult";

    public const string SuperTradeEndResult = "SuperOrderSectionEndResult";

    public const string UnlockOrderSectionResult = "UnlockOrderSectionResult";

    public const string RefreshTradeGroupResult = "RefreshTradeGroupResult";
}
