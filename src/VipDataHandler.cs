/*
 * Manages VIP state. It loads a JSON config whose privilege table becomes PrivilegeConfig objects,
 * then builds four tier objects from config and user data under keys "1" to "4", with key "2"
 * holding score data. Server pushes through SetCacheData reload the matching tier, write its data
 * back into the stored user data, post VipNotification.DataReload and save. Daily reward and
 * skip-ad requests go over the WebSocket module "Vip", and their handlers apply the returned
 * changeObject before posting a result notification.
 */
using System;
using System.Collections.Generic;
using GameLib;
using GameLib.ResourcesManager;
using GameLib.DataCache;
using GameLib.DataValidate;
using GameLib.MemoryCache;
using GameLib.Http;
using GameHTTP;
using GameLib.NotificationCenter;

/// <summary>
/// 用推VIP事件通知
/// </summary>
public class VipNotification
{
	/// <summary>
	/// 用户数据刷新
	/// </summary>
	public const string DataReload = "VipDataReload";
    /// <summary>
    /// 每日福利奖励返回
    /// </summary>
    public const string VipDailyRewardResult = "VipDailyRewardResult";
    /// <summary>
    /// 卡牌每日返回
    /// </summary>
    public const string VipCardDailyRewardResult = "VipCardDailyRewardResult";
    /// <summary>
    /// 支付获取免广告时间
    /// </summary>
    public const string CostSkipAdTimesResult = "CostSkipAdTimesResult";
}

/// <summary>
/// Vip特权Id
/// </summary>
public class PrivilegeId
{
    /// <summary>
    /// 免广告
    /// </summary>
    public const int PrivilegeSkipAd = 1;
    /// <summary>
    /// 福票免广告
    /// </summary>
    public const int PrivilegeFreeSpeedupFuseTicket0Icon = 2;
    /// <summary>
    /// 交易行去上限
    /// </summary>
    public const int PrivilegeExchangeTradeBoost = 3;
    /// <summary>
    /// 使用所有技能
    /// </summary>
    public const int PrivilegeUseAllSkills = 5;
}

/// <summary>
/// 用户数据配置
/// </summary>
public class VipDataHandler: DataHandler<VipDataHandler>
{
    #region Web Function

    public const string WebSocketModuleVip = "Vip";

    public const string WebSocketActionVipDailyReward = "vipDailyReward";
    public const string WebSocketActionCostSkipAdTimes = "costSkipAdTimes";
    public const string WebSocketActionVipCardDailyReward = "vipCardDailyReward";

    /// <summary>
    /// 服务器计数时间戳
    /// </summary>
    public int ZeroTimeStamp { get; private set; }

    /// <summary>
    /// True once NTP server time has reached ZeroTimeStamp. ReloadTimeStamp re-reads the stamp
    /// after a load and after each successful claim, so this can turn false again until server time
    /// catches up.
    /// </summary>
    public bool CanCheckVipDailyReward
    {
        get
        {
            return ZeroTimeStamp <= NTPManger.Instance.time;
        }
    }

    /// <summary>
    /// In-flight flag for the daily reward request. It is set before sending and cleared in the
    /// handler whatever the response code, so a failed request does not block later calls.
    /// </summary>
    public bool CheckingVipDailyReward { get; private set; }

    /// <summary>
    /// Reads the same ZeroTimeStamp as CanCheckVipDailyReward, so both daily claims become
    /// checkable at the same moment.
    /// </summary>
    public bool CanCheckVipCardDailyReward
    {
        get
        {
            return ZeroTimeStamp <= NTPManger.Instance.time;
        }
    }

    public bool CheckingVipCardDailyReward { get; private set; }

	#endregion

	#region Data Fields
	#region Private Fields

	/// <summary>
	/// The tier objects are only assigned in OnLoadUserData, so the getters below return null until
	/// user data has been loaded.
	/// </summary>
	private VipData _vipData;
	private VipData _vip3Data;
	private VipScoreData _vipScoreData;
	private VipData _vip4Data;
	/// <summary>
	/// Keyed by each config's parsed Id. It is created in OnInit so that it exists before
	/// OnLoadConfig fills it.
	/// </summary>
	private Dictionary<int, PrivilegeConfig> _privilegeConfigDatas;

	#endregion Private Fields
	#endregion

	protected override void OnInit()
	{
		_configRelativeURL = "vip.json";
		_tableName = "vip";

		_privilegeConfigDatas = new Dictionary<int, PrivilegeConfig>();
	}

	protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
	{
		// The base load fills _config, which the privilegeConfig lookup below reads, so it must
		// run first.
		base.OnLoadConfig(textAsset);
		Dictionary<string, object> privilegeConfig = DictionaryConvert.dictionaryValue(_config, "privilegeConfig");

		foreach (KeyValuePair<string, object> item in privilegeConfig)
		{
			PrivilegeConfig data = new PrivilegeConfig();
			data.ReloadConfig(ObjectConvert.toDictionary (item.Value));
			// Entries are keyed by the parsed Id, not by the JSON key, so when two entries share
			// an Id only the later one is kept.
			_privilegeConfigDatas[data.Id] = data;
		}
		
	}

