/*
 * Keeps the client-side model of the player's foremen. It parses the protobuf foreman table into
 * configs and growth rules, rebuilds owned foremen from saved user data and later partial updates,
 * and answers UI queries about attributes, costs, sorting and whether an upgrade is affordable.
 * OnLoadConfig must run before any growth or cost query, because they all read
 * ConfigRoot.GrowthConfig. Owned foremen are stored in a dictionary keyed by instance id as a
 * string, plus a list built from it after loads, updates and removals. Server actions go out as
 * WebSocket requests in the Foreman module, and their handlers apply the returned changeObject
 * through ModuleManager and post notifications.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Google.Protobuf.Collections;

using GameLib.NotificationCenter;
using GameLib.Language;
using GameHTTP;

/// <summary>
/// Reached elsewhere in this class through DataHandler&lt;ForemanDataHandler&gt;.Instance. Several
/// queries fill and return member lists or dictionaries, so a later call reuses and overwrites the
/// object an earlier caller got back.
/// </summary>
public sealed class ForemanDataHandler : DataHandler<ForemanDataHandler>
{
	/// <summary>
	/// Module name for every request this class sends. Each action constant below is the server
	/// action passed next to it in WebSocketRequest.CreateRequest.
	/// </summary>
	public const string WebSocketModuleForeman = "Foreman";
	public const string WebSocketActionHireForeman = "hireForeman";
	public const string WebSocketActionFireForeman = "fireForeman";
	public const string WebSocketActionAssignForeman = "assignForeman";
	public const string WebSocketActionRemoveForeman = "removeForeman";
	public const string WebSocketActionTriggerSkill = "triggerSkill";
	public const string WebSocketActionAddWeapon = "addWeapon";
	public const string WebSocketActionRemoveWeapon = "removeWeapon";
	public const string WebSocketActionAddArmor = "addArmor";
	public const string WebSocketActionRemoveArmor = "removeArmor";
	public const string WebSocketActionAddProp = "addProp";
	public const string WebSocketActionRemoveProp = "removeProp";
	public const string WebSocketActionUpgradeForeman = "upgradeForeman";
	public const string WebSocketActionSpeedUpSkillCooldown = "speedUpSkillCooldown";
	public const string WebSocketActionUpgradeStar = "upgradeStar";
	public const string WebSocketActionUpgradeTier = "upgradeTier";
	public const string WebSocketActionBatchUpgradeForeman = "batchUpgradeForeman";

	/// <summary>
	/// GetBattleAttributes walks this array and fills only keys that have a matching branch there.
	/// A key added here without such a branch is silently left out of the result.
	/// </summary>
	public static string[] AttributeKeys = new string[] { AttributeDamageKey, AttributeHealthKey, AttributeBulletCountKey, AttributeFillTimeKey};
	/// <summary>
	/// Selects which entry of GrowthConfig.AttributeConfig becomes _foremanAttributeBaseConfig in
	/// OnLoadConfig. Changing it only takes effect on the next config load.
	/// </summary>
	public static int BaseForemanId = 1;
	public const string AttributeDamageKey = "damage";
	public const string AttributeHealthKey = "health";
	public const string AttributeBulletCountKey = "bulletCount";
	public const string AttributeFillTimeKey = "fillTime";
	public const string AttributeActiveSkillKey = "activeSkill";
	public const string BatchUpgradeForemanTipsKey = "batchUpgradeForemanTipsKey";

	//基本config数据
	private Dictionary<int, ForemanConfig> _configDatas;
	//基本config列表
	private List<ForemanConfig> _configDataList;
	//已招募的牛仔
	private Dictionary<string, ForemanData> _foremanDatas;
	/// <summary>
	/// List built from _foremanDatas.getValuesList. GetPowerForemans, GetHighStarSortForemans and
	/// GetPowerSortForemans sort it in place, so its order, and the result of order-dependent
	/// lookups such as getInMantoCanUpgradeForeman, depends on which of them ran last.
	/// </summary>
	private List<ForemanData> _foremanDataList;

	/// <summary>
	/// Copied from GrowthConfig on config load. ForemanUpgradeInfo uses MaxGrade to stop its
	/// experience simulation.
	/// </summary>
	public int OptionalCount { get; private set; }
	public int MaxGrade { get; private set; }

	/// <summary>
	/// Attribute table for BaseForemanId. GetForemanAttributeLevelConfig takes the grade, tier and
	/// level multipliers from here.
	/// </summary>
	private ForemanAttributeConfig _foremanAttributeBaseConfig;

	public ForemanConfigRoot ConfigRoot { get; private set; }

	// 刷新能力
	public int SkillRefreshCount { get; private set; }

	/// <summary>
	/// Compared with SkillRefreshCount, which comes from user data, to decide whether a cooldown
	/// speed-up is free.
	/// </summary>
	public int SkillRefreshFreeCount { get; private set; }

	public float SkillRefreshIncreaseRate { get; private set; }

	public int SkillRefreshTimeUnit { get; private set; }

	/// <summary>
	/// Cost id resolved lazily by GetSkillRefreshTimeCostConfig.
	/// </summary>
	public int SkillRefreshTimeCostId { get; private set; }

	public int ZeroTimeStamp { get; private set; }

	/// <summary>
	/// The speed-up is free only while the used count is strictly below the free count. With
	/// FreeCount 3, a count of 2 is free; at 3 it is not, and WebSpeedUpSkillCooldown then checks
	/// the foreman's cooldown cost.
	/// </summary>
	public bool IsFreeSkillRefresh { get { return SkillRefreshFreeCount > SkillRefreshCount; } }

	/// <summary>
	/// Filled on first use by GetSkillRefreshTimeCostConfig and cleared by CleanCacheData.
	/// Reloading the config does not clear it.
	/// </summary>
	private ObjectKeyCount _skillRefreshTimeCostConfig;

	/// <summary>
	/// Result object that GetConsumeFoodCostNeedGold reuses. Anyone holding an earlier result sees
	/// it change on the next call.
	/// </summary>
	private ObjectKeyCount _getConsumeFoodCostNeedGold;

	/// <summary>
	/// Reused result of UpgradeStarInfo.
	/// </summary>
	private ForemanUpgradeInfoData _upgradeStarInfo;

	/// <summary>
	/// Reused result of ForemanUpgradeInfo.
	/// </summary>
	private ForemanUpgradeInfoData _foremanUpgradeInfo;

	/// <summary>
	/// Reused result of GetConsumeCostNeedGold.
	/// </summary>
	private ObjectKeyCount _getConsumeCostNeedGold;

	/// <summary>
	/// Undoes the registration made in OnInit. A finalizer runs only when the garbage collector
	/// reclaims the instance, so the registration lasts at least that long.
	/// </summary>
	~ForemanDataHandler()
	{
		NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this);
	}

	/// <summary>
	/// Creates the two dictionaries before any config or user data arrives, since both load paths
	/// clear and fill them. It also sets the inherited asset name, table name and protobuf flag
	/// that describe where the config comes from; OnLoadConfig then parses the asset with
	/// ForemanConfigRoot.Parser.
	/// </summary>
	protected override void OnInit()
	{
		this._configDatas = new Dictionary<int, ForemanConfig>();
		this._foremanDatas = new Dictionary<string, ForemanData>();


		this._configRelativeURL = "foreman.bytes";
		this._tableName = "foreman";
		this.isProtobuf = true;
		// At each PassZeroTimeNotification, the per-foreman skill refresh counts are reset. The
		// handler's own SkillRefreshCount is not changed here; it is only set from user data.
		NotificationCenter.Default.Register("PassZeroTimeNotification", this, (NotificationMessage a) => {
			this.ResetSkillRefreshCount();
		});
	}

	/// <summary>
	/// Drops the cached cost config and all owned foremen, then asks ObjectDataHandler to clear its
	/// "foreman" type data. _foremanDataList is not rebuilt here, so it keeps the old entries until
	/// the next user-data load or update.
	/// </summary>
	public override void CleanCacheData()
	{
		_skillRefreshTimeCostConfig = null;
		_foremanDatas.Clear();
		ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("foreman");
	}

	/// <summary>
	/// Runs the base load first, then parses the whole table. It copies the growth and
	/// skill-refresh values into properties and flattens the Config map into _configDatas and
	/// _configDataList.
	/// </summary>
	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

		ConfigRoot = ForemanConfigRoot.Parser.ParseFrom(textAsset.bytes);

		OptionalCount = ConfigRoot.GrowthConfig.OptionalCount;
		MaxGrade = ConfigRoot.GrowthConfig.MaxGrade;

		// Every GetAttribute* call depends on this lookup. If BaseForemanId has no entry,
		// GetForemanAttributeLevelConfig has no table to read.
		_foremanAttributeBaseConfig = ConfigRoot.GrowthConfig.AttributeConfig.objectValue(BaseForemanId);

		ForemanSkillRefreshConfig skillRefreshConfig = ConfigRoot.SkillRefreshConfig;
		SkillRefreshFreeCount = skillRefreshConfig.FreeCount;
		SkillRefreshIncreaseRate = skillRefreshConfig.IncreaseRate;
		// The time-cost section supplies both the refresh time unit and the cost id used by
		// GetSkillRefreshTimeCostConfig.
		ForemanSkillRefreshConfig.Types.TimeCost timeCost = skillRefreshConfig.TimeCost;
		SkillRefreshTimeUnit = timeCost.Time;
		SkillRefreshTimeCostId = timeCost.TimeCostId;

		// Clearing first makes a reload replace the previous set instead of keeping ids that the
		// new table no longer contains.
		_configDatas.Clear();
		MapField<int, ForemanConfig> foremanConfigsConfig = ConfigRoot.Config;
		foreach (KeyValuePair<int, ForemanConfig> kv in foremanConfigsConfig)
		{
			// Each config gets ReloadData before it is stored, so lookups through GetConfigData
			// return already-prepared objects.
			kv.Value.ReloadData();
			_configDatas[kv.Key] = kv.Value;
		}

		// Taken in dictionary order. GetLackForemans later sorts this list in place by
		// DefaultGrade.
		this._configDataList = this._configDatas.getValuesList();
	}

	/// <summary>
	/// Restores the refresh count (0 if absent), then creates one ForemanData per entry under
	/// "main". Entries are keyed by instance id as a string.
	/// </summary>
	protected override void OnLoadUserData()
	{
		this.SkillRefreshCount = this._userData.intValue("skillRefreshCount", 0);
		// Dictionary.Add throws on a key that is already present, so clearing is required when
		// user data is loaded a second time.
		this._foremanDatas.Clear();
		System.Collections.Generic.Dictionary<string, System.Object> objects = this._userData.dictionaryValue("main");
		foreach (KeyValuePair<string, object> kv in objects)
		{
			string oid = kv.Key;
			ForemanData data = new ForemanData();
			// The object is added before ReloadData fills it, under the same string key the user
			// data uses.
			this._foremanDatas.Add(kv.Key, data);
			data.ReloadData(kv.Value.toDictionary(), true);
		}
		// Rebuilt after the loop so the list reflects exactly the freshly loaded set.
		this._foremanDataList = DictionaryConvert.getValuesList<string, ForemanData>(this._foremanDatas);
	}

	/// <summary>
	/// Called from the daily PassZeroTimeNotification registered in OnInit. Each owned foreman
	/// resets its own count.
	/// </summary>
	public void ResetSkillRefreshCount()
	{
		foreach (KeyValuePair<string, ForemanData> kv in _foremanDatas)
		{
			ForemanData foremanData = kv.Value;
			foremanData.RestSkillRefreshCount();
		}
	}

	//计算战力
	public Int64 ComputePower(int damage, int health)
	{
		// Weighted sum of damage and health, cast to Int64. With rates 2.5 and 0.3, damage 120 and
		// health 500 give 300 + 150 = 450. Any fractional part is dropped by the cast.
		return (Int64)(damage * ConfigRoot.GrowthConfig.PowerDamageRate + health * ConfigRoot.GrowthConfig.PowerHealthRate);
	}

	//刷新花费配置
	public ObjectKeyCount GetSkillRefreshTimeCostConfig()
	{
		// Resolved once from CostDataHandler and then reused until CleanCacheData nulls it.
		if (_skillRefreshTimeCostConfig == null)
		{
			_skillRefreshTimeCostConfig = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(SkillRefreshTimeCostId);
		}
		return _skillRefreshTimeCostConfig;
	}
		
	//Tier以内最大等级
	public int GetForemanMaxLevelByTier(int grade, int tier)
	{
		// Walks grade, then tier, to the tier's MaxLevel. The looked-up entries are not checked
		// for null.
		ForemanGradeConfig foremanGradeConfig = ConfigRoot.GrowthConfig.GradeConfig.objectValue(grade);
		return foremanGradeConfig.Tiers.objectValue(tier).MaxLevel;
	}

	//大阶段的最大等级
	public int GetForemanMaxLevel(int grade)
	{
		// The level cap for the whole grade, as opposed to the per-tier cap from
		// GetForemanMaxLevelByTier.
		ForemanGradeConfig foremanGradeConfig = ConfigRoot.GrowthConfig.GradeConfig.objectValue(grade);
		return foremanGradeConfig.MaxLevel;
	}

	//大阶段下最大的tier
	public int GetForemanMaxTier(int grade)
	{
		// Highest tier for the grade. Upgrade checks treat 0 as a grade without tiers.
		ForemanGradeConfig foremanGradeConfig = ConfigRoot.GrowthConfig.GradeConfig.objectValue(grade);
		return foremanGradeConfig.MaxTier;
	}
		
	//矿速增加比例
	public float GetOreSpeedRate(int grade, int level)
	{
		// Per-level Speed value from SpeedRateConfig, indexed by grade and then level.
		return ConfigRoot.GrowthConfig.SpeedRateConfig.objectValue(grade).Levels.objectValue(level).Speed;
	}

	/// <summary>
	/// Product of three factors: the grade/level gold speed, the born-grade factor and the
	/// per-config factor. With 1.2, 1.5 and 2.0 the result is 3.6.
	/// </summary>
	public float GetGoldSpeedRate(int configId, int bornGrade, int grade, int level)
	{
		ForemanGrowthConfig growthConfig = ConfigRoot.GrowthConfig;
		float gradeLevelGoldSpeed = growthConfig.SpeedRateConfig.objectValue(grade).Levels.objectValue(level).GoldSpeed;
		BornGradeProductionConfig bornGradeProductionConfig = growthConfig.BornGradeProductionConfig.objectValue(bornGrade);
		ForemanBaseProductionConfig foremanBaseProductionConfig = growthConfig.ForemanProductionConfig.objectValue(configId);
		return gradeLevelGoldSpeed * bornGradeProductionConfig.GoldSpeed * foremanBaseProductionConfig.GoldSpeed;
	}
		
	/// <summary>
	/// A non-zero MantoId means the foreman is assigned to a manto; GetFreeForemans treats 0 as
	/// unassigned. Returns a new list.
	/// </summary>
	public List<ForemanData> getInMantoForemans()
	{
		return _foremanDataList.FindAll((ForemanData x) => { return x.MantoId != 0 ; });
	}

	/// <summary>
	/// Same set as getInMantoForemans, with the sort applied to that new list, not to the shared
	/// one.
	/// </summary>
	public List<ForemanData> getInMantoForemansSort()
	{
		List<ForemanData> foremanDatas = getInMantoForemans();
		// Grade descending, then level descending, then ConfigId and Id ascending. For example,
		// grade 5 level 3 comes before grade 5 level 2, which comes before grade 4 level 9.
		foremanDatas.Sort((ForemanData x, ForemanData y) => 
			{
				int ret = x.Grade.CompareTo(y.Grade);
				if (ret != 0)
				{
					return - ret;
				}
				ret = x.Level.CompareTo(y.Level);
				if (ret != 0)
				{
					return - ret;
				}
				ret = x.ConfigId.CompareTo(y.ConfigId);
				if (ret != 0)
				{
					return ret;
				}

				ret = x.Id.CompareTo(y.Id);
				return ret;
			}
		);
		return foremanDatas;
	}

	/// <summary>
	/// Returns the first match in the current order of _foremanDataList: a foreman assigned to a
	/// manto and below both its current-tier cap and its overall cap. Returns null when there is
	/// none.
	/// </summary>
	public ForemanData getInMantoCanUpgradeForeman()
	{
		return _foremanDataList.Find((ForemanData x) => { return x.MantoId != 0 && (!x.isCurrentTireMaxLevel && !x.IsMaxLevel); });
	}

	/// <summary>
	/// New list of owned foremen that are not in the battle team.
	/// </summary>
	public List<ForemanData> getNotInTeamForemans()
	{
		return _foremanDataList.FindAll((ForemanData x) => { return !x.IsInBattleTeam; });
	}

	public List<ForemanData> getInTeamForemans()
	{
		return _foremanDataList.FindAll((ForemanData x) => { bool val = true; return x.IsInBattleTeam == val; });
	}

	/// <summary>
	/// Sorts the shared list itself and returns it, not a copy, so the caller's list is the
	/// handler's live list. Order is power descending, then ConfigId and Id ascending.
	/// </summary>
	public List<ForemanData> GetPowerForemans()
	{
		_foremanDataList.Sort((x, y) => 
			{
				int result = -x.Power.CompareTo(y.Power);
				if (result != 0)
				{
					return result;
				}
				result = x.ConfigId.CompareTo(y.ConfigId);
				if (result != 0)
				{
					return result;
				}

				result = x.Id.CompareTo(y.Id);
				return result;
			}
		);
		return this._foremanDataList;
	}

	/// <summary>
	/// Same ordering as GetPowerForemans, applied to a new list of foremen outside the battle team.
	/// </summary>
	public List<ForemanData> GetNotInBattlePowerForemans()
	{
		List<ForemanData> foremans = getNotInTeamForemans();

		foremans.Sort((x, y) => 
			{
				int result = - x.Power.CompareTo(y.Power);
				if (result != 0)
				{
					return result;
				}
				result = x.ConfigId.CompareTo(y.ConfigId);
				if (result != 0)
				{
					return result;
				}

				result = x.Id.CompareTo(y.Id);
				return result;
			}
		);
		return foremans;
	}

	/// <summary>
	/// Shared result list that each call to GetBattleTypeSortForemans clears.
	/// </summary>
	private List<ForemanData> _getBattleTypeSortForemans = new List<ForemanData>();
	/// <summary>
	/// Puts the given ids first, in the order given, skipping ids that are not owned. It then
	/// appends every other owned foreman sorted by power descending, then ConfigId and Id
	/// ascending. With ids [7, 3], foremen 7 and 3 lead and the rest follow by power.
	/// </summary>
	public List<ForemanData> GetBattleTypeSortForemans(List<int> ids)
	{
		List<ForemanData> foremans = _foremanDataList.FindAll((obj) => {
			return ! ids.Contains(obj.Id);
		});
		this._getBattleTypeSortForemans.Clear();
		foreach (int id in ids)
		{
			ForemanData obj = GetCacheData(id);
			if (obj != null)
			{
				this._getBattleTypeSortForemans.Add(obj);
			}
		}
		foremans.Sort((x, y) => 
			{
				int result = x.Power.CompareTo(y.Power);
				if (result != 0)
				{
					return - result;
				}
				result = x.ConfigId.CompareTo(y.ConfigId);
				if (result != 0)
				{
					return result;
				}

				result = x.Id.CompareTo(y.Id);
				return result;
			}
		);
		this._getBattleTypeSortForemans.AddRange(foremans);
		return _getBattleTypeSortForemans;
	}

	/// <summary>
	/// Shared result reused by every call to getCanUpgradeLevelEatFoodDict.
	/// </summary>
	private Dictionary<string, int> _getCanUpgradeLevelEatFoodDict = new Dictionary<string, int>();
	/// <summary>
	/// Greedy food plan to raise one level. It returns null for an unknown foreman, at the current
	/// tier's cap, when no experience is needed, when the food runs out, or when the combined cost
	/// exceeds the amount of resource 1. Otherwise it returns food id string to count.
	/// </summary>
	public Dictionary<string, int> getCanUpgradeLevelEatFoodDict(int instanceId)
	{
		ForemanData data = GetCacheData(instanceId);
		if (data == null)
		{
			return null;
		}
		
		if (data.isCurrentTireMaxLevel)
		{
			return null;
		}
		
		// ShowCount of resource 1 is the budget that the combined cost is compared against.
		Int64 goldCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
		// Only the cost of moving from the current level to the next one is charged below.
		int upgradeLevel = data.Level + 1;
		int needExp = data.MaxExp - data.Exp;
		if (needExp <= 0)
		{
			return null;
		}
		_getCanUpgradeLevelEatFoodDict.Clear();
		// Only level-type foods with a positive count take part, in the order FoodDataHandler
		// returns them.
		List<FoodData> foodDatas = DataHandler<FoodDataHandler>.Instance.GetFoodDatas((FoodData x) => { return x.Count > 0 && x.Config.Type == "level"; });



	
		foreach (FoodData obj in foodDatas)
		{
			if (needExp <= 0)
			{
				break;
			}
			// Takes as many of this food as needed, rounded up, capped by what is owned. With 250
			// exp needed, food A (100 exp, 2 owned) gives ceil(2.5)=3, capped to 2, leaving 50.
			// Food B (30 exp, 5 owned) gives ceil(1.67)=2, leaving -10. The plan is {A:2, B:2}.
			int foodCount = Mathf.CeilToInt((float)needExp / (float)obj.Config.Exp);
			int scale = Mathf.Min((int)obj.Count, foodCount);
			needExp -= scale * obj.Config.Exp;
			_getCanUpgradeLevelEatFoodDict[obj.Id.toString()] = scale;
		}


		// Experience still missing after every food is used means the level cannot be reached.
		if (needExp > 0)
		{
			return null;
		}
		// The total is the food consumption cost for this grade plus the level cost. With equal
		// grades and level to level+1, GetUpgradeLevelNeedGold returns just the cost entry of the
		// current level.
		ObjectKeyCount objFood = GetConsumeFoodCostNeedGold(data.Grade, _getCanUpgradeLevelEatFoodDict);
		long goldNeed = GetUpgradeLevelNeedGold(data.Grade, data.Grade, data.Level, upgradeLevel);
		Int64 NeedGold = objFood.Count + goldNeed;
		if (NeedGold > goldCount)
		{
			return null;
		}
		return _getCanUpgradeLevelEatFoodDict;
	}

	/// <summary>
	/// Star (grade) upgrade check. The foreman must be at its overall max level, below the top
	/// grade, and either at its max tier or in a grade with no tiers. The resource must cover the
	/// star cost, and grade foods plus same-grade foremen must reach the current grade number.
	/// </summary>
	public bool getCanUpgrade(int instanceId)
	{
		ForemanData data = GetCacheData(instanceId);
		if (data == null)
		{
			return false;
		}
		// Rejects a foreman not yet at max level, one already at top grade, and one that still has
		// tiers to climb (MaxTier non-zero and not reached).
		if (!data.IsMaxLevel || data.IsMaxGrade || (!data.isMaxTier && data.MaxTier != 0))
		{
			return false;
		}
		Int64 goldCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
		var objGold = GetUpgradeStarNeedGold(data.Grade);
		if (objGold.Count > goldCount)
		{
			return false;
		}
		// Grade foods whose configured grade equals this foreman's grade.
		List<FoodData> foodDatas = DataHandler<FoodDataHandler>.Instance.GetFoodDatas((FoodData x) => { return x.Config.Type == "grade" && x.Config.Grade == data.Grade; });
		// With no battle list, this counts every other owned foreman of the same grade, including
		// ones in the battle team.
		ForemanData[] theSameStarForemans = GetTheSameStarForeman(data);



		//第一个升级材料不为空，判断卡和道具之和是否达到升级所需牛仔数量
		if (foodDatas.Count != 0)
		{
			// Only the first matching food entry's count is added. For example, at grade 3 with 1
			// food and 2 same-grade foremen, 1 + 2 >= 3 allows the upgrade.
			return (foodDatas[0].Count + theSameStarForemans.Length) >= data.Grade;
		}
		else
		{
			return theSameStarForemans.Length >= data.Grade;
		}
	}

	/// <summary>
	/// Tier upgrade check. The foreman must be at the current tier's level cap, below its overall
	/// cap, below max grade and max tier, in a grade that has tiers, and the tier cost must be
	/// covered.
	/// </summary>
	public bool getCanUpgradeTier(int instanceId)
	{
		ForemanData data = GetCacheData(instanceId);
		if (data == null)
		{
			return false;
		}
		if (data.isMaxTier || data.IsMaxGrade || data.IsMaxLevel || !data.isCurrentTireMaxLevel || data.MaxTier == 0)
		{
			return false;
		}
		Int64 goldCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
		// Reads the cost list by position: the first entry is the tier food amount needed, the
		// second is compared against resource 1.
		List<ObjectKeyCount> needCost = GetUpgardeTierNeedObjectKeyCount(data.Config.DefaultGrade, data.Grade, data.Tier);
		Int64 foodTierNeedCountInt = needCost[0].Count;
		Int64 goldCountInt = needCost[1].Count;
		if (goldCountInt > goldCount)
		{
			return false;
		}
		// The count of the first tier-type food is the only stock compared with the required
		// amount.
		List<FoodData> foodDatas = DataHandler<FoodDataHandler>.Instance.GetFoodDatas((FoodData x) => { return  x.Config.Type == "tier" ; });
		Int64 foodTierCurrentHad = foodDatas[0].Count;
		return foodTierCurrentHad >= foodTierNeedCountInt;
	}
		
	//是否有空闲牛仔比出战牛仔稀有度高
	public bool haveIdleHighStarCowboy()
	{
		// Keeps the lowest grade seen in the battle team and the highest grade seen outside it. It
		// returns true once the former is below the latter. Since one only falls and the other
		// only rises, checking inside the loop gives the same answer as checking after a full
		// pass. With no team members, battleCount stays at Int32.MaxValue and the result is false.
		int battleCount = Int32.MaxValue;
		int notGrade = 0;
		foreach (ForemanData obj in _foremanDataList)
		{
			if (obj.IsInBattleTeam)
			{
				battleCount = Mathf.Min(battleCount, obj.Grade);
			}
			else
			{
				notGrade = Mathf.Max(notGrade, obj.Grade);
			}
			if (battleCount < notGrade)
			{
				return true;
			}
		}
		return false;
	}

	//比出战牛仔稀有度高的空闲牛仔稀有度
	public int haveIdleHighStarCowboyGrade()
	{
		// Uses the same scan as haveIdleHighStarCowboy but returns the idle maximum at the moment
		// the condition first holds. That is the highest idle grade seen so far in list order,
		// which can be below the highest idle grade overall. Returns 0 when the condition never
		// holds.
		int battleCount = Int32.MaxValue;
		int notGrade = 0;
		foreach (ForemanData obj in _foremanDataList)
		{
			if (obj.IsInBattleTeam)
			{
				battleCount = Mathf.Min(battleCount, obj.Grade);
			}
			else
			{
				notGrade = Mathf.Max(notGrade, obj.Grade);
			}
			if (battleCount < notGrade)
			{
				return notGrade;
			}
		}
		return 0;
	}

	/// <summary>
	/// Stops at the first id that can be upgraded. An empty list gives false.
	/// </summary>
	public bool CheckInBattleCanUpgradeList(List<int> battleList)
	{
		bool result = false;
		//检查出战列表是否有能够升级的牛仔
		foreach (int id in battleList)
		{
			result = CheckInBattleCanUpgradeId(id);
			if (result)
			{
				break;
			}
		}
		return result;
	}

	//检查出战列表是否有能够升级的牛仔
	public bool CheckInBattleCanUpgradeId(int id)
	{
		// Tries the tier, star and food level-up checks in that order and returns at the first
		// success. The food check overwrites the shared dictionary held by
		// getCanUpgradeLevelEatFoodDict.
		ForemanData data = GetCacheData(id);
		if (data == null)
		{
			return false;
		}
		bool canUpgradeTier = getCanUpgradeTier(id);
		if (canUpgradeTier)
		{
			return true;
		}
		bool canUpgrade = getCanUpgrade(id);
		if (canUpgrade)
		{
			return true;
		}
		Dictionary<string, int> foodResult = getCanUpgradeLevelEatFoodDict(id);
		if (foodResult != null)
		{
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// Walks grade, tier and level in the base attribute table. Only the final level entry can come
	/// back null to the caller; missing grade or tier entries are not checked.
	/// </summary>
	private ForemanAttributeLevelConfig GetForemanAttributeLevelConfig(int grade, int tier, int level)
	{
		ForemanAttributeGradeConfig attrGradeConfig = _foremanAttributeBaseConfig.Grades.objectValue(grade);
		ForemanAttributeTierConfig attrTierConfig = attrGradeConfig.Tiers.objectValue(tier);
		return attrTierConfig.Levels.objectValue(level);
	}

	/// <summary>
	/// Fills the three refs in order and stops with a logged error at the first missing table. Refs
	/// not reached keep the caller's value, which every caller here sets to null, so callers test
	/// all three.
	/// </summary>
	private void GetAttributeConfig(int foremanId, int defaultGrade, int grade, int tier, int level, ref BornGradeAttributeConfig bornConfig, ref ForemanBaseAttributeConfig baseConfig, ref ForemanAttributeLevelConfig levelConfig)
	{
		bornConfig = ConfigRoot.GrowthConfig.BornGradeAttributeConfig.objectValue(defaultGrade);
		if (bornConfig == null)
		{
			Debug.LogError("foremanId:" + foremanId + " defaultGrade:" + defaultGrade + " bornGradeAttributeConfig is null");
			return;
		}
		baseConfig = ConfigRoot.GrowthConfig.ForemanAttributeConfig.objectValue(foremanId);
		if (baseConfig == null)
		{
			Debug.LogError("foremanId:" + foremanId + " defaultGrade:" + defaultGrade + " foremanAttributeConfig is null");
			return;
		}
		levelConfig = GetForemanAttributeLevelConfig(grade, tier, level);
		if (levelConfig == null)
		{
			Debug.LogError("foremanId:" + foremanId + " grade:" + grade + " tier:" + tier + " level:" + level + " levelConfig is null");
			return;
		}
	}

	/// <summary>
	/// The three damage multipliers are multiplied and rounded up. For example, 10.2 × 1.5 × 1.0 =
	/// 15.3 becomes 16. Returns 0 when any table is missing.
	/// </summary>
	public int GetAttributeDamage(int foremanId, int defaultGrade, int grade, int tier, int level)
	{
		BornGradeAttributeConfig bornConfig = null;
		ForemanBaseAttributeConfig baseConfig = null;
		ForemanAttributeLevelConfig levelConfig = null;
		GetAttributeConfig(foremanId, defaultGrade, grade, tier, level, ref bornConfig, ref baseConfig, ref levelConfig);
		if (bornConfig == null || baseConfig == null || levelConfig == null)
		{
			return 0;
		}
		return Mathf.CeilToInt(levelConfig.Damage * bornConfig.Damage * baseConfig.Damage);
	}

	/// <summary>
	/// Same three-table product as damage, using the Health fields, rounded up.
	/// </summary>
	public int GetAttributeHealth(int foremanId, int defaultGrade, int grade, int tier, int level)
	{
		BornGradeAttributeConfig bornConfig = null;
		ForemanBaseAttributeConfig baseConfig = null;
		ForemanAttributeLevelConfig levelConfig = null;
		GetAttributeConfig(foremanId, defaultGrade, grade, tier, level, ref bornConfig, ref baseConfig, ref levelConfig);
		if (bornConfig == null || baseConfig == null || levelConfig == null)
		{
			return 0;
		}
		return Mathf.CeilToInt(levelConfig.Health * bornConfig.Health * baseConfig.Health);
	}

	/// <summary>
	/// Same product using BulletCount, rounded up to a whole count.
	/// </summary>
	public int GetAttributeBulletCount(int foremanId, int defaultGrade, int grade, int tier, int level)
	{
		BornGradeAttributeConfig bornConfig = null;
		ForemanBaseAttributeConfig baseConfig = null;
		ForemanAttributeLevelConfig levelConfig = null;
		GetAttributeConfig(foremanId, defaultGrade, grade, tier, level, ref bornConfig, ref baseConfig, ref levelConfig);
		if (bornConfig == null || baseConfig == null || levelConfig == null)
		{
			return 0;
		}
		return Mathf.CeilToInt(levelConfig.BulletCount * bornConfig.BulletCount * baseConfig.BulletCount);
	}

	/// <summary>
	/// Same product using FillTime, but passed through toRound(1) instead of being rounded up, so
	/// it stays a float.
	/// </summary>
	public float GetAttributeFillTime(int foremanId, int defaultGrade, int grade, int tier, int level)
	{
		BornGradeAttributeConfig bornConfig = null;
		ForemanBaseAttributeConfig baseConfig = null;
		ForemanAttributeLevelConfig levelConfig = null;
		GetAttributeConfig(foremanId, defaultGrade, grade, tier, level, ref bornConfig, ref baseConfig, ref levelConfig);
		if (bornConfig == null || baseConfig == null || levelConfig == null)
		{
			return 0;
		}
		return (levelConfig.FillTime * bornConfig.FillTime * baseConfig.FillTime).toRound(1);
	}

	/// <summary>
	/// Shared result. ForemanUpgradeInfo and UpgradeStarInfo add further keys to this same
	/// dictionary after filling it.
	/// </summary>
	private Dictionary<string, object> _battleAttributes = new Dictionary<string, object>();
	/// <summary>
	/// Clears the dictionary and fills one boxed value per key in AttributeKeys: ints for damage,
	/// health and bullet count, a float for fill time.
	/// </summary>
	public Dictionary<string, object> GetBattleAttributes(int foremanId, int defaultGrade, int grade, int tier, int level)
	{
		_battleAttributes.Clear();
		foreach (string key in ForemanDataHandler.AttributeKeys)
		{
			if (key == AttributeDamageKey)
			{
				_battleAttributes[key] = GetAttributeDamage(foremanId, defaultGrade, grade, tier, level);
			}
			else if (key == AttributeHealthKey)
			{
				_battleAttributes[key] = GetAttributeHealth(foremanId, defaultGrade, grade, tier, level);
			}
			else if (key == AttributeBulletCountKey)
			{
				_battleAttributes[key] = GetAttributeBulletCount(foremanId, defaultGrade, grade, tier, level);
			}
			else if (key == AttributeFillTimeKey)
			{
				_battleAttributes[key] = GetAttributeFillTime(foremanId, defaultGrade, grade, tier, level);
			}
		}
		return _battleAttributes;
	}

	/// <summary>
	/// Adds up the experience each listed foreman would provide, looked up by its grade and then
	/// its level. Unknown ids and grades without a ProvideExp entry add nothing. Two foremen worth
	/// 30 and 50 give 80.
	/// </summary>
	public int GetUseForemanExp(List<int> list)
	{
		MapField<int, ForemanProvideExpConfig> foremanExp = ConfigRoot.GrowthConfig.ProvideExpConfig;
		int addExp = 0;
		foreach (int instanceId in list)
		{
			ForemanData foreman = GetCacheData(instanceId);
			if (foreman != null)
			{
				ForemanProvideExpConfig grade_exp = foremanExp.objectValue(foreman.Grade);
				if (grade_exp != null)
				{
					ForemanProvideExpLevelConfig level_exp_config = grade_exp.Levels.objectValue(foreman.Level);
					int currentForemanExp = level_exp_config.Exp;
					addExp = addExp + currentForemanExp;
				}
			}
		}
		return addExp;
	}

	/// <summary>
	/// Number of foremen that a star upgrade from this grade consumes, as set in
	/// UpgradeGradeConfig.
	/// </summary>
	public int GetUpgradeStarCount(int grade)
	{
		var upgradeStarCost = ConfigRoot.GrowthConfig.UpgradeGradeConfig;
		ForemanUpgradeGradeConfig upgradeStarConfig = upgradeStarCost.objectValue(grade);
		return upgradeStarConfig.ConsumeCowboyCount;
	}
		
	/// <summary>
	/// Backing list for GetTheSameForeman.
	/// </summary>
	private List<ForemanData> _theSameStarForemanList = new List<ForemanData>();
	/// <summary>
	/// Scratch list for GetTheSameStarForeman: same-grade foremen not named in the battle list.
	/// </summary>
	private List<ForemanData> _theSameStarForeman = new List<ForemanData>();
	/// <summary>
	/// Scratch list for GetTheSameStarForeman: same-grade battle-list foremen, later followed by
	/// the others.
	/// </summary>
	private List<ForemanData> _theSameStarBattleForeman = new List<ForemanData>();

	/// <summary>
	/// Finds same-grade material for foremanData, excluding foremanData itself. With a battle list,
	/// listed foremen of that grade come first in list order, followed by the rest sorted. Without
	/// one, all other same-grade foremen are sorted. A new array is returned each time.
	/// </summary>
	public ForemanData[] GetTheSameStarForeman(ForemanData foremanData, List<int> battleList = null)
	{
		bool isBattlePrepare = battleList != null;
		_theSameStarForeman.Clear();
		_theSameStarBattleForeman.Clear();
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			if (kvp.Value.Id == foremanData.Id)
			{
				continue;
			}
			if (kvp.Value.Grade != foremanData.Grade)
			{
				continue;
			}
			if (isBattlePrepare)
			{
				if (battleList.Contains(kvp.Value.Id))
				{
					continue;
				}
			}
			_theSameStarForeman.Add(kvp.Value);
		}
		if (isBattlePrepare)
		{
			foreach (int id in battleList)
			{
				if (id == foremanData.Id)
				{
					continue;
				}
				ForemanData data = _foremanDatas.objectValue(id.toString());
				if (data == null || data.Grade != foremanData.Grade)
				{
					continue;
				}
				_theSameStarBattleForeman.Add(data);
			}
		}

		_theSameStarForeman.Sort((x, y) => {
			// false sorts before true, so negating puts battle-team members first; ties go by
			// ascending level.
			int result = x.IsInBattleTeam.CompareTo(y.IsInBattleTeam);
			if (result != 0)
			{
				return - result;
			}
			return x.Level.CompareTo (y.Level);
		});
		this._theSameStarBattleForeman.AddRange (this._theSameStarForeman);
		return _theSameStarBattleForeman.ToArray ();
	}

	//获取同配表牛仔
	public List<ForemanData> GetTheSameForeman(ForemanData foremanData)
	{
		// Other owned foremen with the same config id that are not in the battle team, sorted by
		// grade and then level ascending, returned in a shared list.
		_theSameStarForemanList.Clear();
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			if (!kvp.Value.IsInBattleTeam)
			{
				if (kvp.Value.Id != foremanData.Id)
				{
					if (kvp.Value.Config.Id == foremanData.Config.Id)
					{
						_theSameStarForemanList.Add(kvp.Value);
					}
				}
			}
		}
		_theSameStarForemanList.Sort((x, y) => 
			{
				int result = x.Grade.CompareTo(y.Grade);
				if (result != 0)
				{
					return result;
				}
				return x.Level.CompareTo(y.Level);
			}
		);
		return _theSameStarForemanList;
	}

	//下一波星级升级材料
	public ObjectKeyCount GetUpgradeStarNeedGold(int grade)
	{
		// First cost entry of the star-upgrade config for this grade. getCanUpgrade compares its
		// Count with resource 1.
		MapField<int, ForemanUpgradeGradeConfig> foremanUpgradeGradeConfigList = ConfigRoot.GrowthConfig.UpgradeGradeConfig;
		ForemanUpgradeGradeConfig foremanUpgradeGradeConfig = foremanUpgradeGradeConfigList.objectValue(grade);
		return ConfigHandler<CostDataHandler>.Instance.GetFirstCost(foremanUpgradeGradeConfig.CostId);
	}

	/// <summary>
	/// Sums the first cost entry for each consumed foreman. The cost is looked up in the target
	/// grade's table by the consumed foreman's own grade; ids not owned are skipped. Two consumed
	/// grade-2 foremen costing 100 each give 200, stored under "resourceGold" in a reused object.
	/// </summary>
	public ObjectKeyCount GetConsumeCostNeedGold(int grade, List<int> list)
	{
		Int64 allGoldCost = 0;
		MapField<int, ForemanConsumeCowboyConfig> consumeCowboyConfig = ConfigRoot.GrowthConfig.ConsumeCowboyConfig;
		ForemanConsumeCowboyConfig config = consumeCowboyConfig.objectValue(grade);
		MapField<int, ForemanConsumeCowboyCostConfig> cowboyDic = config.ConsumeCowboys;
		foreach (int instanceId in list)
		{
			ForemanData data = GetCacheData(instanceId);
			if (data != null)
			{
				int gradeCowboyKey = cowboyDic.objectValue(data.Grade).CostId;
				ObjectKeyCount gradeCowboyValue = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(gradeCowboyKey);
				allGoldCost += gradeCowboyValue.Count;
			}
		}
		if (_getConsumeCostNeedGold == null)
		{
			_getConsumeCostNeedGold = new ObjectKeyCount("resourceGold", allGoldCost);
		}
		_getConsumeCostNeedGold.RealodData("resourceGold", allGoldCost);
		return _getConsumeCostNeedGold;
	}

	/// <summary>
	/// Cost of feeding the given foods to a foreman of this grade: for each food, its count times
	/// the first cost count of that food's entry. Three of a food costing 50 give 150. The total is
	/// returned in a reused object under "resourceGold".
	/// </summary>
	public ObjectKeyCount GetConsumeFoodCostNeedGold(int grade, Dictionary<string, int> dic)
	{
		MapField<int, ForemanConsumeFoodConfig> consumeFoodConfigList = ConfigRoot.GrowthConfig.ConsumeFoodConfig;
		ForemanConsumeFoodConfig foodConfig = consumeFoodConfigList.objectValue(grade);
		MapField<int, ForemanConsumeFoodCostConfig> foodDic = foodConfig.Foods;
		Int64 allGoldCost = 0;
		foreach (KeyValuePair<string,int> kv in dic)
		{
			int foodId = kv.Key.toInt();
			int foodCount = kv.Value;
			FoodData data = DataHandler<FoodDataHandler>.Instance.GetCacheData(foodId);
			int costKey = foodDic.objectValue(data.Id).CostId;
			ObjectKeyCount costValue = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
			allGoldCost += foodCount * costValue.Count;
		}
		if (_getConsumeFoodCostNeedGold == null)
		{
			_getConsumeFoodCostNeedGold = new ObjectKeyCount("resourceGold", allGoldCost);
		}
		else
		{
			_getConsumeFoodCostNeedGold.RealodData("resourceGold", allGoldCost);
		}
		return _getConsumeFoodCostNeedGold;
	}

	/// <summary>
	/// Sums level cost entries between two points, treating each grade's levels as keys 1 to Count.
	/// Equal grades and levels give 0. Within one grade it covers levels nowlevel up to
	/// upgradeLevel-1, so 3 to 5 adds levels 3 and 4.
	/// </summary>
	public Int64 GetUpgradeLevelNeedGold(int nowGrade, int upgradeGrade, int nowlevel, int upgradeLevel)
	{
		MapField<int, ForemanUpgradeLevelConfig> foremanUpgradeLevelConfigList = ConfigRoot.GrowthConfig.UpgradeLevelConfig;
		Int64 goldAllCost = 0;
		int itemLevel = upgradeLevel - nowlevel;
		int diffGrade = upgradeGrade - nowGrade;
		if (itemLevel == 0 && diffGrade == 0)
		{
			return 0;
		}
		ForemanUpgradeLevelConfig itemLevelGetGold = foremanUpgradeLevelConfigList.objectValue(nowGrade);
		MapField<int, ForemanUpgradeLevelCostConfig> levelConfig = itemLevelGetGold.Levels;
		// When crossing grades, each step adds the rest of the current grade (nowlevel through
		// Count), moves to the next grade and restarts at level 1. From grade 2 level 4 (5 levels)
		// to grade 3 level 3, this adds grade 2 levels 4 and 5, then grade 3 levels 1 and 2.
		if (diffGrade != 0)
		{
			for (int i = 1; i <= diffGrade; i++)
			{
				for (int j = nowlevel; j <= levelConfig.Count; j++)
				{
					int costKey = levelConfig.objectValue(j).CostId;
					ObjectKeyCount constItem = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
					goldAllCost += constItem.Count;
				}
				nowGrade += 1;
				itemLevelGetGold = foremanUpgradeLevelConfigList.objectValue(nowGrade);
				levelConfig = itemLevelGetGold.Levels;
				nowlevel = 1;
			}
			if (nowlevel > upgradeLevel)
			{
				for (int z = nowlevel; z <= levelConfig.Count; z++)
				{
					int costKey = levelConfig.objectValue(z).CostId;
					ObjectKeyCount constItem = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
					goldAllCost += constItem.Count;
				}
			}
			// After a grade crossing, nowlevel is 1, so a target of level 1 adds that level's own
			// cost. A higher target goes through the branch below instead.
			if (nowlevel == upgradeLevel)
			{
				int costKey = levelConfig.objectValue(nowlevel).CostId;
				ObjectKeyCount constItem = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
				goldAllCost += constItem.Count;
			}
			if (nowlevel < upgradeLevel)
			{
				for (int s = nowlevel; s < upgradeLevel; s++)
				{
					int costKey = levelConfig.objectValue(s).CostId;
					ObjectKeyCount constItem = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
					goldAllCost += constItem.Count;
				}
			}
		}
		else
		{
			for (int i = nowlevel; i < upgradeLevel; i++)
			{
				int costKey = levelConfig.objectValue(i).CostId;
				ObjectKeyCount constItem = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
				goldAllCost += constItem.Count;
			}
		}
		return goldAllCost;
	}

	/// <summary>
	/// Walks the born grade, the current grade and the tier to a cost id and returns that cost's
	/// full list. getCanUpgradeTier reads its first two entries by position.
	/// </summary>
	public List<ObjectKeyCount> GetUpgardeTierNeedObjectKeyCount(int defaultGrade, int grade, int tier)
	{
		MapField<int, ForemanUpgradeTierConfig> upgradeTierConfig = ConfigRoot.GrowthConfig.UpgradeTierConfig;
		ForemanUpgradeTierConfig upgradeTierGradeConfig = upgradeTierConfig.objectValue(defaultGrade);
		ForemanDefaultGradeUpgradeTierConfig upgradeTierTierConfig = upgradeTierGradeConfig.Grades.objectValue(grade);
		ForemanUpgradeTierCostConfig upgradeTierFoodConfig = upgradeTierTierConfig.Tiers.objectValue(tier);
		return ConfigHandler<CostDataHandler>.Instance.GetCostList(upgradeTierFoodConfig.CostId);
	}

	/// <summary>
	/// Experience needed to finish the given level at the given grade. ForemanUpgradeInfo and
	/// BatchUpgradeForemans both step through levels with it.
	/// </summary>
	public int GetGradeLevelExp(int grade, int level)
	{
		MapField<int, ForemanUpgradeExpConfig> upgradeExpConfig = ConfigRoot.GrowthConfig.UpgradeExpConfig;
		ForemanUpgradeExpConfig itemExpConfig = upgradeExpConfig.objectValue(grade);
		return itemExpConfig.Levels.objectValue(level).Exp;
	}

	/// <summary>
	/// Previews the result of feeding the listed foremen and, optionally, foods. It simulates
	/// level-ups within the current grade and tier and returns the resulting attributes plus grade,
	/// level, curExp, addExp, tier and oreSpeedRate. Returns null for an unknown foreman.
	/// </summary>
	public ForemanUpgradeInfoData ForemanUpgradeInfo(int foremanId, List<int> list, Dictionary<string, int> foodDic = null)
	{
		ForemanData data = GetCacheData(foremanId);
		if (data == null)
		{
			return null;
		}
		int addExp = 0;
		// A null or empty food dictionary means only the consumed foremen provide experience.
		if (foodDic == null || foodDic.Count == 0)
		{
			addExp = GetUseForemanExp(list);
		}
		else
		{
			addExp = GetUseForemanExp(list) + DataHandler<FoodDataHandler>.Instance.GetUseFoodExp(foodDic);
		}
		int currentForemanExp = data.Exp;
		int leftExp = addExp;
		int grade = data.Grade;
		int defaultGrade = data.Config.DefaultGrade;
		int level = data.Level;
		int tier = data.Tier;
		int maxLevel = GetForemanMaxLevelByTier(grade, tier);
		// Each pass either completes the current level, carrying the overflow forward, or banks
		// what is left. At level 5 with 40 exp, needing 100 then 120 then 150, adding 200 ends at
		// level 7 with 20 exp. Grade and tier never change in this loop.
		while (leftExp > 0)
		{
			long currentNeedExp = GetGradeLevelExp(grade, level);
			// Only at max level of the top grade is the rest dropped at once. Below MaxGrade, the
			// level stays clamped at maxLevel while passes keep subtracting that level's
			// requirement, and the remainder ends in curExp.
			if (level == maxLevel && grade == MaxGrade)
			{
				leftExp = 0;
			}
			else if (currentForemanExp + leftExp >= currentNeedExp)
			{
				leftExp = currentForemanExp + leftExp - (int)currentNeedExp;
				currentForemanExp = 0;
				level++;
				level = Mathf.Min(maxLevel, level);
			}
			else
			{
				currentForemanExp += leftExp;
				leftExp = 0;
			}
		}
		// Fills the shared GetBattleAttributes dictionary; the keys set below are added on top of
		// it.
		Dictionary<string, object> attributes = GetBattleAttributes(data.Config.Id, defaultGrade, grade, tier, level);
		attributes["grade"] = grade;
		attributes["level"] = level;
		attributes["curExp"] = currentForemanExp;
		attributes["addExp"] = addExp;
		attributes["tier"] = tier;
		attributes["oreSpeedRate"] = GetOreSpeedRate(grade, level);
		
		// One object is reused across calls, so an earlier preview is overwritten.
		if (_foremanUpgradeInfo == null)
		{
			_foremanUpgradeInfo = new ForemanUpgradeInfoData();
		}
		_foremanUpgradeInfo.ReloadData(attributes);
		return _foremanUpgradeInfo;
	}

	/// <summary>
	/// Previews a star upgrade: next grade, tier 0, level 1. curExp and addExp are both set to the
	/// current MaxExp. Returns null for an unknown foreman.
	/// </summary>
	public ForemanUpgradeInfoData UpgradeStarInfo(int foremanId)
	{
		ForemanData data = GetCacheData(foremanId);
		if (data == null)
		{
			return null;
		}
		int upGrade = data.Grade + 1;
		int upTier = 0;
		int upLevel = 1;
		Dictionary<string, object> attributes = GetBattleAttributes(data.ConfigId, data.Config.DefaultGrade, upGrade, upTier, upLevel);
		attributes["grade"] = upGrade;
		attributes["level"] = upLevel;
		attributes["curExp"] = data.MaxExp;
		attributes["addExp"] = data.MaxExp;
		attributes["tier"] = upTier;
		
		if (_upgradeStarInfo == null)
		{
			_upgradeStarInfo = new ForemanUpgradeInfoData();
		}
		_upgradeStarInfo.ReloadData(attributes);
		return _upgradeStarInfo;
	}

	//查找基础配置
	public ForemanConfig GetConfigData(int foremanId)
	{
		// Lookup by config id, not by owned-foreman instance id.
		return _configDatas.objectValue(foremanId);
	}

	//列表第一个
	public ForemanConfig GetFirstConfigData()
	{
		// Which config comes first depends on whether GetLackForemans has sorted _configDataList
		// by DefaultGrade.
		return this._configDataList.objectValue(0);
	}

	//根据矿洞id查找牛仔
	public ForemanData GetForemanByMantoId(int mantoId)
	{
		// Returns the first owned foreman, in dictionary enumeration order, whose MantoId matches.
		// Passing 0 matches any unassigned foreman.
		ForemanData foremanData = null;
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			if (kvp.Value.MantoId == mantoId)
			{
				foremanData = kvp.Value;
				break;
			}
		}
		return foremanData;
	}
		
	//在矿洞的技能cd的牛仔
	public ForemanData GetCooldownForemanInManto()
	{
		// Skips foremen whose skill is running, then takes the first one in a manto that still has
		// cooldown left. Returns null if none.
		ForemanData foremanData = null;
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			ForemanData data = kvp.Value;
			if (data.Effecting)
			{
				continue;
			}
			if (data.CooldownRemainingTime > 0 && data.IsInManto)
			{
				foremanData = data;
				break;
			}
		}
		return foremanData;
	}

	//在矿洞的可以释放技能的牛仔
	public ForemanData GetReadyForemanInManto()
	{
		// Same scan as GetCooldownForemanInManto, but takes a foreman whose cooldown has run out.
		ForemanData foremanData = null;
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			ForemanData data = kvp.Value;
			if (data.Effecting)
			{
				continue;
			}
			if (data.CooldownRemainingTime <= 0 && data.IsInManto)
			{
				foremanData = data;
				break;
			}
		}
		return foremanData;
	}

	//在矿洞的正在释放技能的牛仔
	public ForemanData GetEffectingForemanInManto()
	{
		// First foreman in a manto whose skill is running now.
		ForemanData foremanData = null;
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			ForemanData data = kvp.Value;
			if (data.Effecting && data.IsInManto)
			{
				foremanData = data;
				break;
			}
		}
		return foremanData;
	}
		
	private List<ForemanData> _freeForemans = new List<ForemanData>();
	//获取没有分配矿洞的牛仔
	public List<ForemanData> GetFreeForemans()
	{
		// Unassigned foremen (MantoId 0), sorted by OreSpeedRate descending, in a shared list that
		// the next call clears.
		_freeForemans.Clear();
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			if (kvp.Value.MantoId == 0)
			{
				_freeForemans.Add(kvp.Value);
			}
		}
		_freeForemans.Sort((x, y) => { return -x.OreSpeedRate.CompareTo(y.OreSpeedRate); });
		return _freeForemans;
	}

	//拥有的牛仔
	public List<ForemanData> GetForemanList(Predicate<ForemanData> match = null)
	{
		// With no predicate, the live internal list is returned, not a copy; with one, a new
		// filtered list is returned.
		if (match == null)
		{
			return this._foremanDataList;
		}
		return this._foremanDataList.FindAll(match);
	}
		
	/// <summary>
	/// Backing list for GetPromoteForemanList: every other foreman not named in the battle list.
	/// </summary>
	private List<ForemanData> _promoteForemanList = new List<ForemanData>();
	/// <summary>
	/// Result list for GetPromoteForemanList: battle-list foremen, then the sorted rest.
	/// </summary>
	private List<ForemanData> _promoteBattleForemanList = new List<ForemanData>();
	/// <summary>
	/// Same layout as GetTheSameStarForeman but with no grade filter. Listed foremen come first in
	/// list order, then the rest sorted with battle-team members first, then grade and level
	/// ascending. The shared list is returned.
	/// </summary>
	public List<ForemanData> GetPromoteForemanList(int foremanId, List<int> battleList = null)
	{
		bool isBattlePrepare = battleList != null;
		_promoteBattleForemanList.Clear();
		_promoteForemanList.Clear();
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			if (kvp.Value.Id == foremanId)
			{
				continue;
			}
			if (isBattlePrepare)
			{
				if (battleList.Contains(kvp.Value.Id))
				{
					continue;
				}
			}
			_promoteForemanList.Add(kvp.Value);
		}
		if (isBattlePrepare)
		{
			foreach (int id in battleList)
			{
				if (id == foremanId)
				{
					continue;
				}
				ForemanData data = _foremanDatas.objectValue(id.toString());
				if (data == null)
				{
					continue;
				}
				_promoteBattleForemanList.Add(data);
			}
		}

		_promoteForemanList.Sort((x, y) => {
			int result = x.IsInBattleTeam.CompareTo(y.IsInBattleTeam);
			if (result != 0)
			{
				return - result;
			}
			result = x.Grade.CompareTo(y.Grade);
			if (result != 0)
			{
				return result;
			}
			return x.Level.CompareTo(y.Level);
		});
		this._promoteBattleForemanList.AddRange (this._promoteForemanList);
		return _promoteBattleForemanList;
	}

	/// <summary>
	/// Comparison with grade descending, then level descending.
	/// </summary>
	int SortMatch(ForemanData x, ForemanData y)
	{
		int result = - x.Grade.CompareTo(y.Grade);
		if (result != 0)
		{
			return result;
		}
		return - x.Level.CompareTo(y.Level);
	}

	//还未获得的牛仔
	public ForemanConfig[] GetLackForemans()
	{
		// Sorts the shared config list in place by DefaultGrade, which also changes what
		// GetFirstConfigData and GetAllForemanConfig return. It then keeps configs that no owned
		// foreman uses, checking each config against the whole owned list.
		this._configDataList.Sort((x, y) => { return x.DefaultGrade.CompareTo(y.DefaultGrade); });
		return this._configDataList.FindAll((ForemanConfig x) => {
			ForemanData data = this._foremanDataList.Find((ForemanData y) => { return y.ConfigId == x.Id ; });
			return data == null;
		}).ToArray();
	}

	//从配置中遍历牛仔
	public ForemanConfig[] GetAllForemanConfig()
	{
		// Copy of the config list in its current order.
		return this._configDataList.ToArray();
	}

	//列表牛仔
	public ForemanData[] GetForemans()
	{
		// Copy of the owned list in its current order.
		return _foremanDataList.ToArray();
	}

	//按照星级排序显示
	public ForemanData[] GetHighStarSortForemans()
	{
		// Sorts the shared list by grade ascending in place, then copies it. List.Sort is not
		// stable, so equal grades may change relative order.
		this._foremanDataList.Sort((x, y) => {
			return x.Grade.CompareTo(y.Grade);
		});
		return this._foremanDataList.ToArray();
	}

	//按照战力排序
	public ForemanData[] GetPowerSortForemans()
	{
		// Sorts the shared list by power descending in place, then copies it.
		this._foremanDataList.Sort((x, y) =>
		                                      {
			return - x.Power.CompareTo(y.Power);
		});
		return this._foremanDataList.ToArray();
	}

	/// <summary>
	/// Per-foreman entries for the request, each with foremanInstanceId and consumeFoodId. Cleared
	/// at the start of each batch.
	/// </summary>
	private List<Dictionary<string, System.Object>> _batchUpgradeForemanList = new List<Dictionary<string, System.Object>>();
	/// <summary>
	/// Plans food level-ups for foremen in activated mantos, highest manto config id first,
	/// spending exp foods and resource 1 greedily. It sends one batch request and returns true, or
	/// returns false when nothing could be raised.
	/// </summary>
	public bool BatchUpgradeForemans()
	{
		List<MantoData> mantos = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
		// Sorts the list returned by MantoDataHandler in place, so that handler's list is
		// reordered too.
		mantos.Sort ((x, y) => {
			return - x.config.Id.CompareTo(y.config.Id);
		});
		List<FoodData> foods = DataHandler<FoodDataHandler>.Instance.ExpFoodDataList;
		foreach (FoodData foodData in foods)
		{
			// TempCostCount acts as a reservation counter for this batch. It is reset here so
			// earlier plans do not reduce the stock.
			foodData.TempCostCount = 0;
		}

		MapField<int, ForemanConsumeFoodConfig> consumeFoodConfigDict = ConfigRoot.GrowthConfig.ConsumeFoodConfig;
		// Uses Count rather than the ShowCount read by the single-foreman checks. This is the
		// running budget, lowered only when a level is committed.
		Int64 goldCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).Count;
		_batchUpgradeForemanList.Clear();
		foreach (MantoData manto in mantos)
		{
			ForemanData foreman = GetForemanByMantoId (manto.config.Id);
			if (foreman == null)
			{
				continue;
			}
			if (foreman.isCurrentTireMaxLevel)
			{
				continue;
			}
			// Once the budget reaches 0, no further foreman in the list is considered.
			if (goldCount == 0)
			{
				break;
			}
			// Unreserved food across all exp foods. When none is left, the batch stops.
			Int64 copyNum = 0;
			foreach (FoodData foodData in foods)
			{
				copyNum += (foodData.Count - foodData.TempCostCount);
			}
			if (copyNum == 0)
			{
				break;
			}
			Dictionary<string, Int64> allUseFoodDict = new Dictionary<string, Int64>();
			ForemanConsumeFoodConfig foodConfig = consumeFoodConfigDict.objectValue(foreman.Grade);
			MapField<int, ForemanConsumeFoodCostConfig> foodDic = foodConfig.Foods;
			int nowLevel = foreman.Level;
			// Attempts up to the number of levels left before the current tier's cap.
			int levelCount = foreman.CurrentTierMaxLevel - nowLevel;
			Int64 currentExp = foreman.Exp;
			// Each attempt covers one level. Foods are taken in list order, each capped by its
			// unreserved stock and by the budget. A food whose cost exceeds the remaining budget
			// stops the scan, and later foods are not tried.
			for (int i = 0; i < levelCount; i++)
			{
				Int64 currentGoldCount = goldCount;
				Dictionary<string, Int64> upgradeFoodDict = new Dictionary<string, Int64>();
				Int64 needExp = DataHandler<ForemanDataHandler>.Instance.GetGradeLevelExp(foreman.Grade, nowLevel);
				Int64 leftExp = needExp - currentExp;
				foreach (FoodData food in foods)
				{
					// Rounded up, as in the single-foreman plan. With 80 exp left and a 50-exp
					// food of which 1 remains, ceil(1.6)=2 is capped to 1.
					Int64 useFoodCount = Mathl.CeilToLong((float)leftExp / food.Config.Exp);
					if (useFoodCount > (food.Count - food.TempCostCount))
					{
						useFoodCount = food.Count - food.TempCostCount;
					}
					int costKey = foodDic.objectValue(food.Id).CostId;
					ObjectKeyCount costValue = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costKey);
					Int64 foodGoldCount = useFoodCount * costValue.Count;
					if (currentGoldCount >= foodGoldCount)
					{
						currentGoldCount -= foodGoldCount;
						upgradeFoodDict[food.Id.toString()] = useFoodCount;
						Int64 getExp = food.Config.Exp * useFoodCount;
						leftExp -= getExp;
						if (leftExp <= 0)
						{
							// Overflow experience carries into the next level. With 100 needed, 20
							// held and foods giving 90, leftExp is -10, so the next level starts
							// with 10.
							currentExp = -leftExp;
							nowLevel++;
							break;
						}
					}
					else
					{
						break;
					}
				}
				// A level that is not fully covered discards its picks. The budget and
				// reservations stay as they were, and nowLevel and currentExp are unchanged.
				if (leftExp > 0)
				{
					upgradeFoodDict.Clear();
				}
				else
				{
					foreach (KeyValuePair<string, Int64> nowDic in upgradeFoodDict)
					{
						if (allUseFoodDict.ContainsKey(nowDic.Key))
						{
							Int64 useFoodCount = allUseFoodDict[nowDic.Key];
							useFoodCount += nowDic.Value;
							allUseFoodDict[nowDic.Key] = useFoodCount;
						}
						else
						{
							allUseFoodDict[nowDic.Key] = nowDic.Value;
						}
						// Reserving on the FoodData itself lets later foremen in this batch see
						// the reduced stock.
						FoodData food = foods.Find((FoodData x) => { return x.Id == nowDic.Key.toInt(); });
						food.TempCostCount += nowDic.Value;
					}
					goldCount = currentGoldCount;
				}
			}
			// Only foremen with at least one committed level are sent, with the summed food counts
			// per food id string.
			if (allUseFoodDict.Count > 0)
			{
				Dictionary<string, System.Object> param = new Dictionary<string, System.Object> ();
				param ["foremanInstanceId"] = foreman.Id;
				param ["consumeFoodId"] = allUseFoodDict;
				_batchUpgradeForemanList.Add(param);
			}
		}
		if (_batchUpgradeForemanList.Count == 0)
		{
			return false;
		}
		WebBatchUpgradeForeman(_batchUpgradeForemanList);
		return true;
	}

	//使用可使用状态牛仔技能
	public List<int> UseSkillInMantoForemans()
	{
		// Sends a trigger request only when at least one foreman qualifies, marked as a fast use.
		// The ids are returned either way.
		List<int> foremanIds = CanUseSkillInMantoForemans();
		if (foremanIds.Count != 0)
		{
			WebTriggerSkill(foremanIds, true);
		}
		return foremanIds;
	}

	/// <summary>
	/// Keeps foremen in a manto whose effect and cooldown are not in the future by NTPManger time
	/// and whose manto is not at its ore limit. These are the same checks WebTriggerSkill makes
	/// before sending.
	/// </summary>
	public List<int> CanUseSkillInMantoForemans()
	{
		//在矿山的牛仔
		List<ForemanData> list = _foremanDataList.FindAll((ForemanData x) => { return x.IsInManto ; });
		List<int> towerForementIds = new List<int>();
		foreach (ForemanData foremanData in list)
		{
			if (foremanData.EffectTime > NTPManger.Instance.time)
			{
				continue;
			}
			if (foremanData.Cooldown > NTPManger.Instance.time)
			{
				continue;
			}
			MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(foremanData.MantoId);
			if (mantoData.reachOreLimit)
			{
				continue;
			}
			towerForementIds.Add(foremanData.Id);
		}
		return towerForementIds;
	}

	//缓存的牛仔数据
	public ForemanData GetCacheData(int foremanId)
	{
		// Instance ids are stored as strings, so the int is converted before the lookup.
		return _foremanDatas.objectValue(foremanId.toString());
	}

	//获得牛仔数据最大id的牛仔
	public ForemanData GetMaxIdForemanData()
	{
		// maxId comes from user data with a default of 0; the foreman with that id is returned if
		// it is owned.
		int maxId = this._userData.intValue("maxId", 0);
		return GetCacheData(maxId);
	}

	//设置缓存数据
	public override void SetCacheData(object userData)
	{
		// Merges a partial update into user data and the owned set. Entries not present in the
		// update are kept; removals go through RemoveForeman. An empty update returns before any
		// save or notification.
		System.Collections.Generic.Dictionary<string, System.Object> objects = userData.toDictionary();
		if (objects.isEmpty())
		{
			return ;
		}

		System.Object obj;
		if (objects.TryGetValue ("maxId", out obj))
		{
			this._userData ["maxId"] = obj;
		}
		if (objects.TryGetValue ("skillRefreshCount", out obj))
		{
			this._userData ["skillRefreshCount"] = obj;
			// The property is re-read through intValue so it matches what was just stored in user
			// data.
			this.SkillRefreshCount = this._userData.intValue("skillRefreshCount", 0);
		}

		Dictionary<string, object> foremanIds = objects.dictionaryValue("main");
		Dictionary<string, object> defMainDict = this._userData.dictionaryValue("main");
		foreach (KeyValuePair<string, object> kv in foremanIds)
		{
			string instanceId = kv.Key;
			Dictionary<string, object> foremanUserData = kv.Value.toDictionary();
			ForemanData data = GetCacheData(instanceId.toInt());
			if (data == null)
			{
				// A foreman not yet owned is created and added. AddNewForemanDataNotification is
				// posted before ReloadData fills the object.
				data = new ForemanData();
				this._foremanDatas.Add (kv.Key, data);
				NotificationCenter.Default.Post ("AddNewForemanDataNotification", null, data);
			}

			data.ReloadData(foremanUserData, true);
			// The foreman's reloaded Data is written back under "main", so the SaveUserData below
			// stores the merged state.
			defMainDict[instanceId] = data.Data;

			NotificationCenter.Default.Post("ForemanDataReload", null, data);
		}
		SaveUserData ();
		// The list is rebuilt after all entries are merged, before the list-level notification is
		// posted.
		this._foremanDataList = this._foremanDatas.getValuesList();
		NotificationCenter.Default.Post("ForemanDataReloadList", null, null);
	}
		
	public override void SetRedisData(object data)
	{
		// Each owned foreman receives the sub-dictionary stored under its own instance id string.
		Dictionary<string, object> dataDict = data.toDictionary ();
		foreach (KeyValuePair<string, ForemanData> kvp in _foremanDatas)
		{
			ForemanData foremanData = kvp.Value;
			foremanData.ReloadRedisData(dataDict.dictionaryValue(kvp.Key));
		}
	}

	/// <summary>
	/// Drops consumed foremen from both the cache and the saved "main" data, and posts one removal
	/// notification per id actually found. Saves only when something changed, then rebuilds the
	/// list and has BattlePrepareDataHandler check its teams for removed members.
	/// </summary>
	public void RemoveForeman(List<int> consumeForemans)
	{
		Dictionary<string, object> dic = this._userData.dictionaryValue("main");
		bool isChange = false;
		foreach (int instanceId in consumeForemans)
		{
			ForemanData foremanData = GetCacheData(instanceId);
			if (foremanData != null)
			{
				this._foremanDatas.Remove(instanceId.toString());
				dic.Remove(instanceId.toString());
				isChange = true;
				NotificationCenter.Default.Post("UpgradeForemanRemoveNotification", null, instanceId);
			}
		}
		if (isChange)
		{
			SaveUserData();
		}
		this._foremanDataList = this._foremanDatas.getValuesList();
		DataHandler<BattlePrepareDataHandler>.Instance.CheckAllTeamForemanRemove();
	}
		
	//雇佣指定牛仔
	public void WebHireForeman(int foremanGrade, int packageId)
	{
		// Sends grade and package id; the result arrives in WebHireForemanHandler.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionHireForeman, WebHireForemanHandler);
		request.SetParams ("foremanGrade", foremanGrade);
		request.SetParams ("packageId", packageId);
		request.RequestStart();
	}

	//雇佣指定牛仔（协议返回）
	private void WebHireForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		// On success, the returned changeObject is applied through ModuleManager.
		// HireForemanResult is posted in every case with the request and response, so listeners
		// check the error code themselves.
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		NotificationCenter.Default.Post("HireForemanResult", request , response);
	}
		
	//解雇牛仔
	public void WebFireForeman(int foremanId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionFireForeman, WebFireForemanHandler);
		request.SetParams ("foremanId", foremanId);
		request.RequestStart();
	}

	//解雇牛仔（协议返回）
	private void WebFireForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		// Applies changes only on success, but always posts FireForemanResult.
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		NotificationCenter.Default.Post("FireForemanResult", request , response);
	}

	//为指定矿洞分配工人
	public ServerErrorCode WebAssignForeman(int mantoId, int foremanId)
	{
		// NO_ERROR here only means the request was sent. The server outcome comes through
		// AssignForemanResult.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionAssignForeman, WebAssignForemanHandler);
		request.SetParams ("mantoId", mantoId);
		request.SetParams ("foremanId", foremanId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//为指定矿洞分配工人（协议返回）
	private void WebAssignForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary ();
			Dictionary<string, object> changeObject = dict.dictionaryValue ("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject); //数据更新到本地
			// The manto id is read back from the request parameters, and that manto's product line
			// is reloaded after the change objects are applied.
			int mantoId = request.Params.intValue ("mantoId");
			MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData (mantoId);
			mantoData.ReloadProductLineData ();
		}
		NotificationCenter.Default.Post ("AssignForemanResult", request , response);
	}

	//设置矿洞的牛仔移除
	public ServerErrorCode WebRemoveForeman(int mantoId, int foremanId)
	{
		// Checks locally that some owned foreman is assigned to the manto and returns
		// NOT_ASSIGN_FOREMAN without sending if not. The foremanId argument is not compared with
		// that foreman.
		ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(mantoId);
		if (foremanData == null)
		{
			return ServerErrorCode.NOT_ASSIGN_FOREMAN;
		}
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionRemoveForeman, WebRemoveForemanHandler);
		request.SetParams ("mantoId", mantoId);
		request.SetParams ("foremanId", foremanId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//设置矿洞的牛仔移除（协议返回）
	private void WebRemoveForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
			int mantoId = request.Params.intValue("mantoId");
			// As with assignment, the affected manto reloads its product line after the changes
			// are applied.
			MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);
			mantoData.ReloadProductLineData();
		}
		NotificationCenter.Default.Post("RemoveForemanResult", request , response);
	}

	//指定牛仔释放技能
	public ServerErrorCode WebTriggerSkill(List<int> foremanIds, bool isFastUse = false)
	{
		// Every id must pass the same checks as CanUseSkillInMantoForemans. The first failure
		// returns its error code and no request is sent for any of the ids.
		foreach (int id in foremanIds)
		{
			ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData (id);
			if (data.EffectTime > NTPManger.Instance.time)
			{
				return ServerErrorCode.CANT_NOT_TRIGGER_SKILL;
			}
			if (data.Cooldown > NTPManger.Instance.time)
			{
				return ServerErrorCode.CANT_NOT_TRIGGER_SKILL;
			}
			MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(data.MantoId);
			if (mantoData.reachOreLimit)
			{
				return ServerErrorCode.CANT_NOT_TRIGGER_WHEN_FULL;
			}
		}

		// The server receives isFastUse as 1 or 0. The id list is sent as a JSON string and also
		// kept in userData.
		int triggerStatus = isFastUse ? 1 : 0;
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionTriggerSkill, WebTriggerSkillHandler);
		request.SetParams ("foremanId", JsonParse.SerializeObject(foremanIds));
		request.SetParams ("isFastUse", triggerStatus);
		request.RequestStart();
		request.userData = foremanIds;
		return ServerErrorCode.NO_ERROR;
	}

	//指定牛仔释放技能(协议返回)
	private void WebTriggerSkillHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		// Applies changes on success and always posts ForemanTriggerSkillResult.
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		NotificationCenter.Default.Post("ForemanTriggerSkillResult", request , response);
	}

	//添加武器
	public ServerErrorCode WebForemanAddWeapon(int foremanId, int weaponInstanceId)
	{
		// Sends the foreman and weapon instance ids; the reply is handled by WebAddWeaponHandler.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionAddWeapon, WebAddWeaponHandler);
		request.SetParams ("foremanId", foremanId);
		request.SetParams ("weaponInstanceId", weaponInstanceId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//添加武器(协议返回)
	private void WebAddWeaponHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		// UpdateEquipmentNotification is posted with the foreman id taken from the request
		// parameters, even when the server reported an error.
		int foremanId = request.Params.intValue("foremanId");
		NotificationCenter.Default.Post("UpdateEquipmentNotification", null, foremanId);
	}

	//卸载武器
	public ServerErrorCode WebForemanRemoveWeapon(int foremanId, int weaponInstanceId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionRemoveWeapon, WebRemoveWeaponHandler);
		request.SetParams ("foremanId", foremanId);
		request.SetParams ("weaponInstanceId", weaponInstanceId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//卸载武器(协议返回)
	private void WebRemoveWeaponHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		// Same flow as adding a weapon: changes apply only on success, and the notification is
		// always posted.
		int foremanId = request.Params.intValue("foremanId");
		NotificationCenter.Default.Post("UpdateEquipmentNotification", null, foremanId);
	}

	//添加护甲
	public ServerErrorCode WebForemanAddArmor(int foremanId, int armorInstanceId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionAddArmor, WebAddArmorHandler);
		request.SetParams ("foremanId", foremanId);
		request.SetParams ("armorInstanceId", armorInstanceId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//添加护甲(协议返回)
	private void WebAddArmorHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		// Same pattern for armor: the foreman id from the request is posted whether or not the
		// call succeeded.
		int foremanId = request.Params.intValue("foremanId");
		NotificationCenter.Default.Post("UpdateEquipmentNotification", null, foremanId);
	}

	//移除护甲
	public ServerErrorCode WebForemanRemoveArmor(int foremanId, int armorInstanceId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionRemoveArmor, WebRemoveArmorHandler);
		request.SetParams ("foremanId", foremanId);
		request.SetParams ("armorInstanceId", armorInstanceId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//移除护甲(协议返回)
	private void WebRemoveArmorHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		// Removing armor ends with the same equipment notification as the other three equipment
		// actions.
		int foremanId = request.Params.intValue("foremanId");
		NotificationCenter.Default.Post("UpdateEquipmentNotification", null, foremanId);
	}

	//星级升级
	public ServerErrorCode WebUpgradeStar(int foremanInstanceId, List<int> consumeForemans, System.Collections.Generic.Dictionary<string, Int32> consumeFoods)
	{
		// Foods and consumed foremen are sent as JSON strings. The consumed ids are kept in
		// userData so the handler knows what to remove.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionUpgradeStar, WebUpgradeStarHandler);
		request.SetParams ("foremanInstanceId", foremanInstanceId);
		request.SetParams ("consumeFoodId",JsonParse.SerializeObject(consumeFoods));
		request.SetParams ("consumeForeman",JsonParse.SerializeObject(consumeForemans));
		request.RequestStart();
		request.userData = consumeForemans;
		return ServerErrorCode.NO_ERROR;
	}

	//星级升级(协议返回)
	private void WebUpgradeStarHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			// Consumed foremen are removed locally before changeObject is applied, which also runs
			// the team check in RemoveForeman.
			List<int> consumeForemans = request.userData.toList<int>();
			RemoveForeman(consumeForemans); //移除对象
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		// UpgradeStarNotification carries the upgraded instance id and is posted whether or not
		// the call succeeded.
		int foremanInstanceId = request.Params.intValue("foremanInstanceId");
		NotificationCenter.Default.Post("UpgradeStarNotification", null, foremanInstanceId);
	}

	//tier等级升级
	public ServerErrorCode WebUpgradeTier(int foremanInstanceId)
	{
		// Only the instance id is sent. The tier cost is checked on the client by
		// getCanUpgradeTier, not here.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionUpgradeTier, WebUpgradeTierHandler);
		request.SetParams ("foremanInstanceId", foremanInstanceId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//tier等级升级(协议返回)
	private void WebUpgradeTierHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		int foremanInstanceId = request.Params.intValue("foremanInstanceId");
		NotificationCenter.Default.Post("UpgradeTierNotification", null, foremanInstanceId);
	}

	//你的牛仔升级
	public ServerErrorCode WebUpgradeForeman(int foremanInstanceId, List<int> consumeForemans, Dictionary<string, int> foodDic)
	{
		// Same payload shape as WebUpgradeStar, sent under the upgradeForeman action.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionUpgradeForeman, WebUpgradeForemanHandler);
		request.SetParams("foremanInstanceId", foremanInstanceId);
		request.SetParams("consumeForeman", JsonParse.SerializeObject(consumeForemans));
		request.SetParams("consumeFoodId", JsonParse.SerializeObject(foodDic));
		request.RequestStart();
		request.userData = consumeForemans;
		return ServerErrorCode.NO_ERROR;
	}

	//你的牛仔升级(协议返回)
	private void WebUpgradeForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			List<int> consumeForemans = request.userData.toList<int>();
			// As with a star upgrade, the consumed foremen leave the local cache before the server
			// changes are applied.
			RemoveForeman(consumeForemans); //移除对象
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		int foremanInstanceId = request.Params.intValue("foremanInstanceId");
		NotificationCenter.Default.Post("UpgradeForemanNotification", null, foremanInstanceId);
	}

	//加速技能冷却
	public ServerErrorCode WebSpeedUpSkillCooldown(int foremanId)
	{
		// Returns an error code without sending when the system is locked, when the foreman's
		// manto is at its ore limit, or, outside the free allowance, when the foreman's
		// CooldownCostData is not covered.
		if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("foremanSkillRefresh"))
		{
			return ServerErrorCode.SPEED_UP_SKILL_NOT_UNLOCK;
		}
		ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(foremanId);
		MantoData mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData (foremanData.MantoId);
		if(mantoData.reachOreLimit)
		{
			return ServerErrorCode.CANT_NOT_TRIGGER_WHEN_FULL;
		}
		if (!IsFreeSkillRefresh)
		{
			ObjectKeyCount costData = foremanData.CooldownCostData;
			ServerErrorCode costStatus = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costData);
			if (costStatus != ServerErrorCode.NO_ERROR)
			{
				return costStatus;
			}
		}
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionSpeedUpSkillCooldown, WebSpeedUpSkillCooldownHandler);
		request.SetParams ("foremanId", foremanId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//加速技能冷却(协议返回)
	private void WebSpeedUpSkillCooldownHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
			// This reply also carries redisData, which is passed to ModuleManager.SetRedisData
			// alongside changeObject.
			Dictionary<string, object> redisData = dict.dictionaryValue("redisData");
			ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
		}
		NotificationCenter.Default.Post("SpeedUpSkillCooldownResult", request , response);
	}

	//批量升级牛仔
	public ServerErrorCode WebBatchUpgradeForeman(List<Dictionary<string, System.Object>> batchData)
	{
		// The whole plan built by BatchUpgradeForemans is sent as one JSON string.
		WebSocketRequest request = WebSocketRequest.CreateRequest(ForemanDataHandler.WebSocketModuleForeman, ForemanDataHandler.WebSocketActionBatchUpgradeForeman, WebBatchUpgradeForemanHandler);
		request.SetParams ("batchData", JsonParse.SerializeObject(batchData));
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	//批量升级牛仔(协议返回)
	private void WebBatchUpgradeForemanHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = response.Data.toDictionary();
			Dictionary<string, object> changeObject = dict.dictionaryValue("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject); //数据更新到本地
		}
		// The batch is re-read from the request parameters. Each entry with a foremanInstanceId
		// gets its own notification, followed by one summary notification. All of this happens
		// even when the server reported an error.
		string batchData = request.Params.stringValue("batchData");
		List<object> batchDataList = JsonParse.DeserializeObject<List<object>>(batchData);
		if (!batchDataList.isEmpty ())
		{
			foreach (object obj in batchDataList)
			{
				Dictionary<string, object> batchDataDictionary = obj.toDictionary();
				if (batchDataDictionary.isEmpty())
				{
					continue;
				}
				int foremanInstanceId = batchDataDictionary.intValue("foremanInstanceId");
				NotificationCenter.Default.Post("BatchUpgradeForemanNotification", null, foremanInstanceId);
			}
		}
		NotificationCenter.Default.Post("BatchUpgradeForemanResultsNotification", null, null);
	}
}
