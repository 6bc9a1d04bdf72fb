/*
 * Tracks the order-section state: a protobuf config of sections, sets and reward-modulus tiers,
 * plus per-trade user data keyed by trade id. Server pushes arrive through SetCacheData, which
 * merges them into _userData, reloads the section, set and group counters, updates the trades it
 * names, saves, and posts notifications. Each player action checks the cached trade data, then
 * sends a websocket request; its handler applies "changeObject" through ModuleManager and posts a
 * result notification. A one-shot timer armed from RefreshSetTime sends the refresh request when
 * that time passes. Config must be loaded before user data, because ReloadUserOtherData reads
 * _configRoot.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using UnityEngine;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;

public class OrderSectionDataHandler : DataHandler<OrderSectionDataHandler>
{
    /// <summary>
    /// Module and action names sent with each websocket request; each action is used by one Web*
    /// method below.
    /// </summary>
    public const string WebSocketModuleOrderSection = "OrderSection";
    public const string WebSocketActionCompleteTrade = "completeTrade";
    public const string WebSocketActionRefreshTrade = "refreshTrade";
    public const string WebSocketActionDeleteTrade = "deleteTrade";
    public const string WebSocketActionSpeedUpCoolDown = "speedUpCoolDown";
    public const string WebSocketActionRefreshTradeGroup = "refreshTradeGroup";

    /// <summary>
    /// Limit on overdue re-arms: ReloadGroupRefreshTimer stops scheduling once
    /// _currentRefreshRequestCount exceeds this value.
    /// </summary>
    public const int RefreshRequestCount = 10000;
    private OrderSectionConfigRoot _configRoot;
    /// <summary>
    /// Per-trade runtime data keyed by trade id, built from the "main" dictionary of the user data.
    /// </summary>
    private Dictionary<int, OrderSectionData> _tradeDatas;
    /// <summary>
    /// Section configs sorted by Id ascending, so GetNextOrderSectionConfig can step to the
    /// following entry.
    /// </summary>
    private List<OrderSectionConfig> _orderSectionConfigList;
    /// <summary>
    /// True when the current section is the last one in sorted order; set only in
    /// ReloadUserOtherData, and only when a section is active.
    /// </summary>
    public bool IsLastSection;

    /// <summary>
    /// Counts timer arms made while RefreshSetTime had already passed; reset by a successful
    /// refresh and by CleanCacheData.
    /// </summary>
    private int _currentRefreshRequestCount;
    
    /// <summary>
    /// Tier lists sorted by UserLevel ascending, so the modulus lookups can take the first tier at
    /// or above the player's level.
    /// </summary>
    private List<OreRewardModulusConfig> _oreRewardModulus;
    private List<ComplexRewardModulusConfig> _complexRewardModulus;
    /// <summary>
    /// Bit flags for in-flight requests, set with | and cleared with &amp; ~.
    /// </summary>
    private OrderSectionWebStatus _webStatus;

    public int SuperTradeEndTime
    {
        get;
        private set;
    }
    public int CurrentSectionId
    {
        get;
        private set;
    }
    public int CurrentSetId
    {
        get;
        private set;
    }
    public int CurrentGroupId
    {
        get;
        private set;
    }
    public int CurrentGroupFinishCount
    {
        get;
        private set;
    }
    /// <summary>
    /// Number of groups in the current set's GroupSequence; recomputed only while CurrentSectionId
    /// is non-zero.
    /// </summary>
    public int MaxGroupFinishCount
    {
        get;
        private set;
    }
    public int RefreshSetTime
    {
        get;
        private set;
    }
    public int RefreshSetCount
    {
        get;
        private set;
    }

    /// <summary>
    /// Compares the NTP-synced time with RefreshSetTime, so the result flips without any new server
    /// data.
    /// </summary>
    public bool CanOrderSectionComplete
    {
        get
        {
            return NTPManger.Instance.time >= RefreshSetTime;
        }
    }

    /// <summary>
    /// Negative once RefreshSetTime has passed; ReloadGroupRefreshTimer treats zero or less as
    /// overdue.
    /// </summary>
    public int RefreshRemainTime
    {
        get
        {
            return RefreshSetTime - NTPManger.Instance.time;
        }
    }

    public int RefreshCostId
    {
        get
        {
            return _configRoot.Config.Common.RefreshCostId;
        }
    }

    protected override void OnInit()
    {
        _tradeDatas = new Dictionary<int, OrderSectionData>();
        _orderSectionConfigList = new List<OrderSectionConfig>();

        // The config is protobuf binary, parsed in OnLoadConfig rather than read as JSON.
        isProtobuf = true;
        _configRelativeURL = "orderSection.bytes";
        _tableName = "orderSection";

        _webStatus = OrderSectionWebStatus.None;

        // The focus hook re-arms the refresh timer, so it is only attached when data handlers may
        // use timers.
        if (CommonConfig.DataHandlerCanUseTimer)
        {
            GlobalController.Instance.OnFocus += OnApplicationFocus;
        }
    }

    /// <summary>
    /// Resets the retry counter, the in-flight flags and any pending refresh timer; config and
    /// trade data stay as they are.
    /// </summary>
    public override void CleanCacheData()
    {
        _currentRefreshRequestCount = 0;
        _webStatus = OrderSectionWebStatus.None;
        TimerManager.Instance.Remove(ExchangeGroupRefresh);
    }

    public void addWebStatus(OrderSectionWebStatus webStatus)
    {
        _webStatus |= webStatus;
    }

    public void removeWebStatus(OrderSectionWebStatus webStatus)
    {
        _webStatus &= (~webStatus);
    }

    /// <summary>
    /// True if any bit of the mask is set; a mask of several flags matches when only one of them is
    /// pending.
    /// </summary>
    public bool checkWebStatus(OrderSectionWebStatus webStatus)
    {
        return ((_webStatus & webStatus) != 0);
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _configRoot = OrderSectionConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _orderSectionConfigList.Clear();
        // The protobuf map has no set order, so its values are copied to a list and sorted by Id.
        foreach (var pair in _configRoot.Config.Section)
        {
            _orderSectionConfigList.Add(pair.Value);
        }
        _orderSectionConfigList.Sort((OrderSectionConfig x, OrderSectionConfig y) =>
        {
            return x.Id.CompareTo(y.Id);
        });

        _oreRewardModulus = _configRoot.Config.OreRewardModulus.getValuesList<int, OreRewardModulusConfig>();
        _oreRewardModulus.Sort((OreRewardModulusConfig x, OreRewardModulusConfig y) =>
        {
            return x.UserLevel.CompareTo(y.UserLevel);
        });

        _complexRewardModulus = _configRoot.Config.ComplexRewardModulus.getValuesList<int, ComplexRewardModulusConfig>();
        _complexRewardModulus.Sort((ComplexRewardModulusConfig x, ComplexRewardModulusConfig y) =>
        {
            return x.UserLevel.CompareTo(y.UserLevel);
        });
    }

    /// <summary>
    /// Rebuilds every trade from scratch, after the counters have been reloaded from the same user
    /// data.
    /// </summary>
    protected override void OnLoadUserData()
    {
        _tradeDatas.Clear();
        ReloadUserOtherData();
        Dictionary<string, object> main = _userData.dictionaryValue<string, object>("main");
        if( !main.isEmpty() )
        {
            foreach(var pair in main)
            {
                OrderSectionData tempData = new OrderSectionData();
                _tradeDatas.Add(pair.Key.toInt(), tempData);
                tempData.ReloadData(pair.Value.toDictionary());
            }
        }
    }

    private void ReloadUserOtherData()
    {
        SuperTradeEndTime = _userData.intValue("superTradeEndTime");
        CurrentSectionId = _userData.intValue("currentSectionId");
        CurrentSetId = _userData.intValue("currentSetId");
        CurrentGroupId = _userData.intValue("currentGroupId");
        CurrentGroupFinishCount = _userData.intValue("currentGroupFinishCount");
        RefreshSetTime = _userData.intValue("refreshSetTime");
        RefreshSetCount = _userData.intValue("refreshSetCount");

        // A section id of zero means no section is active, so the config lookups below, which need
        // valid ids, are skipped.
        if (CurrentSectionId == 0)
            return ;
        
        MaxGroupFinishCount = _configRoot.Config.Section.objectValue(CurrentSectionId).Set.objectValue(CurrentSetId).GroupSequence.Count;

        OrderSectionConfig nextConfig = GetNextOrderSectionConfig();
        // GetNextOrderSectionConfig clamps to the last entry, so the next id equals the current
        // one only at the end of the list.
        IsLastSection = (nextConfig.Id == CurrentSectionId);

        ReloadGroupRefreshTimer();
    }

    /// <summary>
    /// Arms one ExchangeGroupRefresh timer for RefreshSetTime, or for one unit ahead when that time
    /// has passed. Each overdue arm counts toward RefreshRequestCount, which stops endless
    /// immediate retries when the server keeps refusing.
    /// </summary>
    private void ReloadGroupRefreshTimer()
    {
        if (_currentRefreshRequestCount > RefreshRequestCount)
        {
            return;
        }

        // Remove before Add, so at most one refresh timer is pending.
        TimerManager.Instance.Remove(ExchangeGroupRefresh);

        // Zero means no refresh is scheduled.
        if (RefreshSetTime == 0)
        {
            return;
        }

        int remainTime = RefreshRemainTime;
        if( remainTime > 0 )
        {
            // Example: RefreshSetTime 1000 and time 940 give remainTime 60, so the refresh fires
            // 60 units later.
            TimerManager.Instance.Add(remainTime, 1, ExchangeGroupRefresh);
        }
        else
        {
            _currentRefreshRequestCount++;
            TimerManager.Instance.Add(1, 1, ExchangeGroupRefresh);
        }
    }

    private void ExchangeGroupRefresh(object param)
    {
        RefreshTrade();
    }

    /// <summary>
    /// Recomputes the delay from the current time on any focus change, whatever focusStatus is.
    /// Unlike ReloadGroupRefreshTimer, it neither checks nor raises the retry counter.
    /// </summary>
    private void OnApplicationFocus(bool focusStatus)
    {
        if (RefreshSetTime == 0)
        {
            return;
        }

        TimerManager.Instance.Remove(ExchangeGroupRefresh);
        int remainTime = RefreshRemainTime;
        if (remainTime > 0)
        {
            TimerManager.Instance.Add(remainTime, 1, ExchangeGroupRefresh);
        }
        else
        {
            TimerManager.Instance.Add(1, 1, ExchangeGroupRefresh);
        }
    }

    /// <summary>
    /// Scans the ascending tiers and stops at the first whose UserLevel is at least the player's
    /// level; if none is, selectUserLevel stays 0 and the lowest tier is used. Example: tiers 10,
    /// 20 and 30 give 20 for level 15 and fall back to 10 for level 35.
    /// </summary>
    public OreModulusConfig GetOreModulus(int oreId)
    {
        int userLevel = UserDataHandler.Instance.GameUserData.userLevel;
        int selectUserLevel = 0;
        foreach (OreRewardModulusConfig rewardModulus in _oreRewardModulus)
        {
            if (userLevel <= rewardModulus.UserLevel)
            {
                selectUserLevel = Mathf.Max(selectUserLevel, rewardModulus.UserLevel);
                break;
            }
        }
        if (selectUserLevel == 0)
        {
            selectUserLevel = _oreRewardModulus.objectValue(0).UserLevel;
        }
        // The map is read by the chosen UserLevel, so its keys must equal each entry's UserLevel.
        OreRewardModulusConfig config = _configRoot.Config.OreRewardModulus.objectValue(selectUserLevel);

        return config.OreModulus.objectValue(oreId);
    }

    /// <summary>
    /// Same tier choice as GetOreModulus, over the complex-reward tiers.
    /// </summary>
    public ComplexModulusConfig GetComplexModulus(int complexId)
    {
        int userLevel = UserDataHandler.Instance.GameUserData.userLevel;
        int selectUserLevel = 0;
        foreach (ComplexRewardModulusConfig rewardModulus in _complexRewardModulus)
        {
            if (userLevel <= rewardModulus.UserLevel)
            {
                selectUserLevel = Mathf.Max(selectUserLevel, rewardModulus.UserLevel);
                break;
            }
        }
        if (selectUserLevel == 0)
        {
            selectUserLevel = _complexRewardModulus.objectValue(0).UserLevel;
        }
        ComplexRewardModulusConfig config = _configRoot.Config.ComplexRewardModulus.objectValue(selectUserLevel);

        return config.ComplexModulus.objectValue(complexId);
    }

    /// <summary>
    /// Adds the rewards for trading count units of item key into the caller's list, merging by
    /// reward key. Each base count is scaled by the item's tier modulus, the current section's
    /// modulus and count, then rounded up. Example: base 5, ore modulus 0.5, section modulus 1.1
    /// and count 3 give 5 × 0.55 × 3 = 8.25, shown as 9.
    /// </summary>
    public void GetTradeRewardValue(string key, long count, List<ObjectKeyCount> rewards)
    {
        OrderSectionConfig currentConfig = GetCurrentOrderSectionConfig();
        ObjectConfig objectConfig = ObjectDataHandler.Instance.GetObjectConfig(key);
        int rewardId = _configRoot.Config.Common.UnitTradeRewardId.objectValue(key);
        List<ObjectKeyCount> tradeRewards = RewardDataHandler.Instance.GetRewardList(rewardId);

        float rewardModulus = 0;
        // Type "ore" uses the ore tiers and the section's OreRewardModulus; any other type uses
        // the complex ones.
        if (objectConfig.Type == "ore")
        {
            OreModulusConfig oreModulus = GetOreModulus(objectConfig.Fid);
            rewardModulus = oreModulus.Modulus * currentConfig.OreRewardModulus;
        }
        else
        {
            ComplexModulusConfig complexModulus = GetComplexModulus(objectConfig.Fid);
            rewardModulus = complexModulus.Modulus * currentConfig.ComplexRewardModulus;
        }

        foreach (ObjectKeyCount keyCount in tradeRewards)
        {
            long showCount = Mathl.CeilToLong((double)keyCount.Count * rewardModulus * count);
            // A matching entry already in the list is increased, so repeated calls add up across
            // items.
            ObjectKeyCount target = rewards.Find((x) =>
             {
                 return x.Key == keyCount.Key;
             });
            if (target == null)
            {
                rewards.Add(new ObjectKeyCount(keyCount.Key, showCount));
            }
            else
            {
                target.Count += showCount;
            }
        }
    }

    public OrderSectionData GetCacheData(int tradeId)
    {
        return _tradeDatas.objectValue(tradeId);
    }

    /// <summary>
    /// True if any visible trade reports NO_ERROR from CanCompelte.
    /// </summary>
    public bool HasTradeCanComplete()
    {
        foreach (var data in _tradeDatas.Values)
        {
            if( data.Visible && data.CanCompelte == ServerErrorCode.NO_ERROR)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a new list: visible trades first, since the negated bool compare puts true before
    /// false, then by Id ascending.
    /// </summary>
    public List<OrderSectionData> GetAllTradeDatas()
    {
        List<OrderSectionData> tradeDatas = new List<OrderSectionData>();
        foreach (var data in _tradeDatas.Values)
        {
            tradeDatas.Add(data);
        }

        tradeDatas.Sort((OrderSectionData x, OrderSectionData y) =>
        {
            int comPare = -x.Visible.CompareTo(y.Visible);
            if (comPare == 0)
            {
                comPare = x.Id.CompareTo(y.Id);
            }
            return comPare;
        });

        return tradeDatas;
    }

    public OrderSectionConfig GetCurrentOrderSectionConfig()
    {
        return _configRoot.Config.Section.objectValue(CurrentSectionId);
    }

    public List<ObjectKeyCount> GetCurrentOrderSectionReward()
    {
        int rewardId = GetCurrentOrderSectionConfig().Set.objectValue(CurrentSetId).FinishRewardId;
        return RewardDataHandler.Instance.GetRewardList(rewardId);
    }

    public OrderSetConfig GetCurrentOrderSetConfig()
    {
        return _configRoot.Config.Section.objectValue(CurrentSectionId).Set.objectValue(CurrentSetId);
    }

    /// <summary>
    /// Looks up the current section's index in the sorted list and takes the next entry, clamped to
    /// the last. An id that is not found gives index -1, so the first section is returned.
    /// </summary>
    public OrderSectionConfig GetNextOrderSectionConfig()
    {
        int index = _orderSectionConfigList.FindIndex((x) =>
        {
            return x.Id == CurrentSectionId;
        });
        int nextIndex = Mathf.Min(index + 1, _orderSectionConfigList.Count - 1);
        return _orderSectionConfigList[nextIndex];
    }


    /// <summary>
    /// The reward for the next section's lowest-keyed set, found by taking the minimum key.
    /// </summary>
    public List<ObjectKeyCount> GetNextOrderSectionReward()
    {
        MapField<int, OrderSetConfig> setConfigs = GetNextOrderSectionConfig().Set;
        int setId = int.MaxValue;
        foreach( int key in setConfigs.Keys )
        {
            setId = Mathf.Min(setId, key);
        }
        int rewardId = setConfigs.objectValue(setId).FinishRewardId;
        return RewardDataHandler.Instance.GetRewardList(rewardId);
    }

    /// <summary>
    /// Called by the refresh timer; sends the refresh with no activity indicator.
    /// </summary>
    public void RefreshTrade()
    {
        WebRefreshTrade();
    }

    /// <summary>
    /// On the first non-empty push, while _userData is empty, the whole payload is adopted with a
    /// full reload and UnlockOrderSectionResult is posted. Later pushes copy the top-level keys
    /// except "main" and "tradeGroup", reload the counters, then merge each trade in "main" one by
    /// one.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> tempData = userData.toDictionary();
        if( tempData.isEmpty() )
        {
            return ;
        }
        
        if( _userData.isEmpty() )
        {
            _userData = tempData;
            OnLoadUserData();

            NotificationCenter.Default.Post("UnlockOrderSectionResult");
        }
        else
        {
            foreach (var pair in tempData)
            {
                if (pair.Key == "main" || pair.Key == "tradeGroup")
                {
                    continue;
                }

                _userData[pair.Key] = pair.Value;
            }

            // Detects RefreshSetTime going from positive to zero; this must run before
            // ReloadUserOtherData overwrites RefreshSetTime.
            bool refresh = false;
            object value;
            if (tempData.TryGetValue("refreshSetTime", out value))
            {
                if (tempData.intValue("refreshSetTime") == 0 && RefreshSetTime > 0)
                {
                    refresh = true;
                }
            }
            
            // Also re-arms the refresh timer from the new RefreshSetTime.
            ReloadUserOtherData();

            // Only trades named in the push are touched; the others keep their cached state.
            Dictionary<string, object> tradeData = tempData.dictionaryValue<string, object>("main");
            Dictionary<string, object> mainData = _userData.dictionaryValue<string, object>("main");
            if (!tradeData.isEmpty())
            {
                foreach (var pair in tradeData)
                {
                    string key = pair.Key;
                    Dictionary<string, object> tempMainData = pair.Value.toDictionary();
                    OrderSectionData orderSectionData = GetCacheData(key.toInt());

                    if( orderSectionData.isNull() )
                    {
                        orderSectionData = new OrderSectionData();
                        _tradeDatas[pair.Key.toInt()] = orderSectionData;
                    }
                    orderSectionData.ReloadData(tempMainData);
                    // Writes the trade's Data back into the cached main map, so the saved user
                    // data matches the in-memory trade.
                    mainData[key] = orderSectionData.Data;

                    NotificationCenter.Default.Post("OrderSectionSingleDataReload", null, orderSectionData);
                }
            }

            if (refresh)
            {
                NotificationCenter.Default.Post("OrderSectionRefreshDataReload");
            }
        }

        // Saving and the general reload notification happen on both branches.
        SaveUserData();
        NotificationCenter.Default.Post("OrderSectionDataReload");
    }

    /// <summary>
    /// Returns the local error without sending when the trade is missing or cannot be completed;
    /// otherwise the server result comes later through CompleteOrderSectionResult.
    /// </summary>
    public ServerErrorCode WebCompleteTrade(int tradeId)
    {
        OrderSectionData orderSectionData = GetCacheData(tradeId);
        if( !orderSectionData.HasTrade )
        {
            return ServerErrorCode.ILLEGAL_TRADE_ID;
        }
        
        var errorCode = orderSectionData.CanCompelte;
        if( errorCode != ServerErrorCode.NO_ERROR )
        {
            return errorCode;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleOrderSection, WebSocketActionCompleteTrade, WebCompleteTradeHandler);
        request.SetParams("tradeId", tradeId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// changeObject is applied only on success, but the result notification is posted in every
    /// case.
    /// </summary>
    private void WebCompleteTradeHandler(HTTPRequest request, HTTPMessage response)
    {
        if( response.ErrorCode == ServerErrorCode.NO_ERROR )
        {
            var responseData = response.Data.toDictionary();
            var changeObjects = responseData.dictionaryValue<string, object>("changeObject");
            ModuleManager.Instance.SetObjects(changeObjects);
        }

        NotificationCenter.Default.Post("CompleteOrderSectionResult", request, response);
    }

    public ServerErrorCode WebRefreshTrade( ActivityIndicatorType type = ActivityIndicatorType.None)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleOrderSection, WebSocketActionRefreshTrade, WebRefreshTradeHandler);
        request.IndicatorType = type;
        // The handler picks which errors to show.
        request.PopupType = ErrorPopupType.None;
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Success applies the changes and resets the retry counter. CANNOT_REFRESH re-arms the timer,
    /// which counts as an overdue retry. REQUEST_CLEAN_ONRELOAD is ignored, and any other error
    /// shows a restart popup. The RefreshTrade flag is cleared in every case.
    /// </summary>
    private void WebRefreshTradeHandler(HTTPRequest request, HTTPMessage response)
    {
        if( response.ErrorCode == ServerErrorCode.NO_ERROR )
        {
            var responseData = response.Data.toDictionary();
            var changeObjects = responseData.dictionaryValue<string, object>("changeObject");
            ModuleManager.Instance.SetObjects(changeObjects);
            _currentRefreshRequestCount = 0;
        }
        else if( response.ErrorCode == ServerErrorCode.CANNOT_REFRESH )
        {
            Debug.LogWarning("WebRefreshTradeHandler CANNOT_REFRESH");
            ReloadGroupRefreshTimer();
        }
        else if( response.ErrorCode != ServerErrorCode.REQUEST_CLEAN_ONRELOAD )
        {
            request.ShowErrorWindow(response.ErrorCode, ErrorPopupType.Restart);
        }
        removeWebStatus(OrderSectionWebStatus.RefreshTrade);
        NotificationCenter.Default.Post("RefreshOrderSectionResult", request, response);
    }

    /// <summary>
    /// Rejects the whole batch if any id has no trade or is cooling down; the ids are sent as one
    /// JSON array.
    /// </summary>
    public ServerErrorCode WebDeleteTrade(List<int> tradeIds)
    {
        foreach (int tradeId in tradeIds)
        {
            var tradeIdTemp = tradeId;
            OrderSectionData tradeData = GetCacheData(tradeIdTemp);
            if (!tradeData.HasTrade)
            {
                return ServerErrorCode.ILLEGAL_TRADE_ID;
            }

            if (tradeData.IsCooldowning )
            {
                return ServerErrorCode.ILLEGAL_TRADE_ID;
            }
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleOrderSection, WebSocketActionDeleteTrade, WebDeleteTradeHandler);
        request.SetParams("tradeIds", JsonParse.SerializeObject(tradeIds));
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebDeleteTradeHandler(HTTPRequest request, HTTPMessage response)
    {
        if( response.ErrorCode == ServerErrorCode.NO_ERROR )
        {
            var responseData = response.Data.toDictionary();
            var changeObjects = responseData.dictionaryValue<string, object>("changeObject");
            ModuleManager.Instance.SetObjects(changeObjects);
        }
        
        NotificationCenter.Default.Post("DeleteOrderSectionResult", request, response);
    }

    /// <summary>
    /// Checks that the player can pay RefreshCostId before checking the trade, so a missing cost is
    /// reported even for a trade that is not cooling down.
    /// </summary>
    public ServerErrorCode WebSpeedUpCooldown(int tradeId)
    {
        ServerErrorCode cost = ObjectDataHandler.Instance.CheckEnough(RefreshCostId);
        if (cost != ServerErrorCode.NO_ERROR)
        {
            return cost;
        }

        OrderSectionData tradeData = GetCacheData(tradeId);

        if (!tradeData.IsCooldowning)
        {
            return ServerErrorCode.ILLEGAL_TRADE_ID;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleOrderSection, WebSocketActionSpeedUpCoolDown, WebSpeedUpCooldownHandler);
        request.SetParams("tradeId", tradeId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebSpeedUpCooldownHandler(HTTPRequest request, HTTPMessage response)
    {
        if( response.ErrorCode == ServerErrorCode.NO_ERROR )
        {
            var responseData = response.Data.toDictionary();
            var changeObjects = responseData.dictionaryValue<string, object>("changeObject");
            ModuleManager.Instance.SetObjects(changeObjects);
        }
        
        NotificationCenter.Default.Post("OrderSectionSpeedUpCooldownResult", request, response);
    }

    /// <summary>
    /// Sends the request with no local checks; the handler posts RefreshTradeGroupResult.
    /// </summary>
    public ServerErrorCode WebRefreshTradeGroup(bool isNoError = false)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleOrderSection, WebSocketActionRefreshTradeGroup, WebRefreshTradeGroupHandler);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebRefreshTradeGroupHandler(HTTPRequest request, HTTPMessage response)
    {
        if( response.ErrorCode == ServerErrorCode.NO_ERROR )
        {
            var responseData = response.Data.toDictionary();
            var changeObjects = responseData.dictionaryValue<string, object>("changeObject");
            ModuleManager.Instance.SetObjects(changeObjects);
        }
        
        NotificationCenter.Default.Post("RefreshTradeGroupResult", request, response);
    }
}