	public override void ChangeLanguage()
	{
		foreach (KeyValuePair<int, PrivilegeConfig> item in _privilegeConfigDatas)
		{
			item.Value.ChangeLanguage();
		}
	}

    /// <summary>
    /// Returns the same config section that OnLoadUserData splits by tier key.
    /// </summary>
    public Dictionary<string, object> GetVipConfig()
    {
        return DictionaryConvert.dictionaryValue(_config, "config");
    }

	protected override void OnLoadUserData()
	{
		// Each tier pairs the config entry and the user entry that share its key, and ReloadConfig
		// runs before ReloadData for every tier.
		Dictionary<string, object> vipConfig = DictionaryConvert.dictionaryValue(_config, "config");
		Dictionary<string, object> vipUseData = DictionaryConvert.dictionaryValue(_userData, "main");
		
		// Tier keys are built from ints with the same conversion that SetCacheData compares
		// against, so both paths address the same entries.
		string key = ObjectConvert.toString(1);

        _vipData = new VipData();
        _vipData.ReloadConfig(DictionaryConvert.dictionaryValue(vipConfig, key));
        _vipData.ReloadData(DictionaryConvert.dictionaryValue(vipUseData, key));

        string key2 = ObjectConvert.toString(2);
        _vipScoreData = new VipScoreData();
        _vipScoreData.ReloadConfig(DictionaryConvert.dictionaryValue(vipConfig, key2));
        _vipScoreData.ReloadData(DictionaryConvert.dictionaryValue(vipUseData, key2));

        string key3 = ObjectConvert.toString(3);
        _vip3Data = new VipData();
        _vip3Data.ReloadConfig(DictionaryConvert.dictionaryValue(vipConfig, key3));
        _vip3Data.ReloadData(DictionaryConvert.dictionaryValue(vipUseData, key3));

        string key4 = ObjectConvert.toString(4);
        _vip4Data = new VipData();
        _vip4Data.ReloadConfig(DictionaryConvert.dictionaryValue(vipConfig, key4));
        _vip4Data.ReloadData(DictionaryConvert.dictionaryValue(vipUseData, key4));

		// Recomputed on every user data load so the daily reward gates follow NTPManger's current
		// ZeroTimeStamp.
		ReloadTimeStamp();
	}

    /// <summary>
    /// 获取vip特权id
    /// </summary>
    /// <returns></returns>
    public List<PrivilegeLevelConfig> getVIPScoreLevels(int level)
    {
        // For each cf.PrivilegeId, keeps the level config unlocked at the given VIP level, and the
        // last qualifying entry encountered wins. Example: at level 3, with entries for VipLevel
        // 1, 3 and 5 in that order, the VipLevel 3 entry is kept; at level 0, with no VipLevel 0
        // entries, the list is empty.
        Dictionary<int, PrivilegeLevelConfig> privilegeIdWithLevels = new Dictionary<int, PrivilegeLevelConfig>();
        foreach (KeyValuePair<int, PrivilegeConfig> pair in _privilegeConfigDatas)
        {
            foreach (PrivilegeLevelConfig cf in pair.Value.LevelConfigList)
            {
                if (level >= cf.VipLevel)
                {
                    privilegeIdWithLevels[cf.PrivilegeId] = cf;
                }
            }
        }

        List<PrivilegeLevelConfig> retArr = DictionaryConvert.getValuesList(privilegeIdWithLevels);
        // Sorted ascending by Order, so the result does not depend on the dictionary's order.
        retArr.Sort((PrivilegeLevelConfig x, PrivilegeLevelConfig y) =>
        {
            return x.Order.CompareTo(y.Order);
        });

        return retArr;
    }

	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> changeData = ObjectConvert.toDictionary(userData);
		
		// An empty payload returns early, which skips the reload notifications and SaveUserData.
		if (DictionaryConvert.isEmpty(changeData))
			return;
		
