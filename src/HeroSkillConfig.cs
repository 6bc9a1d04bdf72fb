/*
 * Display data for one hero skill. reloadData copies fields from a HeroSkillUnitConfig, localizes
 * the name and content, and rebuilds one upgrade description per level. Each description compares
 * a level's battle skill config, found through getBattleLevelSkillConfig, with the previous
 * level's. It shows the gain as a percentage or a time, depending on which key UpgradeSkillDesc
 * holds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle;

/// <summary>
/// 英雄技能配置 HeroSkillConfig
/// </summary>
public class HeroSkillConfig
{
    /// <summary>
    /// The recognised values of UpgradeSkillDesc; each value is also the localization key of its
    /// description format.
    /// </summary>
    private const string HeroSkillIdLevelDamage = "heroSkillIdLevelDamage";
    private const string HeroSkillIdLevelHP = "heroSkillIdLevelHP";
    private const string HeroSkillIdLevelTime = "heroSkillIdLevelTime";
    private const string HeroSkillIdLevelReduceDamage = "heroSkillIdLevelReduceDamage";

    public int HeroSkillId;
    public Google.Protobuf.Collections.RepeatedField<HeroSkillLevelsConfig> Levels;
    public HeroSkillUnitConfig Config;
    public string SkillNameDesc;
    public string SkillContentDesc;
    public string UpgradeSkillDesc;
    public string IconUrl;
    public List<string> SkillLevelDescList;
    public int MaxLevel;
    /// <summary>
    /// Reset to 0 in reloadData, then filled from the first level whose battle config has a
    /// non-zero skillId.
    /// </summary>
    public int BattleSkillId;

    public HeroSkillConfig()
    {
        SkillLevelDescList = new List<string>();
    }
    public void reloadData (HeroSkillUnitConfig config) 
    {
        Config = config;
        HeroSkillId = Config.HeroSkillId;
        string icon = Config.IconUrl;
        IconUrl = SingletonData<FileUtils>.Instance.GetFullPath(icon);
        Levels = Config.Levels;
        string HeroSkillName = Config.HeroSkillName;
        SkillNameDesc = Common.LocalizedStringForKey(HeroSkillName);
        string HeroSkillContent = Config.HeroSkillContent;
        SkillContentDesc = Common.LocalizedStringForKey(HeroSkillContent);
        UpgradeSkillDesc = Config.UpgradeSkillDesc;

        MaxLevel = Levels.Count;
        BattleSkillId = 0;

        UpdateSkillLevelDesc();
    }

    /// <summary>
    /// Adds exactly one entry per level, left empty when UpgradeSkillDesc matches none of the keys,
    /// so list indexes stay aligned with Levels.
    /// </summary>
    public void UpdateSkillLevelDesc()
    {
        string HeroSkillName = Config.HeroSkillName;
        SkillNameDesc = Common.LocalizedStringForKey(HeroSkillName);
        string HeroSkillContent = Config.HeroSkillContent;
        SkillContentDesc = Common.LocalizedStringForKey(HeroSkillContent);
        SkillLevelDescList.Clear();

        foreach (var levelSkill in Levels)
        {
            int level = levelSkill.Level;
            // Level 1 is compared with itself, which gives a difference of 0 that the fallbacks
            // below turn into the full value.
            int lowLevel= Mathf.Max(1, level - 1);
            var battleSkillConfig = getBattleLevelSkillConfig(level);
            var battleLowSkillConfig = getBattleLevelSkillConfig(lowLevel);
            if(BattleSkillId==0)
            {
                BattleSkillId = DictionaryConvert.intValue(battleSkillConfig, "skillId");
            }
            
            float value = 0f;
            string desc = string.Empty;
            if (UpgradeSkillDesc == HeroSkillIdLevelDamage)
            {
                float DamageRate = DictionaryConvert.floatValue(battleSkillConfig, "damageRate");
                float lowDamageRate = DictionaryConvert.floatValue(battleLowSkillConfig, "damageRate");
                // Shows the increase over the previous level, or the full rate when there is none;
                // damageRate 1.5 against 1.2 gives 0.3, displayed as 30%.
                value = DamageRate - lowDamageRate;
                if (value == 0f)
                {
                    value = DamageRate;
                }
                // For these skill ids, the rate comes from the dot sub-config instead, with the
                // same difference and fallback.
                if (HeroSkillId == 23 || HeroSkillId == 4)
                {
                    var DamageRateDictionary = DictionaryConvert.dictionaryValue(battleSkillConfig, "dot");
                    DamageRate = DictionaryConvert.floatValue(DamageRateDictionary, "rate");

                    var lowDamageRateDictionary = DictionaryConvert.dictionaryValue(battleLowSkillConfig, "dot");
                    lowDamageRate = DictionaryConvert.floatValue(lowDamageRateDictionary, "rate");
                    value = DamageRate - lowDamageRate;
                    if (value == 0f)
                    {
                        value = DamageRate;
                    }
                }

                desc = string.Format(Common.LocalizedStringForKey(UpgradeSkillDesc), level, ( Mathf.RoundToInt(value * 100) + "%"));
            }
            else if (UpgradeSkillDesc == HeroSkillIdLevelHP)
            {
                float DamageRate = DictionaryConvert.floatValue(battleSkillConfig, "regRate");
                float lowDamageRate = DictionaryConvert.floatValue(battleLowSkillConfig, "regRate");
                value = DamageRate - lowDamageRate;
                if (value == 0f)
                {
                    value = DamageRate;
                }
                desc = string.Format(Common.LocalizedStringForKey(UpgradeSkillDesc), level, (Mathf.RoundToInt(value * 100) + "%"));
            }
            else if (UpgradeSkillDesc == HeroSkillIdLevelTime)
            {
                float DamageRate = DictionaryConvert.floatValue(battleSkillConfig, "duration");
                float lowDamageRate = DictionaryConvert.floatValue(battleLowSkillConfig, "duration");
                value = DamageRate - lowDamageRate;
                if (value == 0f)
                {
                    value = DamageRate;
                }
                // For this skill id, the duration comes from the reduceDamage sub-config.
                if (HeroSkillId == 24)
                {
                    var DamageRateDictionary = DictionaryConvert.dictionaryValue(battleSkillConfig, "reduceDamage");
                    DamageRate = DictionaryConvert.floatValue(DamageRateDictionary, "duration");

                    var lowDamageRateDictionary = DictionaryConvert.dictionaryValue(battleLowSkillConfig, "reduceDamage");
                    lowDamageRate = DictionaryConvert.floatValue(lowDamageRateDictionary, "duration");
                    value = DamageRate - lowDamageRate;
                    if (value == 0f)
                    {
                        value = DamageRate;
                    }
                }

                // One decimal place followed by the localized time unit; durations 4 and 2.5 give
                // 1.5.
                string unit = (string.Format("{0:N1}", value) + ConfigHandler<LocalizableDataHandler> .Instance.TimeUnitS);
                desc = string.Format(Common.LocalizedStringForKey(UpgradeSkillDesc), level, unit);
            }

            SkillLevelDescList.Add(desc);
        }
    }

    /// <summary>
    /// level is 1-based; a level above Levels.Count returns null.
    /// </summary>
    public HeroSkillLevelsConfig getLevelSkillConfig(int level)
    {
        if (level > Levels.Count)
        {
            return null;
        }
        return Levels[level - 1];
    }

    /// <summary>
    /// Returns the battle skill config for the skill id and skill level that this level lists.
    /// </summary>
    public Dictionary<string, object> getBattleLevelSkillConfig(int level)
    {
        var levelConfig = getLevelSkillConfig(level);
        var levelSkillConfig = levelConfig.Skills;
        var skillId = levelSkillConfig.SkillId;
        var skillLevel = levelSkillConfig.Level;
        return ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(skillId, skillLevel);
    }
}
