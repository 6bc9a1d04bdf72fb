/*
 * Tracks the player's ad watch counters and the ad module config, and sends ad actions to the
 * server over websocket. OnInit sets where the config lives and hooks "PassZeroTimeNotification"
 * to ResetAdWatchCount. OnLoadConfig parses the config, OnLoadUserData wraps saved user data, and
 * SetRedisData and SetCacheData apply server pushes. Each Web method checks local limits and
 * starts a request. Its handler applies changeObject and redisData through ModuleManager on
 * success, then posts a result notification whether the call succeeded or not.
 */
using GameHTTP;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using UnityEngine;

public class AdModuleDataHandler : DataHandler<AdModuleDataHandler>
{
    /// <summary>
    /// Module name sent with every action below through WebSocketRequest.CreateRequest.
    /// </summary>
    public const string WebSocketModuleAdModule = "AdModule";

    public const string WebSocketActionTradeAdRewards = "tradeAdRewards";
    public const string WebSocketActionSpinMantoReward = "spinMantoReward";
    public const string WebSocketActionSpeedGoldLine = "speedGoldLine";
    public const string WebSocketActionUpgradeCowboy = "upgradeCowboy";

    /// <summary>
    /// Values for the type argument of WebUpgradeCowboyAd, sent to the server as-is.
    /// </summary>
    public const string UpgradeCowboyAdTypeCost = "cost";
    public const string UpgradeCowboyAdTypeAd = "ad";

    private AdModuleConfig _adModuleConfig;
    /// <summary>
    /// These counters are assigned only by SetRedisData and ResetAdWatchCount, so they change after
    /// a request only once the server's redis data reaches this handler.
    /// </summary>
    public int TradeAdRewardsWatchCount { get; private set; }
    public int SpinMantoRewardCount { get; private set; }
    public int AdRefreshWestShopCount { get; private set; }
    public int VipAlreadySkipAdTotalCount { get; private set; } 
    /// <summary>
    /// Read fresh from VipDataHandler on every access: the Count of the VIP_ADREMOVE_VALUE
    /// privilege data if that privilege is held, otherwise 0.
    /// </summary>
    public int VipSkipLimitCount { get { return DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege((int)VipPrivilegeType.VIP_ADREMOVE_VALUE)? DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilegeData((int)VipPrivilegeType.VIP_ADREMOVE_VALUE).Count:0; } }
    /// <summary>
    /// Example: 2 skips used with a limit of 3 gives true. Without the privilege the limit is 0, so
    /// any count of 0 or more gives false.
    /// </summary>
    public bool vipCanSkipAd { get { return VipAlreadySkipAdTotalCount < VipSkipLimitCount; } }
    public int ZeroTimeStamp { get; private set; }
    private AdModuleData _adModuleData;
    public AdModuleConfig AdModuleConfig { get { return _adModuleConfig; } }
    public AdModuleData AdModuleData { get { return _adModuleData; } }
    
