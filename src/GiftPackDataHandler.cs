using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

/// <summary>
/// Gift packs: their configs from "giftPack.json" ("config", keyed by id) and the player's offer
/// state from the user data ("main", keyed by id). Every configured pack has a GiftPackData, so
/// lookups by id or type find one before the server sent any state. A pack is on offer while it
/// is unlocked, inside its start and end time, not bought out, and, for a limited-time pack
/// without refresh, before its effect time ends. The lists of the boost, shop and event windows
/// are the packs on offer of their types, in config order.
/// </summary>
public sealed class GiftPackDataHandler : DataHandler<GiftPackDataHandler>
{
	public const string WebSocketModuleGiftPack = "GiftPack";
	public const string WebSocketActionCheckCanBuyPack = "checkCanBuyPack";
	public const string WebSocketActionBuyPack = "buyPack";

	private static readonly string[] LimitPackTypes = { GiftPackType.cowboyUpgrade, GiftPackType.decoration };
	private static readonly string[] UpgradePackTypes = { GiftPackType.levelGrowth, GiftPackType.levelGold, GiftPackType.tierPackage, GiftPackType.cowboySkill, GiftPackType.cowboyFood, GiftPackType.speedUpPropsPack };
	private static readonly string[] HirePackTypes = { GiftPackType.cowboyPackage };
	private static readonly string[] EquipPackTypes = { GiftPackType.cowboyEquipment };

	private Dictionary<int, GiftPackConfig> _configs;
	private List<GiftPackConfig> _configList;
	private Dictionary<int, GiftPackData> _datas;

	/// <summary>
	/// Set once the upgrade pack has been offered for a cowboy.
	/// </summary>
	public bool hasAssignCowboyForUpgradePack { get; set; }

	/// <summary>
	/// The gold packs on offer.
	/// </summary>
	public List<GiftPackData> GoldPackList
	{
		get { return GetLimitPackByType(GiftPackType.gold); }
	}

	protected override void OnInit()
	{
		_configRelativeURL = "giftPack.json";
		_tableName = "giftPack";
		_configs = new Dictionary<int, GiftPackConfig>();
		_configList = new List<GiftPackConfig>();
		_datas = new Dictionary<int, GiftPackData>();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		_configs.Clear();
		Dictionary<string, object> config = DictionaryConvert.dictionaryValue(_config, "config");
		if (config != null)
		{
			foreach (KeyValuePair<string, object> kvp in config)
			{
				GiftPackConfig packConfig = new GiftPackConfig();
				packConfig.ReloadConfig(ObjectConvert.toDictionary(kvp.Value));
				_configs[ObjectConvert.toInt(kvp.Key)] = packConfig;
			}
		}
		_configList = DictionaryConvert.getValuesList(_configs);
		_configList.Sort((x, y) => x.Order.CompareTo(y.Order));
	}

	protected override void OnLoadUserData()
	{
		_datas.Clear();
		foreach (GiftPackConfig config in _configList)
		{
			GetOrCreateData(config.Id);
		}
		Dictionary<string, object> main = DictionaryConvert.dictionaryValue(_userData, "main");
		if (main == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> kvp in main)
		{
			GetOrCreateData(ObjectConvert.toInt(kvp.Key)).ReloadData(ObjectConvert.toDictionary(kvp.Value));
		}
	}

