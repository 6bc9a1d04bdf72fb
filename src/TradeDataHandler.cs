/*
 * Keeps the client copy of trade and exchange orders. A protobuf config from trade.bytes defines
 * every trade slot and its per-level order and exchange pools, and saved user data fills one
 * TradeData per configured slot, so OnLoadConfig must run before OnLoadUserData. Queries filter
 * these slots by unlock state, by type ("trade" or "exchange") and by the exchange group's refresh
 * time from NTPManger. Server pushes arrive through SetCacheData, which updates slots, writes them
 * back into the saved dictionary and posts notifications, while completeTrade and refreshTrade
 * requests go out over the Trade web socket module and their handlers apply changed objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using Google.Protobuf;
using Google.Protobuf.Collections;
using TaldaDor;

public sealed class TradeDataHandler : DataHandler<TradeDataHandler>
{
    public const string WebSocketModuleTrade = "Trade";
    public const string WebSocketActionCompleteTrade = "completeTrade";
    public const string WebSocketActionRefreshTrade = "refreshTrade";
    /// <summary>
    /// Upper bound for refreshRequestIndex: a CANNOT_REFRESH reply restarts the group refresh timer
    /// only while the index is below this value.
    /// </summary>
    public const int RefreshRequestCount = 10000;

    public static int TradeCompleteCongratDescCount = 4;
    private TradeConfigRoot _configRoot;
    /// <summary>
    /// Holds one TradeData per key of the config's Config map, keyed by that trade id, and is
    /// rebuilt whole in OnLoadUserData.
    /// </summary>
    private ExtendDictionary<int, TradeData> _tradeDatas;
    private ExchangeGroupData _exchangeGroupData;
    //---------------------------------------------------------------------
    public TradeDataHandler() : base()
    {

    }
    //---------------------------------------------------------------------
    // 数据 打包之后的交易数据数组
    public TradeData[] TradeDatas {
        get {
            return _tradeDatas.ToValues;
        }
    }
    // 数据 交易所刷新数据
    public ExchangeGroupData exchangeGroupData {
        get {
            return _exchangeGroupData;
        }
    }

    // 属性 交易所下次刷新剩余时间
    public int exchangeGroupNextRemainTime {
        get {
            // Difference clamped at zero: with RefreshTime 1000 and NTP time 970 this gives 30,
            // and any time at or past 1000 gives 0, which is exactly when canExchangeGroupComplete
            // turns true.
            return Mathf.Max(0, exchangeGroupData.RefreshTime - NTPManger.Instance.time);
        }
    }
    // 属性 交易所下次是否可解锁
    public bool canExchangeGroupComplete {
        get {
            return NTPManger.Instance.time >= exchangeGroupData.RefreshTime;
        }
    }
    // 属性 交易所催促刷新下次刷新剩余时间
    public int exchangeGroupNextRefreshRemainTime {
        get {
            // Same clamp as above, but against TradeRefreshTime, which is a separate deadline from
            // RefreshTime.
            return Mathf.Max(0, exchangeGroupData.TradeRefreshTime - NTPManger.Instance.time);
        }
    }

    protected override void OnInit()
    {
        _tradeDatas = new ExtendDictionary<int, TradeData>();
        _exchangeGroupData = new ExchangeGroupData();
        this.isProtobuf = true;
        _configRelativeURL = "trade.bytes";
        _tableName = "trade";
    }

    // 通知 加载完成 加载配置 
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // The whole config is replaced on every load, and the pool entries are stamped right
        // after, before any pool lookup can read them.
        _configRoot = TradeConfigRoot.Parser.ParseFrom(textAsset.bytes);
        ReloadPoolConfig(_configRoot.OrderPools);
        ReloadPoolConfig(_configRoot.ExchangePools);
    }

    /// <summary>
    /// Copies each outer map key (the user level) into every pool entry under it, then lets the
    /// entry rebuild its derived data, so a pool config found later by GetPoolConfig or
    /// GetExchangeConfig carries the level it was filed under.
    /// </summary>
    private void ReloadPoolConfig(MapField<int, TradeConfigRoot.Types.PoolLevelsConfig> configs) {
        foreach(var kv in configs) {
            var userLevel = kv.Key;
            foreach(var kv1 in kv.Value.Config) {
                kv1.Value.UserLevel = userLevel;
                kv1.Value.ReloadConfig();
            }
        }
    }

    // 通知 加载完成 加载用户数据 
    protected override void OnLoadUserData() {
        // Slots come only from config keys: a saved entry whose id is not in the config is
        // dropped, and a configured id with no saved entry gets a default dictionary holding just
        // its id.
        _tradeDatas.Clear();
        var userData = DictionaryConvert.dictionaryValue(_userData, "main");
        foreach(var kv in _configRoot.Config) {
            var data = new TradeData();
            _tradeDatas.Add(kv.Key, data);
            // Saved entries are keyed by the id as a string, so the int key is converted before
            // the lookup.
            if(userData.TryGetValue(ObjectConvert.toString(kv.Key), out object obj)) {
                data.ReloadData(ObjectConvert.toDictionary(obj));
            } else {
                data.ReloadData(new Dictionary<string, object>{{"id", kv.Key}});
            }
        }
        var exchangeGroupUserData = DictionaryConvert.dictionaryValue(_userData, "exchangeGroup");
        _exchangeGroupData.ReloadData(exchangeGroupUserData);
    }

    //---------------------------------------------------------------------
    // 方法 单个交易数据
    public TradeData GetCacheData(int tradeId) {
        return _tradeDatas[tradeId];
    }
    public TradeConfig GetCacheConfig(int configId) {
        return _configRoot.Config[configId];
    }

    public TradePoolConfig GetPoolConfig(int level, int configId) {
        // A configId of 0 marks an empty slot and returns null without touching the pools;
        // otherwise the pool for the level is found first, then the entry inside it.
        if(configId == 0) {
            return null;
        }
        var config = MapFieldConvert.objectValue(_configRoot.OrderPools, level);
        return MapFieldConvert.objectValue(config.Config, configId);
    }

    /// <summary>
    /// Same two-step lookup as GetPoolConfig, but over ExchangePools.
    /// </summary>
    public TradePoolConfig GetExchangeConfig(int level, int configId) {
        if (configId == 0) {
            return null;
        }
        var config = MapFieldConvert.objectValue(_configRoot.ExchangePools, level);
        return MapFieldConvert.objectValue(config.Config, configId);
    }

    public int exchangeUnlockLevel {
        get {
            return DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("exchangeTrade");
        }
    }
    public bool isExchangeUnlocked() {
        return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("exchangeTrade", null);
    }
    // 方法 判断是否有可完成交易
    public bool HasTradeCanComplete() {
        foreach(var data in _tradeDatas.ToValues) {
            if(!data.Unlocked) {
                continue;
            }
            // Only "trade" slots count here; exchange slots are checked by HasExchangeCanComplete
            // under the refresh-time gate.
            if(data.Type != "trade") {
                continue;
            }
            // A slot qualifies only when it holds an order and its own completion check reports
            // NO_ERROR.
            if(data.HasTrade && data.CanCompelte == ServerErrorCode.NO_ERROR) {
                return true;
            }
        }
        return false;
    }
    // 方法 判断是否有可完成催化
    public bool HasExchangeCanComplete() {
        // While the exchange group's refresh time has not been reached, no exchange slot can
        // count, so the loop is skipped.
        if(!canExchangeGroupComplete) {
            return false;
        }
        foreach(var data in _tradeDatas.ToValues) {
            if(!data.Unlocked) {
                continue;
            }
            if(data.Type != "exchange") {
                continue;
            }
            if(data.HasTrade && data.CanCompelte == ServerErrorCode.NO_ERROR) {
                return true;
            }
        }
        return false;
    }
    // 方法 获得当前可交易列表
    public List<TradeData> GetReadyTradeDatas(string type = null, bool ignoreEmpty = true) {
        var readys = new List<TradeData>();
        // Asking for exchange slots before the refresh time returns an empty list at once; the
        // check inside the loop applies the same rule to exchange slots when type is null.
        if(type == "exchange" && !canExchangeGroupComplete) {
            return readys;
        }
        foreach(var data in _tradeDatas.ToValues) {
            var ready = data;
            if(!ready.Unlocked) {
                continue;
            }
            if(data.Type == "exchange" && !canExchangeGroupComplete) {
                continue;
            }
            if(type != null && data.Type != type) {
                continue;
            }
            // With ignoreEmpty, slots whose ConfigId is 0 are left out; the result is then ordered
            // by ascending Id.
            if(ignoreEmpty && data.ConfigId == 0) {
                continue;
            }
            readys.Add(data);
        }
        readys.Sort((TradeData a, TradeData b)=>{
            return a.Id.CompareTo(b.Id);
        });
        return readys;
    }
    //根据解锁类型获得交易数据
    public List<TradeData> GetAllTradeDatas(string type = null) {
        // Unlike GetReadyTradeDatas, locked and empty slots are included.
        var readys = new List<TradeData>();
        foreach(var data in _tradeDatas.ToValues) {
            if(type != null && data.Type != type) {
                continue;
            }
            readys.Add(data);
        }
        readys.Sort((TradeData x, TradeData y) => {
            // Negating the bool comparison puts slots with HasTrade true first, with ties broken
            // by ascending Id: slots {1: false, 2: true, 3: true} come out as 2, 3, 1.
            var value = -x.HasTrade.CompareTo(y.HasTrade);
            if(value == 0) {
                value = x.Id.CompareTo(y.Id);
            }
            return value;
        });
        return readys;
    }
    // 方法 获得当天需求的道具
    public List<ObjectKeyCount> GetExchangeTradeNeedObject() {
        // Goes through the singleton instance and yields null when no exchange slot has a
        // RequestList; otherwise it yields the merge of all their request lists.
        var trades = DataHandler<TradeDataHandler>.Instance.GetAllTradeDatas("exchange");
        List<ObjectKeyCount> needObjects = null;
        foreach(var data in trades) {
            if(data.RequestList == null) {
                continue;
            }
            needObjects = ConfigHandler<ObjectDataHandler>.Instance.MergeObjectList(needObjects, data.RequestList);
        }
        return needObjects;
    }
    public bool HasCompleteCooldownTrade() {
        // Returns true as soon as one unlocked slot is found; no other condition is checked.
        foreach(var data in _tradeDatas.ToValues) {
            var tradeData = data;
            if(!tradeData.Unlocked) {
                continue;
            }
            return true;
        }
        return false;
    }
    //---------------------------------------------------------------------
    // 方法 覆盖本地数据
    public override void SetCacheData(object userData) {
        var data = ObjectConvert.toDictionary(userData);
        // An empty push returns before saving or posting any notification.
        if(data.isEmpty()) {
            return;
        }

        var subData = DictionaryConvert.dictionaryValue(data, "main");
        var userDataMain = DictionaryConvert.dictionaryValue(_userData, "main");
        // Each pushed entry is applied to its existing slot, found by the int form of its string
        // key, and the slot's Data is stored back under the same string key so that SaveUserData
        // persists it.
        if(!subData.isEmpty()) {
            foreach(var kv in subData) {
                var strId = kv.Key;
                var dic = ObjectConvert.toDictionary(kv.Value);
                var id = ObjectConvert.toInt(strId);
                var tradeData = this.GetCacheData(id);
                tradeData.ReloadData(dic);
                userDataMain[strId] = tradeData.Data;
                // Posted once per changed slot, before the general TradeDataReload below.
                NotificationCenter.Default.Post("TradeSingleDataReload", tradeData);
            }
        }
        
        var subData1 = DictionaryConvert.dictionaryValue(data, "exchangeGroup");
        // Unlike main, the exchangeGroup part is applied whenever the lookup returns non-null.
        if(subData1 != null) {
            _exchangeGroupData.ReloadData(subData1);
            _userData["exchangeGroup"] = _exchangeGroupData.Data;
            NotificationCenter.Default.Post("ExchangeGroupDataReload", _exchangeGroupData);
        }
        // Saves and posts TradeDataReload even when only one of the two parts was present.
        this.SaveUserData();
        NotificationCenter.Default.Post("TradeDataReload");
    }

    public ServerErrorCode WebCompleteTrade(int tradeId) {
        var data = DataHandler<TradeDataHandler>.Instance.GetCacheData(tradeId);
        // The checks run locally first: a locked slot or a failing CanCompelte returns its code at
        // once, and no request is sent.
        if(!data.Unlocked) {
            return ServerErrorCode.ILLEGAL_TRADE_ID;
        }
        var errorCode = data.CanCompelte;
        if(errorCode != ServerErrorCode.NO_ERROR) {
            return errorCode;
        }

        var request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTrade, WebSocketActionCompleteTrade, WebCompleteTradeHandler);
        request.SetParams("tradeId", tradeId);
        // Records whether a super trade was active at send time, so result listeners can read it
        // back from request.userData.
        request.userData = data.SuperTradeRemainingTime > 0;
        request.RequestStart();
        // NO_ERROR here only means the request was started; the outcome arrives later through
        // CompleteTradeResult.
        return ServerErrorCode.NO_ERROR;
    }
    private void WebCompleteTradeHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response) {
        // Changed objects are applied only on success, but both notifications below are posted for
        // every reply, with the trade id taken from the request's own params.
        if(response.ErrorCode == ServerErrorCode.NO_ERROR) {
            var data = ObjectConvert.toDictionary(response.Data);
            var changeData = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
        }
        var tradeId = DictionaryConvert.intValue(request.Params, "tradeId");
        NotificationCenter.Default.Post("GuideCompleteTradeResultNotification", tradeId);
        NotificationCenter.Default.Post("CompleteTradeResult", request, response);
    }

    public ServerErrorCode WebRefreshTrade(GameHTTP.ActivityIndicatorType type = GameHTTP.ActivityIndicatorType.None) {
        var request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTrade, WebSocketActionRefreshTrade, WebRefreshTradeHandler);
        request.IndicatorType = type;
        // Error popups are off for this request; WebRefreshTradeHandler decides what to show for
        // each error code.
        request.PopupType = GameHTTP.ErrorPopupType.None;
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    private void WebRefreshTradeHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response) {
        if(response.ErrorCode == ServerErrorCode.NO_ERROR) {
            var data = ObjectConvert.toDictionary(response.Data);
            var changeData = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
            _exchangeGroupData.refreshRequestIndex = 0;
        } else if(response.ErrorCode == ServerErrorCode.CANNOT_REFRESH) {
            // CANNOT_REFRESH restarts the group refresh timer while refreshRequestIndex is under
            // RefreshRequestCount; REQUEST_CLEAN_ONRELOAD is ignored, and any other error shows an
            // error window with the Restart popup type.
            if(_exchangeGroupData.refreshRequestIndex < RefreshRequestCount) {
                _exchangeGroupData.ReloadGroupRefreshTimer();
            }
        } else if(response.ErrorCode == ServerErrorCode.REQUEST_CLEAN_ONRELOAD) {
        } else {
            request.ShowErrorWindow(response.ErrorCode, GameHTTP.ErrorPopupType.Restart);
        }
        // Posted after every outcome, including the ignored one.
        NotificationCenter.Default.Post("RefreshTradeResult", request, response);
    }
}
