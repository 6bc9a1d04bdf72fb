using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

/// <summary>
/// The player's storages (gold, ore, product, weapon, armor, props): their level configs from
/// "storage.json" ("config", keyed by storage id), their levels from the user data ("main", keyed
/// by storage id), what fills each of them, and the upgrade request. An upgrade costs the next
/// level's unlock cost; materials that are lacking are bought with dollars at their own cost
/// (MaterialConfig.CostId, per unit).
/// </summary>
public sealed class StorageDataHandler : DataHandler<StorageDataHandler>
{
	public const string WebSocketModuleStorage = "Storage";
	public const string WebSocketActionUpgradeStorage = "upgradeStorage";
	public const string DataReloadNotification = "StorageDataReload";
	public const string UpgradeResultNotification = "StorageUpgradeResult";

	private Dictionary<int, StorageConfig> _storageConfigs;
	private Dictionary<int, StorageData> _storageDatas;

	protected override void OnInit()
	{
		_configRelativeURL = "storage.json";
		_tableName = "storage";
		_storageConfigs = new Dictionary<int, StorageConfig>();
		_storageDatas = new Dictionary<int, StorageData>();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		_storageConfigs.Clear();
		Dictionary<string, object> config = DictionaryConvert.dictionaryValue(_config, "config");
		if (config == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> kvp in config)
		{
			StorageConfig storageConfig = new StorageConfig();
			storageConfig.ReloadConfig(ObjectConvert.toDictionary(kvp.Value));
			_storageConfigs[ObjectConvert.toInt(kvp.Key)] = storageConfig;
		}
	}

	protected override void OnLoadUserData()
	{
		_storageDatas.Clear();
		Dictionary<string, object> main = DictionaryConvert.dictionaryValue(_userData, "main");
		if (main == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> kvp in main)
		{
			StorageData data = new StorageData();
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
			_storageDatas[ObjectConvert.toInt(kvp.Key)] = data;
		}
	}

