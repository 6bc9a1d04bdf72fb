/*
 * Holds one owned weapon instance, built from a string-keyed dictionary and extended with config,
 * growth limits and stat figures. ReloadData merges new data into the stored dictionary and reads
 * the instance fields from it. It then asks the growth and weapon handlers for level caps,
 * experience targets, current damage and health figures and skill info. The display methods format
 * current, next-level and max-level stats, and GetDamage and GetHealth apply the cached stats to a
 * base number. All of them expect ReloadData to have run so that Config is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponData : IEquipmentData
{
    public int Id { get; set; }
    public int ConfigId { get; set; }
    public int Level { get; set; }
	public int NextLevel { get; set; }
    public int Grade { get; set; }
    public int ForemanInstanceId { get; set; }
    public EquipmentType Type { get; set; }
    public IEquipmentConfig Config { get; set; }
    public Dictionary<string, object> Data { get; set; }
    public int MaxLevel { get; set; }
    public int Exp { get; set; }
    public int MaxExp { get; set; }
    public int MaxLevelExp { get; set; }
	public float Damage { get; set; }
	public float DamageRate { get; set; }
	public float Health { get; set; }
	public float HealthRate { get; set; }
    /// <summary>
    /// True only when Level equals MaxLevel exactly.
    /// </summary>
    public bool IsMaxLevel { get { return Level == MaxLevel; } }
    public bool IsMaxGrade { get; set; }
    /// <summary>
    /// Reads through Config, so Config must already be set.
    /// </summary>
    public bool HadSkill { get { return Config.SkillConfig != null; } }
    public int SkillCount { get; set; }
    public int SkillLevel { get; set; }
	public void ReloadData(Dictionary<string, object> data)
    {
		// An empty update leaves every property as it was.
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}

		// The first dictionary is stored by reference, and later calls add their entries into it,
		// so a partial update keeps keys sent earlier.
		if (Data == null)
		{
			Data = data;
		}
		else
		{
			DictionaryConvert.addEntriesFromDictionary(Data, data);
		}
        Id = DictionaryConvert.intValue(Data, "id");
        Level = DictionaryConvert.intValue(Data, "level");
        Grade = DictionaryConvert.intValue(Data, "grade");
        Exp = DictionaryConvert.intValue(Data, "exp");
        ForemanInstanceId = DictionaryConvert.intValue(Data, "foremanInstanceId");
        ConfigId = DictionaryConvert.intValue(Data, "configId");
        // Config is fetched once from ConfigId and then kept, even if a later update carries a
        // different configId.
        if (Config == null)
            Config = DataHandler<WeaponDataHandler>.Instance.GetConfigData(ConfigId);
        MaxLevel = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetGradeMaxLevel(Grade);
        MaxExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeExpConfig(Grade, Level);
        MaxLevelExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeExpConfig(Grade, MaxLevel);
        // Capped at MaxLevel: Level 5 with MaxLevel 10 gives 6, while Level 10 gives 10, so at the
        // cap the next-level displays equal the current ones.
        NextLevel = Mathf.Min(Level + 1, MaxLevel);
        IsMaxGrade = Grade == ConfigHandler<EquipmentGrowthDataHandler>.Instance.MaxGrade;
		// Only one of Damage or DamageRate is written per reload, chosen by the config's mode
		// string, and the figures use this instance's grade and level rather than the config
		// defaults.
		if(Config.Damage == "add"){
			Damage = GetValue(Grade, Level, "damage", "add");
		}
		else
		{
			DamageRate = GetValue(Grade, Level, "damage",  "multiply");
		}
		if(Config.Health == "add"){
			Health = GetValue(Grade, Level, "health", "add");
		}
		else
		{
			HealthRate = GetValue(Grade, Level, "health",  "multiply");
		}
		
        if (HadSkill)
        {
            // These defaults are overwritten by GetGradeSkillInfo through the ref parameters.
            int skillLevel = 1;
            int skillCount = 0;
            GetGradeSkillInfo(Grade, ref skillLevel, ref skillCount);
            SkillLevel = skillLevel;
            SkillCount = skillCount;
        }
        else
        {
            SkillLevel = 1;
            SkillCount = 0;
        }
        Type = EquipmentType.Weapon;
    }

    public void GetGradeSkillInfo(int grade, ref int skillLevel, ref int skillCount)
    {
        // The level is read for the grade passed in, which need not be the current Grade, and the
        // count comes from the skill config at that level.
        skillLevel = DataHandler<WeaponDataHandler>.Instance.GetGaradeSkill(ConfigId, grade);
        EquipmentSkillEduConfig skillConfig = ConfigHandler<EquipmentSkillDataHandler>.Instance.getEquipmentSkillData(Config.SkillId);
        var config = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(skillConfig.SkillId, skillLevel);
        skillCount = config.intValue("count");
    }

	//获取当前等级的某个战力属性
	public float GetValue(int grade, int level, string type, string valueType)
	{
		// The config's Id and DefaultGrade go with this instance's requested grade and level.
		return DataHandler<WeaponDataHandler>.Instance.GetAttributeValue(Config.Id, Config.DefaultGrade, grade, level,type,valueType);
	}

	public string GetShowDamage()
	{
		if(!Damage.isZero())
		{
			return $"{Mathf.RoundToInt(Damage)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(DamageRate * 100)}%";
		}
	}
	/// <summary>
	/// Recomputes from the handler at NextLevel rather than reading cached fields, and uses the
	/// same zero test as GetShowDamage to choose flat or percentage output.
	/// </summary>
	public string GetNextLevelShowDamage()
	{
		float rate = 0f;
		float value = 0f;
		if (Config.Damage == "add")
		{
			value = GetValue(Grade, NextLevel, "damage", "add");
		}
		else
		{
			rate = GetValue(Grade, NextLevel, "damage", "multiply");
		}

		if (!value.isZero())
		{
			return $"{Mathf.RoundToInt(value)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(rate * 100)}%";
		}
	}
	/// <summary>
	/// Same as GetNextLevelShowDamage, but at MaxLevel.
	/// </summary>
	public string GetMaxLevelShowDamage()
	{
		float rate = 0f;
		float value = 0f;
		if (Config.Damage == "add")
		{
			value = GetValue(Grade, MaxLevel, "damage", "add");
		}
		else
		{
			rate = GetValue(Grade, MaxLevel, "damage", "multiply");
		}

		if (!value.isZero())
		{
			return $"{Mathf.RoundToInt(value)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(rate * 100)}%";
		}
	}

	public string GetShowHealth()
	{
		if(!Health.isZero())
		{
			return $"{Mathf.RoundToInt(Health)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(HealthRate * 100)}%";
		}
	}

	public string GetNextLevelShowHealth()
	{
		float rate = 0f;
		float value = 0f;
		if (Config.Health == "add")
		{
			value = GetValue(Grade, NextLevel, "health", "add");
		}
		else
		{
			rate = GetValue(Grade, NextLevel, "health", "multiply");
		}

		if (!value.isZero())
		{
			return $"{Mathf.RoundToInt(value)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(rate * 100)}%";
		}
	}

	public string GetMaxLevelShowHealth()
	{
		float rate = 0f;
		float value = 0f;
		if (Config.Health == "add")
		{
			value = GetValue(Grade, MaxLevel, "health", "add");
		}
		else
		{
			rate = GetValue(Grade, MaxLevel, "health", "multiply");
		}

		if (!value.isZero())
		{
			return $"{Mathf.RoundToInt(value)}";
		}
		else
		{
			return $"{Mathf.RoundToInt(rate * 100)}%";
		}
	}
	/// <summary>
	/// Uses the stats cached by the last ReloadData: with Damage 0 and DamageRate 0.25, a base of
	/// 100 gives 100 + ceil(25) = 125, while Damage 20.7 gives 120.
	/// </summary>
	public int GetDamage(int damage)
	{
		if (!Damage.isZero())
		{
			return (int)(Damage) + damage;
		}
		else
		{
			return damage + Mathf.CeilToInt( damage * DamageRate);
		}
	}
	public int GetHealth(int health)
	{
		if (!Health.isZero())
		{
			return (int)(Health) + health;
		}
		else
		{
			return health + Mathf.CeilToInt(health * HealthRate);
		}
	}
}