    /// <summary>
    /// Runs only when the object is collected, so the zero-time callback stays registered until
    /// then.
    /// </summary>
    ~AdModuleDataHandler()
    {
        NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this);
    }

    protected override void OnInit()
    {
        // Settings read by the DataHandler base class. OnLoadConfig below parses the asset bytes
        // as protobuf, in line with isProtobuf.
        _configRelativeURL = "adModule.bytes";
        _tableName = "adModule";
        isProtobuf = true;
        // The payload is ignored; any post of this notification zeroes all four counters.
        NotificationCenter.Default.Register("PassZeroTimeNotification", this, (data) =>
        {
            ResetAdWatchCount();
        });
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        // Until this runs, _adModuleConfig is null, and WebGetTradeAdRewards and
        // WebGetSpinMantoReward read their limits from it.
        base.OnLoadConfig(textAsset);
        AdModuleConfigRoot configRoot = AdModuleConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _adModuleConfig = configRoot.Config;
    }

    protected override void OnLoadUserData()
    {
        // Replaces any earlier AdModuleData. It must exist before SetCacheData, which reloads into
        // it.
        _adModuleData = new AdModuleData();
        _adModuleData.ReloadData(this._userData);
    }

    public void ResetAdWatchCount()
    {
        this.TradeAdRewardsWatchCount = 0;
        SpinMantoRewardCount = 0;
        AdRefreshWestShopCount = 0;
        VipAlreadySkipAdTotalCount = 0;
        // Posted after the counters are zeroed so listeners read the new values.
        NotificationCenter.Default.Post(AdModuleNotification.DataReload);
    }

    /// <summary>
    /// 收到Websocket返回的Redis数据
    /// </summary>
    /// <param name="data"></param>
    public override void SetRedisData(object data)
    {
        // Only keys present in the payload overwrite a counter; absent keys keep the current
        // value. The server key "vipSkipAdCount" feeds VipAlreadySkipAdTotalCount. Unlike
        // ResetAdWatchCount, no DataReload is posted here.
        Dictionary<string, object> dic = ObjectConvert.toDictionary(data);
        if (DictionaryConvert.containsKey(dic, "tradeAdRewardsWatchCount"))
        {
            TradeAdRewardsWatchCount = DictionaryConvert.intValue(dic, "tradeAdRewardsWatchCount", 0);
        }
        if (DictionaryConvert.containsKey(dic, "spinMantoRewardCount"))
        {
            SpinMantoRewardCount = DictionaryConvert.intValue(dic, "spinMantoRewardCount", 0);
        }
        if (DictionaryConvert.containsKey(dic, "adRefreshWestShopCount"))
        {
            AdRefreshWestShopCount = DictionaryConvert.intValue(dic, "adRefreshWestShopCount", 0);
        }
        if (DictionaryConvert.containsKey(dic, "vipSkipAdCount"))
        {
            VipAlreadySkipAdTotalCount = DictionaryConvert.intValue(dic, "vipSkipAdCount", 0);
        }
    }

    /// <summary>
    /// 收到Websocket返回的缓存Redis的数据
    /// </summary>
    /// <param name="userData"></param>
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> dic = ObjectConvert.toDictionary(userData);
        // An empty payload changes nothing: no reload, no save, no notification.
        if (DictionaryConvert.isEmpty(dic))
        {
            return;
        }
        _adModuleData.ReloadData(dic);
        // The merge comes before SaveUserData so the saved user data includes the cached values.
        DictionaryConvert.addEntriesFromDictionary(_userData, _adModuleData.Data);
        SaveUserData();
        NotificationCenter.Default.Post(AdModuleNotification.DataReload);
    }
    #region Web

    /// <summary>
    /// 广告观看计数检查
    /// </summary>
    /// <returns></returns>
    public ServerErrorCode WebGetTradeAdRewards()
    {
        // Example: with AdRewardsLimitCount 5, a count of 5 returns the limit error and no request
        // is sent.
        if(TradeAdRewardsWatchCount >= AdModuleConfig.AdRewardsLimitCount)
        {
            return ServerErrorCode.WATCH_AD_REWARDS_COUNT_REACH_LIMIT;
        }
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleAdModule, WebSocketActionTradeAdRewards, WebGetTradeAdRewardsHandler);
        request.RequestStart();
        // NO_ERROR only means the request was started. The server outcome arrives later through
        // GetTradeAdRewardsResult.
        return ServerErrorCode.NO_ERROR;
    }
    private void WebGetTradeAdRewardsHandler(HTTPRequest request, HTTPMessage response)
    {
        // changeObject is applied before redisData. On failure both are skipped, but the result is
        // still posted with request and response, so listeners must check response.ErrorCode.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> postBody = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(postBody, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            Dictionary<string, object> redisData = DictionaryConvert.dictionaryValue(postBody, "redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
        }
        NotificationCenter.Default.Post(AdModuleNotification.GetTradeAdRewardsResult, request, response);
    }

    /// <summary>
    /// 西部商店扫描观看计数检查
    /// </summary>
    /// <returns></returns>
    public ServerErrorCode WebGetSpinMantoReward()
    {
        // The limit is checked before the unlock state, so a locked system at its limit reports
        // SPIN_MANTO_REWARD_REACH_LIMIT.
        if(SpinMantoRewardCount >= AdModuleConfig.TriggerLimit)
        {
            return ServerErrorCode.SPIN_MANTO_REWARD_REACH_LIMIT;
        }
        // The unlock check is keyed by the same action string sent to the server.
        if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(WebSocketActionSpinMantoReward))
        {
            return ServerErrorCode.SPIN_MANTO_REWARD_NOT_UNLOCK;
        }
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleAdModule, WebSocketActionSpinMantoReward, WebGetSpinMantoRewardHandler);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    /// <summary>
    /// Same flow as WebGetTradeAdRewardsHandler, posting GetSpinMantoRewardResult.
    /// </summary>
    private void WebGetSpinMantoRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> postBody = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(postBody, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            Dictionary<string, object> redisData = DictionaryConvert.dictionaryValue(postBody, "redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
        }
        NotificationCenter.Default.Post(AdModuleNotification.GetSpinMantoRewardResult, request, response);
    }

    /// <summary>
    /// 资源生产线加速广告
    /// </summary>
    /// <returns></returns>
    public ServerErrorCode WebSpeedGoldLineAd()
    {
        // No local limit check here; any refusal comes back in the handler's response.
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleAdModule, WebSocketActionSpeedGoldLine, WebSpeedGoldLineAdHandler);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    /// <summary>
    /// Same flow as WebGetTradeAdRewardsHandler, posting SpeedGoldLineAdResult.
    /// </summary>
    private void WebSpeedGoldLineAdHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> postBody = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(postBody, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            Dictionary<string, object> redisData = DictionaryConvert.dictionaryValue(postBody, "redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
        }
        NotificationCenter.Default.Post(AdModuleNotification.SpeedGoldLineAdResult, request, response);
    }

    /// <summary>
    /// 西部矿工看广告升级
    /// </summary>
    /// <returns></returns>
    public ServerErrorCode WebUpgradeCowboyAd(int foremanId, string type, int weightId)
    {
        // No local check. foremanId, type (one of the UpgradeCowboyAdType values) and weightId are
        // passed to the server unchanged.
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleAdModule, WebSocketActionUpgradeCowboy, WebUpgradeCowboyAdHandler);
        request.SetParams("foremanId", foremanId);
        request.SetParams("type", type);
        request.SetParams("weightId", weightId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    /// <summary>
    /// Same flow as WebGetTradeAdRewardsHandler, posting UpgradeCowboyAdResult.
    /// </summary>
    private void WebUpgradeCowboyAdHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> postBody = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(postBody, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            Dictionary<string, object> redisData = DictionaryConvert.dictionaryValue(postBody, "redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
        }
        NotificationCenter.Default.Post(AdModuleNotification.UpgradeCowboyAdResult, request, response);
    }
    #endregion
}