	/// <summary>
	/// Entries of "main" merge into the held storages (a new id makes a new one), are saved, and
	/// "StorageDataReload" is posted.
	/// </summary>
	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> dict = ObjectConvert.toDictionary(userData);
		if (DictionaryConvert.isEmpty(dict))
		{
			return;
		}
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
			int id = ObjectConvert.toInt(kvp.Key);
			StorageData data = GetCacheData(id);
			if (data == null)
			{
				data = new StorageData();
				_storageDatas[id] = data;
			}
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
			userDataMain[kvp.Key] = data.Data;
		}
		SaveUserData();
		NotificationCenter.Default.Post(DataReloadNotification);
	}

	public StorageConfig GetCacheConfig(int storageId)
	{
		return DictionaryConvert.objectValue<int, StorageConfig>(_storageConfigs, storageId);
	}

	public StorageData GetCacheData(int storageId)
	{
		return DictionaryConvert.objectValue<int, StorageData>(_storageDatas, storageId);
	}

	/// <summary>
	/// The storage of a StorageType name (gold, ore, product, weapon, armor, props).
	/// </summary>
	public StorageData GetCacheData(string storageType)
	{
		return GetCacheData(GetStorageId(storageType));
	}

	/// <summary>
	/// The storage an object of the type fills: resources go to gold, ore to ore, complex and
	/// material to product, weapons and armor to theirs, anything else to props.
	/// </summary>
	public StorageData GetStorageData(string objectType)
	{
		int storageId;
		switch (objectType)
		{
			case ObjectDataHandler.ObjectTypeResource:
				storageId = StorageId.gold;
				break;
			case ObjectDataHandler.ObjectTypeOre:
				storageId = StorageId.ore;
				break;
			case ObjectDataHandler.ObjectTypeComplex:
			case ObjectDataHandler.ObjectTypeMaterial:
				storageId = StorageId.product;
				break;
			case ObjectDataHandler.ObjectTypeWeapon:
				storageId = StorageId.weapon;
				break;
			case ObjectDataHandler.ObjectTypeArmor:
				storageId = StorageId.armor;
				break;
			default:
				storageId = StorageId.props;
				break;
		}
		return GetCacheData(storageId);
	}

	/// <summary>
	/// STORAGE_REACH_LIMIT when the storage of the StorageType name holds as much as its limit.
	/// </summary>
	public ServerErrorCode isStorageFull(string storageType)
	{
		StorageData data = GetCacheData(storageType);
		if (data != null && data.RealCurrent >= data.Limit)
		{
			return ServerErrorCode.STORAGE_REACH_LIMIT;
		}
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Takes each storage's present count as its stash, before a collection adds to them.
	/// </summary>
	public void StashCurrentCount()
	{
		foreach (StorageData data in _storageDatas.Values)
		{
			data.StashCurrent = data.RealCurrent;
		}
	}

	public int GetMaxStorageLevel(int storageId)
	{
		StorageConfig config = GetCacheConfig(storageId);
		return config == null ? 0 : config.MaxLevel;
	}

	/// <summary>
	/// The next level's unlock cost; empty at the highest level or when the next level is free.
	/// </summary>
	public List<ObjectKeyCount> GetUpgradeNeed(int storageId)
	{
		StorageData data = GetCacheData(storageId);
		if (data == null || data.UnlockCostId == 0)
		{
			return new List<ObjectKeyCount>();
		}
		return ConfigHandler<CostDataHandler>.Instance.GetCostList(data.UnlockCostId);
	}

	/// <summary>
	/// What lacks of each item of GetUpgradeNeed, in the same order (0 where enough is held).
	/// </summary>
	public List<ObjectKeyCount> GetLackMaterial(int storageId)
	{
		return ConfigHandler<ObjectDataHandler>.Instance.GetLackCountList(GetUpgradeNeed(storageId));
	}

	/// <summary>
	/// The dollars that buy the lacking materials of the upgrade.
	/// </summary>
	public long GetDollarNeed(int storageId)
	{
		long dollars = 0;
		foreach (ObjectKeyCount lack in GetLackMaterial(storageId))
		{
			if (lack.Count <= 0)
			{
				continue;
			}
			ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(lack.Key);
			if (config == null || config.Type != ObjectDataHandler.ObjectTypeMaterial)
			{
				continue;
			}
			int costId = DataHandler<MaterialDataHandler>.Instance.GetMaterialCostId(config.Fid);
			ObjectKeyCount unitCost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
			dollars += lack.Count * unitCost.Count;
		}
		return dollars;
	}

	/// <summary>
	/// True when the storage can go up a level with what is held, materials bought with dollars
	/// included.
	/// </summary>
	public bool IsEnoughToUpgrade(int storageId)
	{
		return CheckUpgrade(storageId) == ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Sends the upgrade once the checks pass and returns what stopped it otherwise.
	/// </summary>
	public ServerErrorCode WebUpgradeStorage(int storageId)
	{
		ServerErrorCode errorCode = CheckUpgrade(storageId);
		if (errorCode != ServerErrorCode.NO_ERROR)
		{
			return errorCode;
		}
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleStorage, WebSocketActionUpgradeStorage, WebUpgradeStorageHandler);
		request.SetParams("id", storageId);
		request.userData = GetDollarNeed(storageId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	private void WebUpgradeStorageHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, ServerKey.ChangeObject);
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			long dollars = ObjectConvert.toLong(request.userData, 0L);
			int storageId = request.Params.intValue("id");
			DataHandler<StatisticDataHandler>.Instance.LogSpendVirtualCurrencyEvent(StatisticDefine.ParamValueItemNameStorage + storageId, ShopProductType.dollar, dollars);
		}
		NotificationCenter.Default.Post(UpgradeResultNotification, request, response);
	}

	/// <summary>
	/// STORAGE_REACH_LIMIT at the highest level; a lacking cost that is not a material (gold …)
	/// gives its own code; DOLLAR_NOT_ENOUGH when the dollars for the lacking materials are not
	/// held.
	/// </summary>
	private ServerErrorCode CheckUpgrade(int storageId)
	{
		StorageData data = GetCacheData(storageId);
		if (data == null || data.Level >= GetMaxStorageLevel(storageId))
		{
			return ServerErrorCode.STORAGE_REACH_LIMIT;
		}
		ObjectDataHandler objectDataHandler = ConfigHandler<ObjectDataHandler>.Instance;
		foreach (ObjectKeyCount item in GetUpgradeNeed(storageId))
		{
			ObjectConfig config = objectDataHandler.GetObjectConfig(item.Key);
			if (config != null && config.Type == ObjectDataHandler.ObjectTypeMaterial)
			{
				continue;
			}
			ServerErrorCode code = objectDataHandler.CheckEnough(item);
			if (code != ServerErrorCode.NO_ERROR)
			{
				return code;
			}
		}
		long dollars = GetDollarNeed(storageId);
		if (dollars > 0)
		{
			return objectDataHandler.CheckEnough(new ObjectKeyCount(ShopProductType.dollar, dollars));
		}
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// The ore list of the storage screen: the kinds held, in config order.
	/// </summary>
	public List<ObjectConfig> GetOreList()
	{
		List<ObjectConfig> list = new List<ObjectConfig>();
		foreach (ObjectConfig config in ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfigs())
		{
			if (config.Type == ObjectDataHandler.ObjectTypeOre && DataHandler<OreDataHandler>.Instance.GetOreCount(config.Fid) > 0)
			{
				list.Add(config);
			}
		}
		return list;
	}

	/// <summary>
	/// The product list of the storage screen: the complexes and materials held, in config order.
	/// </summary>
	public List<ObjectConfig> GetProductList()
	{
		List<ObjectConfig> list = new List<ObjectConfig>();
		foreach (ObjectConfig config in ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfigs())
		{
			long count = 0;
			if (config.Type == ObjectDataHandler.ObjectTypeComplex)
			{
				ComplexData complexData = DataHandler<ComplexDataHandler>.Instance.GetCacheData(config.Fid);
				count = complexData == null ? 0 : complexData.count;
			}
			else if (config.Type == ObjectDataHandler.ObjectTypeMaterial)
			{
				MaterialData materialData = DataHandler<MaterialDataHandler>.Instance.GetCacheData(config.Fid);
				count = materialData == null ? 0 : materialData.count;
			}
			if (count > 0)
			{
				list.Add(config);
			}
		}
		return list;
	}

	/// <summary>
	/// The storage id of a StorageType name; 0 for an unknown one.
	/// </summary>
	private int GetStorageId(string storageType)
	{
		switch (storageType)
		{
			case StorageType.gold: return StorageId.gold;
			case StorageType.ore: return StorageId.ore;
			case StorageType.product: return StorageId.product;
			case StorageType.weapon: return StorageId.weapon;
			case StorageType.armor: return StorageId.armor;
			case StorageType.props: return StorageId.props;
		}
		return 0;
	}
}
