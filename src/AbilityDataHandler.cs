/*
 * Loads the ability table from the protobuf asset "ability.bytes" and copies its Config map into a
 * dictionary keyed by ability id. GetAbilityConfig walks the growth table by grade, then tier,
 * then level. OnInit must run before OnLoadConfig, because OnInit creates the dictionary that the
 * load fills.
 */
using System.Collections.Generic;
using UnityEngine;
using Google.Protobuf.Collections;
using Proto;

/// <summary>
/// 能力数据管理器
/// </summary>
public sealed class AbilityDataHandler : ConfigHandler<AbilityDataHandler>
{
    /// <summary>
    /// Lookup copy of ConfigRoot.Config, keyed by ability id. It is refilled on every config load.
    /// </summary>
    private Dictionary<int, AbilityConfig> _abilityDatas;

    public AbilityDataHandler()
        : base()
    {
    }

    public AbilityConfigRoot ConfigRoot { private set; get; }

    protected override void OnInit()
    {
        _configRelativeURL = "ability.bytes";

        _abilityDatas = new Dictionary<int, AbilityConfig>();
        isProtobuf = true;
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        ConfigRoot = AbilityConfigRoot.Parser.ParseFrom(textAsset.bytes);
        // Cleared first, so a reload drops ids that are missing from the new data. The indexer
        // assignment below cannot throw on a key that is already present.
        _abilityDatas.Clear();
        foreach(KeyValuePair<int, AbilityConfig> kv in ConfigRoot.Config)
        {
            _abilityDatas[kv.Key] = kv.Value;
        }
    }

    /// <summary>
    /// 改变语言
    /// </summary>
    public override void ChangeLanguage()
    {
        base.ChangeLanguage();
        foreach(KeyValuePair<int, AbilityConfig> kv in _abilityDatas)
        {
            kv.Value.ChangeLanguage();
        }
    }

    /// <summary>
    /// 获取缓存数据
    /// </summary>
    /// <param name="abilityId">能力 ID</param>
    /// <returns></returns>
    public AbilityConfig GetCacheData(int abilityId)
    {
        return DictionaryConvert.objectValue(_abilityDatas, abilityId);
    }

    /// <summary>
    /// 获取等级对应的属性
    /// </summary>
    /// <param name="grade">阶级</param>
    /// <param name="tier">阶</param>
    /// <param name="level">等级</param>
    /// <returns></returns>
    public AbilityAttributeLevelConfig GetAbilityConfig(int grade, int tier, int level)
    {
        // Three nested lookups. For example, (2, 1, 5) reads
        // AbilityGrowthConfig[2].Tiers[1].Levels[5].
        return MapFieldConvert.objectValue(
            MapFieldConvert.objectValue(
                MapFieldConvert.objectValue(ConfigRoot.AbilityGrowthConfig, grade).Tiers, tier).Levels, level);

    }

    public int GetEffectTime(int grade, int tier, int level)
    {
        // Reads EffectTime from the level entry that GetAbilityConfig resolves.
        return GetAbilityConfig(grade, tier, level).EffectTime;
    }
}
