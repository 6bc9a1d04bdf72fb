/*
 * Holds one foreman's state, built from server dictionaries that ReloadData merges in, and derives
 * game values from it through the config and data handlers. These values include ability
 * descriptions, production counts over a span of seconds, combat power with the equipped weapon
 * and armor, level and tier caps, experience totals, and the price of clearing a skill cooldown.
 * ReloadData must run first, because Config, Grade, Tier and Level feed most getters.
 * ReloadRedisData keeps a separate store for the skill refresh count, which sets
 * CurrentIncreaseRate and so scales the cooldown cost. The linked MantoData is fetched lazily and
 * cached until MantoId changes or ReloadData resets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ForemanData : IObject
{
	public Dictionary<string, object> Data { get
		{
			return this._data;
		} }
	
	public int Id { get; private set; }

	public int ConfigId { get; private set; }

	public int MantoId { get; private set; }

	public int Grade { get; private set; }

	public int Tier { get; private set; }

	public int Level { get; private set; }

	public int EffectTime { get; private set; }

	public int Cooldown { get; private set; }

	public int WeaponInstanceId { get; private set; }

	public int ArmorInstanceId { get; private set; }

	public int Exp { get; private set; }

	public int SkillRefreshCount { get; private set; }

	public ForemanConfig Config { get; private set; }

	public bool Effecting { get
		{
			return true;
		} }

	public AbilityConfig ActiveAbilityData { get
		{
			return this.Config.ActiveAbilityData;
		} }

	public string ActiveAbilitySkillDesc { get
		{
			return this.Config.ActiveAbilityData.GetShowDesc(this.Grade, this.Tier, this.Level);
		} }

	public int ActiveAbilityEffectTime { get
		{
			return ConfigHandler<AbilityDataHandler>.Instance.GetEffectTime(this.Grade, this.Tier, this.Level);
		} }

	public int PassiveAbilitySkillCountInHour { get
		{
			return this.GetPassiveAbilitySkillCountInTime(3600);
		} }

	public int PassiveAbilitySkillCountInMinute { get
		{
			return this.GetPassiveAbilitySkillCountInTime(60);
		} }

	/// <summary>
	/// Counts the items the passive ability's product line makes in `time` seconds. Only whole
	/// cycles count: `time / product.Time` is integer division done before the float cast, so
	/// product.Time must be positive. The result is then scaled by GoldSpeedRate and ObjectCount
	/// and rounded up. Example: time 3600 and Time 300 give 12 cycles; with ObjectCount 2 and rate
	/// 1.5 the result is ceil(36) = 36. Returns 0 when the passive ability has no product line.
	/// </summary>
	public int GetPassiveAbilitySkillCountInTime(int time)
	{
		ProductLineConfig product = this.Config.PassiveAbilityData.GetParamProductLineConfigData();
		if (product == null)
		{
			return 0;
		}
		int productCount = Mathf.FloorToInt((float)(time / product.Time));
		return Mathf.CeilToInt(this.GoldSpeedRate*(float)product.ObjectCount*(float)productCount);
	}

	private MantoData _mantoData;
	private Dictionary<string, object> _data = new Dictionary<string, object>();
	private Dictionary<string, object> _redisData = new Dictionary<string, object>();

	/// <summary>
	/// Lazy cache of the manto this foreman is in. It is dropped when MantoId is 0 and fetched when
	/// MantoId is positive and nothing is cached. If the cache lookup returns null, the fetch
	/// repeats on every access. ReloadData clears the field so that a changed MantoId gets its own
	/// manto.
	/// </summary>
	public MantoData MantoData
	{
		get
		{
			if (this.MantoId == 0 && this._mantoData != null)
			{
				this._mantoData = null;
			}
			else if (this.MantoId > 0 && this._mantoData == null)
			{
				this._mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(this.MantoId);
			}
			return this._mantoData;
		}
	}

	public int ActiveAbilitySkillCountInHour { get
		{
			return this.GetActiveAbilitySkillCountInTime(3600);
		} }

	public int ActiveAbilitySkillCountInMinute { get
		{
			return this.GetActiveAbilitySkillCountInTime(60);
		} }

	/// <summary>
	/// Walks the current offline ore sections in order, summing whole product cycles in each one
	/// that starts before `time`, scaled by OreSpeedRate, ObjectCount and the section rate, and
	/// rounded up per section. Example: time 3600, sections 0–1800 at rate 1 and 1800–open at rate
	/// 0.5, Time 100, ObjectCount 1, speed 1. The first section gives 18 cycles, so 18; the second
	/// gives 1800 / 100 = 18 cycles, so ceil(9) = 9. The total is 27. Returns 0 without a manto or
	/// an ore line.
	/// </summary>
	public int GetActiveAbilitySkillCountInTime(int time)
	{
		MantoData mantoData = this.MantoData;
		if (mantoData == null)
		{
			return 0;
		}
		ProductLineConfig product = this.MantoData.config.OreLineConfig;
		if (product == null)
		{
			return 0;
		}
		int count = 0;
		int totalTime = 0;
		foreach(OfflineOreSectionLevelConfig sectionLevelConfig in DataHandler<ProductLineDataHandler>.Instance.CurrentOfflineOreSectionConfigs)
		{
			// The stop test compares the requested span with the section start, not with the time
			// already used.
			if (time <= sectionLevelConfig.startTime)
			{
				break;
			}
			// A section with endTime 0 or less is open-ended and takes all remaining time;
			// otherwise the remaining time is capped at the section's length.
			int sectionTime = sectionLevelConfig.endTime > 0 ? Mathf.Min(time - totalTime, sectionLevelConfig.endTime - sectionLevelConfig.startTime) : time - totalTime;
			int productCount = Mathf.FloorToInt((float)(sectionTime / product.Time));
			count += Mathf.CeilToInt(this.OreSpeedRate * product.ObjectCount * productCount * sectionLevelConfig.rate);
			// Only whole cycles advance totalTime, so leftover seconds in one section carry into
			// the next.
			totalTime += productCount * product.Time;
		}
		return count;
	}

	public string CooldownString { get
		{
			AbilityAttributeLevelConfig abilityAttributeLevelConfig = ConfigHandler<AbilityDataHandler>.Instance.GetAbilityConfig(this.Grade, this.Tier, this.Level);
			return abilityAttributeLevelConfig.CooldownString;
		} }

	public float OreSpeedRate
	{ get
		{
			float
				count =  DataHandler<ForemanDataHandler>.Instance.GetOreSpeedRate(this.Grade,this.Level);
			return count;
		} }
	

	public float GoldSpeedRate
	{ get
		{
			float
			count = DataHandler<ForemanDataHandler>.Instance.GetGoldSpeedRate(ConfigId,Config.DefaultGrade,this.Grade, this.Level);
			return count;
		} }
	
	public ObjectConfig GetObjectData { get
		{
			return this.Config.GetObjectData;
		} }

	public int Damage { get; private set; }

	public int Health { get; private set; }

	public int BulletCount { get; private set; }

	public float FillTime { get; private set; }

	/// <summary>
	/// Base Damage and Health set by ReloadData, raised by the weapon and armor found in their
	/// caches by instance id; a missing item leaves its base value. NudePower is the same formula
	/// without equipment, fixed at reload time.
	/// </summary>
	public long Power
	{
		get
		{
			int damage = this.Damage;
			WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(WeaponInstanceId);
			if (weaponData != null)
			{
				damage = weaponData.GetDamage(damage);
			}
			int health = this.Health;
			ArmorData armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(ArmorInstanceId);
			if (armorData != null)
			{
				health = armorData.GetHealth(health);
			}
			return DataHandler<ForemanDataHandler>.Instance.ComputePower(damage, health);
		}
	}

	public long NudePower { get; private set; }

	public int ProductAnimationCount { get; private set; }

	public int MaxLevel { get; private set; }

	public int MaxTier { get; private set; }

	public int CurrentTierMaxLevel { get; private set; }

	public bool CanUpgradeTier
	{
		get
		{
			return this.isCurrentTireMaxLevel && !this.isMaxTier;
		}
	}

	public int MaxExp
	{ get
		{
			return DataHandler<ForemanDataHandler>.Instance.GetGradeLevelExp(Grade, Level);
		}
	}
	
	/// <summary>
	/// Sums the per-level experience costs from the current level up to, but not including,
	/// MaxLevel. Example: Level 3 and MaxLevel 5 add the costs of levels 3 and 4. The sum is 0 at
	/// or past the cap, and the Exp already earned is not subtracted.
	/// </summary>
	public int MaxLevelExp
	{
		get
		{
			int exp = 0;
			for (int level = Level; level < MaxLevel; ++level)
			{
				exp += DataHandler<ForemanDataHandler>.Instance.GetGradeLevelExp(Grade, level);
			}
			return exp;
		}
	}

	/// <summary>
	/// Same sum as MaxLevelExp, but it stops at the current tier's level cap.
	/// </summary>
	public int CurrentTierMaxLevelExp
	{
		get
		{
			int exp = 0;
			for (int level = Level; level < CurrentTierMaxLevel; ++level)
			{
				exp += DataHandler<ForemanDataHandler>.Instance.GetGradeLevelExp(Grade, level);
			}
			return exp;
		}
	}

	public bool IsMaxGrade
	{ get
		{
			return this.Grade >= DataHandler<ForemanDataHandler>.Instance.MaxGrade;
		}
	}

	public bool IsMaxLevel 
	{ get
		{
			return this.Level >= this.MaxLevel;
		}
	}

	public bool isCurrentTireMaxLevel
	{ get
		{
			return this.Level >= this.CurrentTierMaxLevel;
		}
	}

	public bool IsInManto 
	{ get
		{
			return this.MantoId > 0;
		}
	}

	public bool IsInBattleTeam
	{ get
		{
			return DataHandler<BattlePrepareDataHandler>.Instance.CheckContainsForemanInBattle(this.Id);
		}
	}

	/// <summary>
	/// Cooldown is an absolute timestamp compared with NTP time, so the result counts down and is
	/// clamped at 0.
	/// </summary>
	public int CooldownRemainingTime 
	{ get
		{
			return Mathf.Max(0, this.Cooldown - NTPManger.Instance.time);
		}
	}
	
	/// <summary>
	/// Zero while skill refresh is free. Otherwise the base cost is multiplied by
	/// CurrentIncreaseRate, which stays 0 until ReloadRedisData or RestSkillRefreshCount sets it.
	/// </summary>
	public long CooldownCostCount
	{ get
		{
			if (DataHandler<ForemanDataHandler>.Instance.IsFreeSkillRefresh)
			{
				return 0;
			}
			return this.BaseCooldownCostCount * this.CurrentIncreaseRate;
		}
	}

	public long BaseCooldownCostCount
	{
		get
		{
			ObjectKeyCount costCount = DataHandler<ForemanDataHandler>.Instance.GetSkillRefreshTimeCostConfig();
			// Remaining time is charged in whole units, rounded up. Example: 250 s left with a 60
			// s unit gives ceil(4.17) = 5 units.
			int unit = Mathf.CeilToInt((float)Mathf.Max(0, this.CooldownRemainingTime) / (float)DataHandler<ForemanDataHandler>.Instance.SkillRefreshTimeUnit);
			return costCount.Count * unit;
		}
	}

	private ObjectKeyCount _cooldownCostData;
	/// <summary>
	/// Returns one shared ObjectKeyCount that is reloaded with the current key and cost on each
	/// access. A caller that keeps the reference sees it change on the next read.
	/// </summary>
	public ObjectKeyCount CooldownCostData 
	{ get
		{
			ObjectKeyCount costCount = DataHandler<ForemanDataHandler>.Instance.GetSkillRefreshTimeCostConfig();
			long count = this.CooldownCostCount;
			if (this._cooldownCostData == null)
			{
				this._cooldownCostData = new ObjectKeyCount(costCount.Key, count);
			}
			this._cooldownCostData.RealodData(costCount.Key, count);
			return this._cooldownCostData;
		}
	}

	public string FullHeadUrl { get
		{
			return this.Config.FullHeadUrl;
		}
	}

	public Dictionary<string, object> SkillIds { get; private set; }

	public int SkillLevel { get; private set; }

	public bool IsMaxSkillLevel { get
		{
			// Without a hero skill config the foreman never counts as at its maximum skill level.
			if (this.Config.HeroSkillData == null)
			{
				return false;
			}
			return this.SkillLevel >= this.Config.HeroSkillData.MaxLevel;
		} }

	public bool isMaxTier
	{
		get
		{
			return Tier >= MaxTier;
		}
	}

	public int BattleIndex = 0;
	/// <summary>
	/// Cooldown cost multiplier, floor(SkillRefreshIncreaseRate ^ SkillRefreshCount); set only by
	/// the two refresh methods below.
	/// </summary>
	public int CurrentIncreaseRate = 0;

	/// <summary>
	/// Merges the update into _data, so keys missing from a partial update keep their previous
	/// values, then re-derives every field. Config, Grade and Tier are set before the caps and
	/// attributes that depend on them, and Config must resolve or the attribute lookups at the end
	/// fail. Empty input leaves all state unchanged.
	/// </summary>
	public void ReloadData(Dictionary<string, object> data, bool checkNotification = true)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		if (!CommonConfig.IsProduction())
		{
			Common.Log("ReloadData " + JsonParse.SerializeObject(data));
		}
		DictionaryConvert.addEntriesFromDictionary(this._data, data);
		this.Id = DictionaryConvert.intValue(this._data, "id", 0);
		this.ConfigId = DictionaryConvert.intValue(this._data, "configId", 0);
		this.Config = DataHandler<ForemanDataHandler>.Instance.GetConfigData(this.ConfigId);
		this.MantoId = DictionaryConvert.intValue(this._data, "mantoId", 0);
		this._mantoData = null;
		this.Grade = DictionaryConvert.intValue(this._data, "grade", 0);
		this.Level = DictionaryConvert.intValue(this._data, "level", 1);
		this.EffectTime = DictionaryConvert.intValue(this._data, "effectTime", 0);
		this.Cooldown = DictionaryConvert.intValue(this._data, "cooldown", 0);
		this.Exp = DictionaryConvert.intValue(this._data, "exp", 0);
		this.Tier = DictionaryConvert.intValue(this._data, "tier", 0);
		this.WeaponInstanceId = DictionaryConvert.intValue(this._data, "weaponInstanceId", 0);
		this.ArmorInstanceId = DictionaryConvert.intValue(this._data, "armorInstanceId", 0);
		this.SkillIds = DictionaryConvert.dictionaryValue(this._data, "skillIds", null);
		this.MaxLevel = DataHandler<ForemanDataHandler>.Instance.GetForemanMaxLevel(this.Grade);
		this.MaxTier = DataHandler<ForemanDataHandler>.Instance.GetForemanMaxTier(this.Grade);
		this.CurrentTierMaxLevel = DataHandler<ForemanDataHandler>.Instance.GetForemanMaxLevelByTier(this.Grade, this.Tier);
		// When SkillIds is empty, SkillLevel keeps its previous value; otherwise the level comes
		// from the first key only.
		if (DictionaryConvert.isEmpty(this.SkillIds))
		{
			this.SkillIds = new Dictionary<string, object>();
		}
		else
		{
			List<string> skillIds = DictionaryConvert.getKeysList(this.SkillIds);
			string key = ListConvert.stringValue(skillIds, 0);
			Dictionary<string, object> skillData = DictionaryConvert.dictionaryValue(this.SkillIds, key, null);
			this.SkillLevel = DictionaryConvert.intValue(skillData, "level", 0);
		}
		this.ProductAnimationCount = DictionaryConvert.intValue(DataHandler<ProductLineDataHandler>.Instance.cowboyProductAnimationCountConfig, this.Grade.ToString(), 0);
		// The cooldown recovery notification is scheduled only when the caller allows it, a
		// cooldown is pending, and the foreman is in a manto.
		if (checkNotification && this.CooldownRemainingTime > 0 && this.IsInManto)
		{
			SingletonData<NotificationManager>.Instance.SchedulCowboySkillCDRecover();
		}
		this.Damage = DataHandler<ForemanDataHandler>.Instance.GetAttributeDamage(this.Config.Id, this.Config.DefaultGrade, this.Grade, this.Tier, this.Level);
		this.Health = DataHandler<ForemanDataHandler>.Instance.GetAttributeHealth(this.Config.Id, this.Config.DefaultGrade, this.Grade, this.Tier, this.Level);
		this.BulletCount = DataHandler<ForemanDataHandler>.Instance.GetAttributeBulletCount(this.Config.Id, this.Config.DefaultGrade, this.Grade, this.Tier, this.Level);
		this.FillTime = DataHandler<ForemanDataHandler>.Instance.GetAttributeFillTime(this.Config.Id, this.Config.DefaultGrade, this.Grade, this.Tier, this.Level);
		this.NudePower = DataHandler<ForemanDataHandler>.Instance.ComputePower(this.Damage, this.Health);
	}

	/// <summary>
	/// Merges non-empty input, then always recomputes from the stored count. Example: increase rate
	/// 2 with count 3 gives floor(8) = 8, and count 0 gives 1.
	/// </summary>
	public void ReloadRedisData(Dictionary<string, object> data)
	{
		if (!DictionaryConvert.isEmpty(data))
		{
			DictionaryConvert.addEntriesFromDictionary(this._redisData, data);
		}
		this.SkillRefreshCount = DictionaryConvert.intValue(this._redisData, "skillRefreshCount", 0);
		this.CurrentIncreaseRate = Mathf.FloorToInt(Mathf.Pow((float)DataHandler<ForemanDataHandler>.Instance.SkillRefreshIncreaseRate, (float)this.SkillRefreshCount));
	}

	/// <summary>
	/// Setting the count to 0 makes the multiplier floor(rate ^ 0) = 1.
	/// </summary>
	public void RestSkillRefreshCount()
	{
		this._redisData["skillRefreshCount"] = 0;
		this.SkillRefreshCount = 0;
		this.CurrentIncreaseRate = Mathf.FloorToInt(Mathf.Pow((float)DataHandler<ForemanDataHandler>.Instance.SkillRefreshIncreaseRate, (float)this.SkillRefreshCount));
	}
}
