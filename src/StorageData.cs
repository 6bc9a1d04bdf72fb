/*
 * Reads storage configuration per level and tracks each storage's level, limits and contents.
 * StorageConfig turns a "levels" map into StorageLevelConfig entries and records the highest
 * level. StorageData merges server data, looks up its config through StorageDataHandler, and takes
 * the current and next level limits from it. Its current counts are read on demand from the
 * handler that matches the storage id. Per-manto collected amounts are kept with a running total.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using GameHTTP;
using UnityEngine;

public class StorageLevelConfig
{
	public StorageLevelConfig()
	{
	}

	public long Limit { get; private set; }
	public int UnlockCostId { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}

		// An empty or missing config leaves the previous values in place.
		Limit = DictionaryConvert.longValue(config, "limit");
		UnlockCostId = DictionaryConvert.intValue(config, "unlockCostId");
	}
}

public class StorageConfig
{
	public StorageConfig()
	{
	}

	public Dictionary<string, object> Config { get; private set; }
	public int Id { get; private set; }
	public string Name { get; private set; }
	public int MaxLevel { get; private set; }
	public Dictionary<int, StorageLevelConfig> Levels { get; private set; }

	public StorageLevelConfig GetLevelConfig(int level)
	{
		return DictionaryConvert.objectValue<int, StorageLevelConfig>(Levels, level);
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}

		// The incoming dictionary is kept as given, not copied.
		Config = config;

		Id = DictionaryConvert.intValue(Config, "id");
		Name = DictionaryConvert.stringValue(Config, "name");

		Dictionary<string, object> levels = DictionaryConvert.dictionaryValue(Config, "levels");
		Levels = new Dictionary<int, StorageLevelConfig>();

		int maxLevel = 0;
		foreach (var valuePair in levels)
		{
			StorageLevelConfig levelConfig = new StorageLevelConfig();
			levelConfig.ReloadConfig(ObjectConvert.toDictionary(valuePair.Value));
			// Level keys arrive as strings and are converted to ints. For keys "1", "2" and "5",
			// MaxLevel becomes 5, even though levels 3 and 4 are missing.
			int level = ObjectConvert.toInt(valuePair.Key);
			Levels.Add(level, levelConfig);
			maxLevel = Mathf.Max(maxLevel, level);
		}

		MaxLevel = maxLevel;
	}
}

public class StorageId
{
	public const int gold = 1;
	public const int ore = 2;
	public const int product = 3;
	public const int weapon = 4;
	public const int armor = 5;
	public const int props = 6;
}

public class StorageType
{
	public const string gold = "gold";
	public const string ore = "ore";
	public const string product = "product";
	/// <summary>
	/// FIRE holds the same value as product.
	/// </summary>
	public const string FIRE = product;
	public const string weapon = "weapon";
	public const string armor = "armor";
	public const string props = "props";
}

public class StorageData : IReloadData
{
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public StorageData()
	{
	}

	public Dictionary<string, object> Data
	{
		get
		{
			return _data;
		}
	}

	public int Id { get; private set; }
	public int Level { get; private set; }
	public StorageConfig Config { get; private set; }

	public long StashCurrent { get; set;}

	public long Current
	{
		get
		{
			// Gold, ore, product, weapon and armor each read a different handler; any other id,
			// props included, reports 0.
			if (Id == StorageId.gold)
			{
				return DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
			}
			else if (Id == StorageId.ore)
			{
				return DataHandler<OreDataHandler>.Instance.GetDisplayTotalCount();
			}
			else if (Id == StorageId.product)
			{
				long complexCount = DataHandler<ComplexDataHandler>.Instance.GetTotalCount();
				long materialCount = DataHandler<MaterialDataHandler>.Instance.GetTotalCount();
				return complexCount + materialCount;
			}
			else if (Id == StorageId.weapon)
			{
				return DataHandler<WeaponDataHandler>.Instance.getCurrentWeaponCount();
			}
			else if (Id == StorageId.armor)
			{
				return DataHandler<ArmorDataHandler>.Instance.getCurrentArmorCount();
			}
			return 0;
		}
	}
	
	public long RealCurrent
	{
		get
		{
			if (Id == StorageId.gold)
			{
				return DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
			}
			else if (Id == StorageId.ore)
			{
				// This is the only branch that differs from Current: it uses the real ore total
				// instead of the displayed one.
				return DataHandler<OreDataHandler>.Instance.GetRealTotalCount();
			}
			else if (Id == StorageId.product)
			{
				long complexCount = DataHandler<ComplexDataHandler>.Instance.GetTotalCount();
				long materialCount = DataHandler<MaterialDataHandler>.Instance.GetTotalCount();
				return complexCount + materialCount;
			}
			else if (Id == StorageId.weapon)
			{
				return DataHandler<WeaponDataHandler>.Instance.getCurrentWeaponCount();
			}
			else if (Id == StorageId.armor)
			{
				return DataHandler<ArmorDataHandler>.Instance.getCurrentArmorCount();
			}
			return 0;
		}
	}

	public long Limit { get; private set; }
	public long UpgradedLimit { get; private set; }
	public int UnlockCostId { get; private set; }

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}

		// Incoming entries are added into the existing dictionary, so id and level are read from
		// the combined data.
		DictionaryConvert.addEntriesFromDictionary(_data, data);

		Id = DictionaryConvert.intValue(_data, "id");
		Level = DictionaryConvert.intValue(_data, "level");

		Config = DataHandler<StorageDataHandler>.Instance.GetCacheConfig(Id);
		// The limit comes from the config for the current level.
		Limit = Config.GetLevelConfig(Level).Limit;

		StorageLevelConfig upgradedConfig = Config.GetLevelConfig(Level + 1);
		// At the highest level there is no next config, so both next-level values reset to 0.
		if (upgradedConfig != null)
		{
			UnlockCostId = upgradedConfig.UnlockCostId;
			UpgradedLimit = upgradedConfig.Limit;
		}
		else
		{
			UnlockCostId = 0;
			UpgradedLimit = 0;
		}
	}

	private Dictionary<int, long> _collectCounts = new Dictionary<int, long>();
	public long CollectCount { get; private set; }

	public void AddMantoCollect(int mantoId, long count)
	{
		long cachedCount = 0;
		_collectCounts.TryGetValue(mantoId, out cachedCount);
		// Counts add up per manto. Example: adding 10 and then 5 for manto 7 stores 15 and raises
		// CollectCount by 15.
		_collectCounts[mantoId] = count + cachedCount;
		CollectCount += count;
	}

	public void RemoveMantoCollect(int mantoId)
	{
		long cachedCount = 0;
		_collectCounts.TryGetValue(mantoId, out cachedCount);
		_collectCounts.Remove(mantoId);
		// Subtracts only that manto's stored total; an unknown manto subtracts 0.
		CollectCount -= cachedCount;
	}

	public void CleanMantoCollect()
	{
		_collectCounts.Clear();
		CollectCount = 0;
	}
}