	/// <summary>
	/// Entries of "main" merge into the packs' state, are saved, and the DataReload notification
	/// is posted.
	/// </summary>
	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> dict = ObjectConvert.toDictionary(userData);
		Dictionary<string, object> main = DictionaryConvert.dictionaryValue(dict, "main");
		if (DictionaryConvert.isEmpty(main))
		{
			return;
		}
		Dictionary<string, object> userDataMain = DictionaryConvert.dictionaryValue(_userData, "main");
		if (userDataMain == null)
		{
			userDataMain = new Dictionary<string, object>();
			_userData["main"] = userDataMain;
		}
		foreach (KeyValuePair<string, object> kvp in main)
		{
			GiftPackData data = GetOrCreateData(ObjectConvert.toInt(kvp.Key));
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
			userDataMain[kvp.Key] = data.Data;
		}
		SaveUserData();
		NotificationCenter.Default.Post(GiftPackNotification.DataReload);
	}

	public GiftPackConfig GetCacheConfig(int id)
	{
		return DictionaryConvert.objectValue<int, GiftPackConfig>(_configs, id);
	}

	public GiftPackData GetCacheData(int id)
	{
		return DictionaryConvert.objectValue<int, GiftPackData>(_datas, id);
	}

	/// <summary>
	/// True while the pack is on offer.
	/// </summary>
	private bool IsOnOffer(GiftPackData data)
	{
		GiftPackConfig config = data.Config;
		if (config == null)
		{
			return false;
		}
		if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", ObjectConvert.toString(data.Id)))
		{
			return false;
		}
		int now = NTPManger.Instance.time;
		if ((config.StartTime > 0 && now < config.StartTime) || (config.EndTime > 0 && now >= config.EndTime))
		{
			return false;
		}
		if (config.RefreshTime > 0)
		{
			// Reading it rolls a passed refresh window forward and clears BuyCount.
			int remainRefreshTime = data.RemainRefreshTime;
		}
		else if (config.EffectTime > 0 && data.RemainTime <= 0)
		{
			return false;
		}
		return config.BuyLimit <= 0 || data.BuyCount < config.BuyLimit;
	}

	/// <summary>
	/// The packs of the type on offer, in config order.
	/// </summary>
	public List<GiftPackData> GetLimitPackByType(string type)
	{
		return GetPackList(type);
	}

	public bool CheckHasPack(string type)
	{
		return GetLimitPackByType(type).Count > 0;
	}

	public List<GiftPackData> GetLimitPackList()
	{
		return GetPackList(LimitPackTypes);
	}

	public List<GiftPackData> GetUpgradePackList()
	{
		return GetPackList(UpgradePackTypes);
	}

	public List<GiftPackData> GetHirePackList()
	{
		return GetPackList(HirePackTypes);
	}

	public List<GiftPackData> GetEquipPackList()
	{
		return GetPackList(EquipPackTypes);
	}

	public List<GiftPackData> GetHalloweenDecorationPackList()
	{
		return GetPackList(GiftPackType.halloweenDecoration);
	}

	/// <summary>
	/// The event packs: the first on offer of their type, or null.
	/// </summary>
	public GiftPackData GetThanksgivingCowboyPack()
	{
		return GetFirstOnOffer(GiftPackType.thanksgivingCowboy);
	}

	public GiftPackData GetHalloweenCowboyPack()
	{
		return GetFirstOnOffer(GiftPackType.halloweenCowboy);
	}

	public GiftPackData GetStarterPack()
	{
		return GetFirstOnOffer(GiftPackType.starterPack);
	}

	/// <summary>
	/// The id of the first pack of the type on offer; 0 when none is.
	/// </summary>
	public int GetCurrentGrowthPack(string type)
	{
		GiftPackData data = GetFirstOnOffer(type);
		return data == null ? 0 : data.Id;
	}

	/// <summary>
	/// The first pack of the type in config order, on offer or not; null when none is configured.
	/// </summary>
	public GiftPackData GetLimitPackData(string type)
	{
		foreach (GiftPackConfig config in _configList)
		{
			if (config.Type == type)
			{
				return GetCacheData(config.Id);
			}
		}
		return null;
	}

	/// <summary>
	/// The refreshing pack of the type (gold, tierPackage, speedUpPropsPack); null when none is
	/// configured.
	/// </summary>
	public GiftPackData GetPeriodicPackData(string type)
	{
		foreach (GiftPackConfig config in _configList)
		{
			if (config.Type == type && config.RefreshTime > 0)
			{
				return GetCacheData(config.Id);
			}
		}
		return null;
	}

	/// <summary>
	/// The first gold pack on offer whose gold is more than shortCount, else the biggest one; null
	/// when no gold pack is on offer.
	/// </summary>
	public GiftPackData GetNeedGoldPack(long shortCount)
	{
		GiftPackData target = null;
		foreach (GiftPackData data in GoldPackList)
		{
			target = data;
			ShopProductConfig product = data.Config.ProductData;
			if (product != null && ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(product.LevelRewardId).Count > shortCount)
			{
				break;
			}
		}
		return target;
	}

	/// <summary>
	/// Asks the server whether the pack may be bought; the answer ("canBuy") comes with
	/// CheckCanBuyPackResult.
	/// </summary>
	public ServerErrorCode WebCheckCanBuyPack(int giftPackId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleGiftPack, WebSocketActionCheckCanBuyPack, WebCheckCanBuyPackHandler);
		request.SetParams("giftPackId", giftPackId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	private void WebCheckCanBuyPackHandler(HTTPRequest request, HTTPMessage response)
	{
		NotificationCenter.Default.Post(GiftPackNotification.CheckCanBuyPackResult, request, response);
	}

	/// <summary>
	/// Buys a pack paid in game currency: its product's cost must be held, else the lacking
	/// currency's code comes back and nothing is sent. BuyPackResult is posted once the server
	/// sold it.
	/// </summary>
	public ServerErrorCode WebBuyPack(int giftPackId)
	{
		GiftPackConfig config = GetCacheConfig(giftPackId);
		if (config != null && config.ProductData != null)
		{
			ServerErrorCode errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(config.ProductData.CostId);
			if (errorCode != ServerErrorCode.NO_ERROR)
			{
				return errorCode;
			}
		}
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleGiftPack, WebSocketActionBuyPack, WebBuyPackHandler);
		request.SetParams("giftPackId", giftPackId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	private void WebBuyPackHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode != ServerErrorCode.NO_ERROR)
		{
			return;
		}
		Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
		Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, ServerKey.ChangeObject);
		ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

		int giftPackId = request.Params.intValue("giftPackId");
		GiftPackConfig config = GetCacheConfig(giftPackId);
		if (config != null && config.ProductData != null)
		{
			ObjectKeyCount cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(config.ProductData.CostId);
			if (cost != null)
			{
				DataHandler<StatisticDataHandler>.Instance.LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameGiftPack + giftPackId, cost.Key, cost.Count);
			}
		}
		NotificationCenter.Default.Post(GiftPackNotification.BuyPackResult, request, response);
	}

	private GiftPackData GetOrCreateData(int id)
	{
		GiftPackData data = GetCacheData(id);
		if (data == null)
		{
			data = new GiftPackData();
			data.ReloadData(new Dictionary<string, object>() { { "id", id } });
			_datas[id] = data;
		}
		return data;
	}

	private GiftPackData GetFirstOnOffer(string type)
	{
		List<GiftPackData> list = GetPackList(type);
		return list.Count > 0 ? list[0] : null;
	}

	private List<GiftPackData> GetPackList(params string[] types)
	{
		List<GiftPackData> list = new List<GiftPackData>();
		foreach (GiftPackConfig config in _configList)
		{
			if (System.Array.IndexOf(types, config.Type) < 0)
			{
				continue;
			}
			GiftPackData data = GetCacheData(config.Id);
			if (data != null && IsOnOffer(data))
			{
				list.Add(data);
			}
		}
		return list;
	}
}