		Dictionary<string, object> changeDataMain = DictionaryConvert.dictionaryValue(changeData, "main");
		Dictionary<string, object> userDataMain = DictionaryConvert.dictionaryValue(_userData, "main");
        // Only keys "1" to "4" under main are handled, and other keys are passed over. Each
        // handled tier reloads its cached object, writes the object's merged data back into
        // _userData main so the save below stores it, and posts DataReload with the object as
        // payload.
        foreach (KeyValuePair<string, object> pair in changeDataMain)
         {
            if (pair.Key == ObjectConvert.toString(1))
            {
                Dictionary<string, object> data1 = ObjectConvert.toDictionary(pair.Value);
                VipData cacheData = GetVipData();
                cacheData.ReloadData(data1);
                userDataMain[pair.Key] = cacheData.Data;
                NotificationCenter.Default.Post(VipNotification.DataReload, null, cacheData);
            }
            else if (pair.Key == ObjectConvert.toString(2))
            {
                Dictionary<string, object> data2 = ObjectConvert.toDictionary(pair.Value);
                VipScoreData cacheData = GetVipScoreData();
                cacheData.ReloadData(data2);
                userDataMain[pair.Key] = cacheData.UserData;
                NotificationCenter.Default.Post(VipNotification.DataReload, null, cacheData);
            }
            else if (pair.Key == ObjectConvert.toString(3))
            {
                Dictionary<string, object> data1 = ObjectConvert.toDictionary(pair.Value);
                VipData cacheData = GetVip3Data();
                cacheData.ReloadData(data1);
                userDataMain[pair.Key] = cacheData.Data;
                NotificationCenter.Default.Post(VipNotification.DataReload, null, cacheData);
            }
            else if (pair.Key == ObjectConvert.toString(4))
            {
                Dictionary<string, object> data1 = ObjectConvert.toDictionary(pair.Value);
                VipData cacheData = GetVip4Data();
                cacheData.ReloadData(data1);
                userDataMain[pair.Key] = cacheData.Data;
                NotificationCenter.Default.Post(VipNotification.DataReload, null, cacheData);
            }
         }

		// Saves once after all tiers are applied rather than once per tier.
		SaveUserData();
	}

	/// <summary>
	/// Runs after user data loads and after each successful daily or card daily claim. Both Can
	/// properties compare server time against the result.
	/// </summary>
	private void ReloadTimeStamp()
	{
		//服务器计时：因为服务器时间可能会慢，所以额外增加10秒
        ZeroTimeStamp = NTPManger.Instance.ZeroTimeStamp + 10;
	}

	
	#region Function

	public VipData GetVipData()
	{
		return _vipData;
	}

    public VipData GetVip3Data()
    {
        return _vip3Data;
    }

    public VipData GetVip4Data()
    {
        return _vip4Data;
    }

    public VipScoreData GetVipScoreData()
    {
        return _vipScoreData;
    }

    #region VipDailyReward

    /// <summary>
    /// 请求vip每天福利
    /// </summary>
    /// <returns></returns>
    public ServerErrorCode WebVipCardDailyReward()
    {
        // A call made while a request is pending returns NO_ERROR without sending another request.
        // The pending request's result notification still arrives.
        if (CheckingVipCardDailyReward)
        {
            return ServerErrorCode.NO_ERROR;
        }
        CheckingVipCardDailyReward = true;
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleVip, WebSocketActionVipCardDailyReward, WebVipCardDailyRewardHandler);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebVipCardDailyRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            // update common object data
            Dictionary<string, object> json = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeDict = DictionaryConvert.dictionaryValue(json, "changeObject");
            // Changed objects are applied before the timestamp refresh and the result
            // notification, so listeners see the updated data.
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeDict);

            ReloadTimeStamp();
        }

        // Cleared for success and failure alike, before posting, so a listener may request again
        // right away.
        CheckingVipCardDailyReward = false;
        NotificationCenter.Default.Post(VipNotification.VipCardDailyRewardResult, request, response);
    }

    /// <summary>
    /// 请求vip每天福利
    /// </summary>
    /// <returns></returns>
    public ServerErrorCode WebVipDailyReward()
	{
        // Same in-flight guard as the card reward but with its own flag, so both requests can be
        // pending at once.
        if (CheckingVipDailyReward)
        {
            return ServerErrorCode.NO_ERROR;
        }
        CheckingVipDailyReward = true;
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleVip, WebSocketActionVipDailyReward, WebVipDailyRewardHandler);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}
	
	private void WebVipDailyRewardHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			// update common object data
			Dictionary<string, object> json = ObjectConvert.toDictionary(response.Data);
			Dictionary<string, object> changeDict = DictionaryConvert.dictionaryValue(json, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeDict);
			
			// Only a successful claim re-reads ZeroTimeStamp; after a failure,
			// CanCheckVipDailyReward keeps its previous basis.
			ReloadTimeStamp();
		}

        CheckingVipDailyReward = false;
        NotificationCenter.Default.Post(VipNotification.VipDailyRewardResult, request, response);
	}

    #endregion

    public ServerErrorCode WebCostSkipAdTimes()
    {
        VipData vipData = GetVipData();
        // Only the tier-1 VipData expiry is checked. Example: ExpireTime 100 at server time 101
        // returns USER_NOT_VIP, while ExpireTime equal to the current time still passes.
        if (vipData.ExpireTime < NTPManger.Instance.time)
        {
            return ServerErrorCode.USER_NOT_VIP;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleVip, WebSocketActionCostSkipAdTimes, WebCostSkipAdTimesHandler);
        request.SetParams("id", vipData.ConfigData.VipId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    private void WebCostSkipAdTimesHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            // update common object data
            Dictionary<string, object> json = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeDict = DictionaryConvert.dictionaryValue(json, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeDict);
        }
        // No timestamp is refreshed here, and the result is posted whatever the error code.
        NotificationCenter.Default.Post(VipNotification.CostSkipAdTimesResult, request, response);
    }
	#endregion

}
