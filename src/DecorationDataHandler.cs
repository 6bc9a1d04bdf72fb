/*
 * Holds decoration config from JSON, plus the player's decoration instances and per-config shop
 * records from user data, and sends buy, assign and remove requests over the WebSocket.
 * OnLoadConfig fills the config map and list. OnLoadUserData fills instances from userData "main"
 * and shop records from "configMain". Server pushes to SetCacheData update those caches in place,
 * write them back to userData, save, and post notifications for each item and then for the list.
 * The request handlers pass changed objects to ModuleManager and post a result notification
 * whether or not the call succeeded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameHTTP;
using GameLib.NotificationCenter;

sealed class DecorationDataHandler : DataHandler<DecorationDataHandler>
{
	// WebSocket
	public const string WebSocketModuleDecoration = "Decoration";
	public const string WebSocketActionBuyDecoration = "buyDecoration";
	public const string WebSocketActionSellDecoration = "sellDecoration";
	public const string WebSocketActionAssignDecoration = "assignDecoration";
	public const string WebSocketActionRemoveDecoration = "removeDecoration";
	/// <summary>
	/// User-defaults key for the list of newly bought decoration ids that drives the lobby
	/// animation.
	/// </summary>
	public const string newDecorationList = "newDecorationList";
	public const string isNewUnlockDecoration = "isNewUnlockDecoration";

	/// <summary>
	/// Config by config id. _decorationDataList holds the same values as a list and is rebuilt on
	/// each config load.
	/// </summary>
	private Dictionary<int, DecorationConfig> _decorationDatas;
	private List<DecorationConfig> _decorationDataList;
	/// <summary>
	/// Reused result lists: each getter clears and refills its list, so a list returned earlier
	/// changes on the next call.
	/// </summary>
	private List<DecorationConfig> _sellInShopDecorationList = new List<DecorationConfig>();
	private List<DecorationConfig> _sellInShopIapDecorations = new List<DecorationConfig>();

	/// <summary>
	/// Owned decorations by instance id, with _decorationInstantList holding their values.
	/// _decorationConfigUserDatas holds shop records, such as buy counts, by config id.
	/// </summary>
	private Dictionary<int, DecorationData> _decorationInstants;
	private List<DecorationData> _decorationInstantList;
	private Dictionary<int, DecorationShopData> _decorationConfigUserDatas;

	protected override void OnInit()
	{
		_decorationDatas = new Dictionary<int, DecorationConfig>();
		_decorationInstants = new Dictionary<int, DecorationData>();
		_decorationConfigUserDatas = new Dictionary<int, DecorationShopData>();

		_configRelativeURL = "decoration.json";
		_tableName = "decoration";
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		_decorationDatas.Clear();
		Dictionary<string, object> config = DictionaryConvert.dictionaryValue<string, object>(_config, "config");
		foreach (KeyValuePair<string, object> kvp in config)
		{
			DecorationConfig data = new DecorationConfig();
			// Config keys arrive as strings and are stored as int ids.
			_decorationDatas[ObjectConvert.toInt(kvp.Key)] = data;
			data.ReloadConfig(ObjectConvert.toDictionary(kvp.Value));
		}
		_decorationDataList = DictionaryConvert.getValuesList<int, DecorationConfig>(_decorationDatas);
	}

	protected override void OnLoadUserData()
	{
		_decorationInstants.Clear();
		var main = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
		foreach (KeyValuePair<string, object> kvp in main)
		{
			DecorationData data = new DecorationData();
			_decorationInstants[ObjectConvert.toInt(kvp.Key)] = data;
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
		}
		_decorationInstantList = DictionaryConvert.getValuesList<int, DecorationData>(_decorationInstants);

		_decorationConfigUserDatas.Clear();
		var configMain = DictionaryConvert.dictionaryValue<string, object>(_userData, "configMain");
		foreach (KeyValuePair<string, object> kvp in configMain)
		{
			DecorationShopData data = new DecorationShopData();
			_decorationConfigUserDatas[ObjectConvert.toInt(kvp.Key)] = data;
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
		}

		// 控制显示播放大厅新出现装饰的动画
		object newDecorationObject = Common.ObjectFromUserDefaults(newDecorationList);
		// The stored value is read back and rewritten through an as-cast, so only a List<object>
		// is kept; any other value is stored as null.
		var decorationList = newDecorationObject as List<object>;
		Common.SetObjectToUserDefaults(decorationList, newDecorationList);
	}

	public DecorationConfig GetConfigData(int configId)
	{
		return DictionaryConvert.objectValue<int, DecorationConfig>(_decorationDatas, configId);
	}

	public DecorationShopData GetConfigUserData(int configId)
	{
		return DictionaryConvert.objectValue<int, DecorationShopData>(_decorationConfigUserDatas, configId);
	}

	public DecorationConfig[] GetConfigDatas()
	{
		// Returns a copy, so callers cannot reorder the shared list.
		return _decorationDataList.ToArray();
	}

	public List<DecorationConfig> GetSellInShopDecorationList()
	{
		_sellInShopDecorationList.Clear();

		foreach (DecorationConfig kv in _decorationDataList)
		{
			// A nonzero CostId marks a decoration that is bought with in-game currency.
			if (kv.CostId != 0)
			{
				_sellInShopDecorationList.Add(kv);
			}
		}

		return _sellInShopDecorationList;
	}

	public List<DecorationConfig> GetSellInShopIapDecoration()
	{
		_sellInShopIapDecorations.Clear();

		// Each limited gift pack of type shopDecoration is traced from product to first reward to
		// object config. The object config's Fid is taken as the decoration config id.
		List<GiftPackData> giftPackList = DataHandler<GiftPackDataHandler>.Instance.GetLimitPackByType("shopDecoration");
		
		foreach (GiftPackData giftPackData in giftPackList)
		{
			ShopProductConfig productConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(giftPackData.Config.ProductId);
			ObjectKeyCount reward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(productConfig.RewardId);
			ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key);

			DecorationConfig _newDecorationConfig = this.GetConfigData(objectConfig.Fid);
			// These writes land on the shared config object, so GetConfigData afterwards returns
			// it with GiftPackId and ProductId set.
			_newDecorationConfig.GiftPackId = giftPackData.Id;
			_newDecorationConfig.ProductId = giftPackData.Config.ProductId;

			_sellInShopIapDecorations.Add(_newDecorationConfig);
		}

		return _sellInShopIapDecorations;
	}

	public Dictionary<int, DecorationConfig> GetAllConfigData()
	{
		return _decorationDatas;
	}

	public DecorationConfig GetConfigDataByInstantId(int instantId)
	{
		DecorationData data = GetCacheData(instantId);
		// Expects instantId to exist; a missing instance leaves data null.
		return GetConfigData(data.ConfigId);
	}

	/// <summary>
	/// Sorts the shared instance list in place. Unassigned decorations (MantoId 0) come first, by
	/// OreSpeedRate descending; assigned ones follow, by MantoId ascending. For example, A (MantoId
	/// 0, rate 2), B (MantoId 0, rate 5) and C (MantoId 7) sort to B, A, C.
	/// </summary>
	public List<DecorationData> GetInstanceDatasSort()
	{
		_decorationInstantList.Sort(
			(x, y) =>
			{
				int bigger1 = x.MantoId == 0 ? 0 : 1;
				int bigger2 = y.MantoId == 0 ? 0 : 1;
				int ret = bigger1.CompareTo(bigger2);
				if (ret != 0)
				{
					return ret;
				}
				if (x.MantoId != 0 && y.MantoId != 0)
				{
					ret = x.MantoId.CompareTo(y.MantoId);
				}
				if (x.MantoId == 0 && y.MantoId == 0)
				{
					// Negating the comparison puts a higher OreSpeedRate first.
					ret = -x.DecorationConfig.OreSpeedRate.CompareTo(y.DecorationConfig.OreSpeedRate);
				}
				return ret;
			}
		);
		return _decorationInstantList;
	}

	/// <summary>
	/// Returns the first instance found with this MantoId, or null; with mantoId 0 it matches any
	/// unassigned decoration.
	/// </summary>
	public DecorationData GetDecorationByMantoId(int mantoId)
	{
		DecorationData targetDecorationData = null;
		foreach (KeyValuePair<int, DecorationData> d in _decorationInstants)
		{
			if (d.Value.MantoId == mantoId)
			{
				targetDecorationData = d.Value;
				break;
			}
		}
		return targetDecorationData;
	}

	public DecorationData GetCacheData(int instantId)
	{
		return DictionaryConvert.objectValue<int, DecorationData>(_decorationInstants, instantId);
	}

	/// <summary>
	/// Only the configured freeDecorationId can be free, and only when its buy count equals an
	/// entry of freeCountList. With the list [0, 3], counts 0 and 3 are free and count 1 is not.
	/// </summary>
	public bool CheckIsFree(int configId)
	{
		int freeDecorationId = DictionaryConvert.intValue<string, object>(_config, "freeDecorationId");
		if(configId == freeDecorationId)
		{
			List<object> list = DictionaryConvert.listValue<string, object>(_config, "freeCountList");
			// With no shop record for the free id yet, the buy count is taken as 0.
			DecorationShopData shopData = GetConfigUserData(configId);
			int buyCount = shopData == null ? 0 : shopData.BuyCount;
			foreach (object freeCount in list)
			{
				if(ObjectConvert.toInt(freeCount) == buyCount)
				{
					return true;
				}
			}
		}
		return false;
	}

	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> dict = ObjectConvert.toDictionary(userData);
		if (DictionaryConvert.isEmpty(dict))
		{
			return;
		}

		object maxid;
		// maxId is copied only when the push carries it.
		if (dict.TryGetValue("maxId", out maxid))
		{
			_userData["maxId"] = maxid;
		}

		Dictionary<string, object> main = DictionaryConvert.dictionaryValue<string, object>(dict, "main");
		Dictionary<string, object> configMain = DictionaryConvert.dictionaryValue<string, object>(dict, "configMain");
		Dictionary<string , object> userDataMain = DictionaryConvert.dictionaryValue<string , object>(_userData, "main");

		foreach (KeyValuePair<string, object> kvp in main)
		{
			DecorationData data = GetNewCacheData(kvp);
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
			// The reloaded instance's Data is written back into userData "main" so the saved copy
			// matches the cache; each instance posts DataReload with itself as payload.
			userDataMain[kvp.Key] = data.Data;

			NotificationCenter.Default.Post(DecorationNotification.DataReload, null, data);
		}

		if (!ObjectConvert.isNull(configMain))
		{
			Dictionary<string, object> userDataConfigMain = DictionaryConvert.dictionaryValue<string, object>(_userData, "configMain");
			foreach (KeyValuePair<string, object> kvp in configMain)
			{
				DecorationShopData data = LoadConfigUserData(kvp);
				// Shop records are written under userData "configMain", where OnLoadUserData
				// reads them.
				userDataConfigMain[kvp.Key] = data.Data;

				NotificationCenter.Default.Post(DecorationNotification.DataReload, null, data);
			}
		}

		SaveUserData();

		// The list is rebuilt from the map so that instances added by GetNewCacheData appear in
		// it.
		_decorationInstantList = DictionaryConvert.getValuesList<int, DecorationData>(_decorationInstants);

		NotificationCenter.Default.Post(DecorationNotification.DataReloadList);
	}

	/// <summary>
	/// Returns the cached instance for the key's id, first creating and registering an empty one
	/// when it is absent.
	/// </summary>
	private DecorationData GetNewCacheData(KeyValuePair<string, object> kvp)
	{
		int instantId = ObjectConvert.toInt(kvp.Key);
		DecorationData cache = GetCacheData(instantId);
		if (cache == null)
		{
			cache = new DecorationData();
			_decorationInstants[instantId] = cache;
		}

		return cache;
	}

	/// <summary>
	/// Finds or creates the shop record for the key's config id and reloads it from the value.
	/// </summary>
	private DecorationShopData LoadConfigUserData(KeyValuePair<String, object> kvp)
	{
		int configId = ObjectConvert.toInt(kvp.Key);
		DecorationShopData userdata = GetConfigUserData(configId);
		if (userdata == null)
		{
			userdata = new DecorationShopData();
			_decorationConfigUserDatas[configId] = userdata;
		}

		userdata.ReloadData(ObjectConvert.toDictionary(kvp.Value));

		return userdata;
	}

	/// <summary>
	/// 购买装饰
	/// </summary>
	/// <param name="configId">配置表id</param>
	/// <param name="count">购买个数</param>
	public ServerErrorCode WebBuyDecoration(int configId, int count = 1)
	{
		DecorationConfig config = GetConfigData(configId);
		// Free purchases skip the local cost check; a paid one returns the CheckEnough error
		// without sending anything.
		bool isFree = DataHandler<DecorationDataHandler>.Instance.CheckIsFree(configId);
		if (!isFree)
		{
			ServerErrorCode error = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(config.CostConfig);
			if (error != ServerErrorCode.NO_ERROR)
			{
				return error;
			}
		}

		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleDecoration, WebSocketActionBuyDecoration, WebBuyDecorationHandler);
		request.SetParams("decorationConfigId", configId);
		// isFree travels on the request so the handler knows whether to log currency spent.
		request.userData = isFree;
		request.RequestStart();

		// NO_ERROR here means the request was sent; the outcome arrives in
		// WebBuyDecorationHandler.
		return ServerErrorCode.NO_ERROR;
	}

	void WebBuyDecorationHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data);

			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject");
			// Instance ids of new decorations are read from changeObject.decoration.main.
			Dictionary<string, object> changeObjectDecoration = DictionaryConvert.dictionaryValue<string, object>(DictionaryConvert.dictionaryValue<string, object>(changeObject, "decoration"), "main");

			// 控制显示播放大厅新出现装饰的动画
			List<object> dataList = Common.ObjectFromUserDefaults(newDecorationList) as List<object>;
			// New ids are appended to the stored list, which is created if absent, before
			// ModuleManager applies the changes.
			if(changeObjectDecoration.Count > 0)
			{
				if (ObjectConvert.isNull(dataList))
				{
					dataList = new List<object>();
				}

				foreach(KeyValuePair<string, object> kvp in changeObjectDecoration)
				{
					dataList.Add(ObjectConvert.toInt(kvp.Key));
				}
			}
			Common.SetObjectToUserDefaults(dataList, newDecorationList);

			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

			bool free = ObjectConvert.toBool(request.userData);
			if (!free)
			{
				// The config id is read back from the request params so the spend can be logged
				// with the config's cost key and count.
				int configId = DictionaryConvert.intValue<string, object>(request.Params, "decorationConfigId");
				DecorationConfig config = GetConfigData(configId);
				ObjectKeyCount decroationCost = config.CostConfig;
				DataHandler<StatisticDataHandler>.Instance.LogDecorationSpendVirtualCurrencyEvent(configId, decroationCost.Key, decroationCost.Count);
			}
		}
		// BuyResult is posted on success and failure alike, with the request and response.
		NotificationCenter.Default.Post(DecorationNotification.BuyResult, request, response);
	}

	public ServerErrorCode WebAssignDecoration(int mantoId, int instantId)
	{
		// No local check is made here; the server decides whether the assignment is valid.
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleDecoration, WebSocketActionAssignDecoration, WebAssignDecorationHandler);
		request.SetParams("mantoId", mantoId);
		request.SetParams("decorationInstanceId", instantId);
		request.RequestStart();

		return ServerErrorCode.NO_ERROR;
	}

	void WebAssignDecorationHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data);
			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
		}
		NotificationCenter.Default.Post(DecorationNotification.AssignDecorationResult, request, response);
	}

	public ServerErrorCode WebRemoveDecoration(int mantoId ,int instantId)
	{
		// Returns ILLEGAL_DECORATION_ID without sending anything when no local instance carries
		// this MantoId.
		DecorationData decorationdata = DataHandler<DecorationDataHandler>.Instance.GetDecorationByMantoId(mantoId);
		if (decorationdata == null)
		{
			return ServerErrorCode.ILLEGAL_DECORATION_ID;
		}
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleDecoration, WebSocketActionRemoveDecoration, WebRemoveDecorationHandler);
		request.SetParams("mantoId", mantoId);
		request.SetParams("decorationInstanceId", instantId);

		request.RequestStart();

		return ServerErrorCode.NO_ERROR;
	}

	void WebRemoveDecorationHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data);
			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

		}

		// Posted whether or not the removal succeeded.
		NotificationCenter.Default.Post(DecorationNotification.RemoveDecorationResult, request, response);
	}
}
