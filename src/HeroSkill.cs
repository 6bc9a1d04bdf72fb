/*
 * Per-battle hero skill state. HeroSkillBattleData loads one skill's charges, cooldown, targets
 * and effect sub-configs from a parameter dictionary, and HeroSkillManage builds one for each
 * config entry keyed by skill id. Callers pick a skill with one of the use* lookups, which return
 * only a skill whose canUse holds, then consume it with useHeroSkill(data), which spends a charge
 * and starts the cooldown. Update counts cooldowns down each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Google.Protobuf;
using Battle;
using Random = System.Random;

/// <summary>
/// 英雄技能战斗数据
/// </summary>
public class HeroSkillBattleData
{
    public Dictionary<string, object> config;
    public int count;
    public int curCount;
    public float cooldown;
    /// <summary>
    /// Counts down from cooldown after each use and may go below 0; canUse treats any value ≤ 0 as
    /// ready.
    /// </summary>
    public float curCooldown;
    public bool isEffect;
    public float damageRate;
    public float duration;
    public string typeName;
    public string skillName;
    public int skillId;
    public int shootCount;
    public int shootDamageCount;
    public Battle.HeroType statShootTarget;
    public Battle.HeroType effectTarget;
    /// <summary>
    /// Bit flags that reloadData builds from Default plus Shoot, Damage and Time.
    /// </summary>
    public BattleSkillOverType overType;
    public Dictionary<string, object> dotConfig { get; private set; }
    public Dictionary<string, object> regConfig { get; private set; }
    public Dictionary<string, object> cureConfig { get; private set; }
    public Dictionary<string, object> missConfig { get; private set; }
    public Dictionary<string, object> debuffMissConfig { get; private set; }
    public Dictionary<string, object> reduceDamageConfig { get; private set; }
    public Dictionary<string, object> leechConfig { get; private set; }
    public string buffStatusType;
    public string iconUrl
    {
        get
        {
            return heroSkillData.IconUrl;
        }
    }
    public int HeroSkillLevel;
    public int heroSkillId;
    /// <summary>
    /// Ready only with a charge left, not already in effect, and with the cooldown finished.
    /// </summary>
    public bool canUse
    {
        get
        {
            return curCount > 0 && !isEffect && curCooldown <= 0;
        }
    }
    public HeroSkillConfig heroSkillData;
    /// <summary>
    /// Resets the skill to a fresh state: curCount becomes count, and overType is rebuilt from
    /// Default, which discards earlier flags. For example, shoot 3, shootDamageCount 0 and duration
    /// 5 give Default | Shoot | Time.
    /// </summary>
    public void reloadData(Dictionary<string, object> paramaters, int heroSkillId)
    {
        this.heroSkillId = heroSkillId;
        this.heroSkillData = ConfigHandler<HeroSkillDataHandler>.Instance.getHeroSkillData(heroSkillId);
        this.config = paramaters;
        count = DictionaryConvert.intValue(paramaters, "count");
        curCount = count;
        cooldown = DictionaryConvert.floatValue(paramaters, "cooldown");
        shootCount = DictionaryConvert.intValue(paramaters, "shoot");
        skillId = DictionaryConvert.intValue(paramaters, "skillId");
        HeroSkillLevel = DictionaryConvert.intValue(paramaters, "heroSkillLevel");
        damageRate = DictionaryConvert.floatValue(paramaters, "damageRate");
        // A missing target key defaults to Self; any other string maps to Enemy.
        statShootTarget = DictionaryConvert.stringValue(paramaters, "statShootTarget", Lowercase.Self) == Lowercase.Self ? Battle.HeroType.Self : Battle.HeroType.Enemy;
        effectTarget = DictionaryConvert.stringValue(paramaters, "effectTarget", Lowercase.Self) == Lowercase.Self ? Battle.HeroType.Self : Battle.HeroType.Enemy;
        shootDamageCount = DictionaryConvert.intValue(paramaters, "shootDamageCount");
        dotConfig = DictionaryConvert.dictionaryValue(paramaters, "dot", null);
        regConfig = DictionaryConvert.dictionaryValue(paramaters, "reg", null);
        cureConfig = DictionaryConvert.dictionaryValue(paramaters, "cure", null);
        missConfig = DictionaryConvert.dictionaryValue(paramaters, "miss", null);
        leechConfig = DictionaryConvert.dictionaryValue(paramaters, "leech", null);
        debuffMissConfig = DictionaryConvert.dictionaryValue(paramaters, "debuffMiss", null);
        reduceDamageConfig = DictionaryConvert.dictionaryValue(paramaters, "reduceDamage", null);
        buffStatusType = DictionaryConvert.stringValue(paramaters, "buffStatusType", null);
        overType = BattleSkillOverType.Default;
        if (shootCount > 0)
        {
            addOverType(BattleSkillOverType.Shoot);
        }
        if (shootDamageCount > 0)
        {
            addOverType(BattleSkillOverType.Damage);
        }
        duration = DictionaryConvert.floatValue(paramaters, "duration");
        if (!duration.isZero())
        {
            addOverType(BattleSkillOverType.Time);
        }
        // skillName is name with its first letter capitalised, followed by SkillClass.HeroSkill.
        typeName = DictionaryConvert.stringValue(config, "name");
        skillName = typeName.capitalizeFirstLetter() + SkillClass.HeroSkill;
    }
    public void addOverType(BattleSkillOverType type)
    {
        overType |= type;
    }
    public void removeOverType(BattleSkillOverType type)
    {
        overType &= ~type;
    }
    /// <summary>
    /// True when any bit of type is set in overType.
    /// </summary>
    public bool checkOverTypeStatus(BattleSkillOverType type)
    {
        return (overType & type) != 0;
    }
}

public class HeroSkillManage
{
    public Dictionary<string, object> config;
    /// <summary>
    /// Keyed by the skill id parsed from each config key.
    /// </summary>
    public Dictionary<int, HeroSkillBattleData> skills;
    /// <summary>
    /// Each key is a hero skill id as a string. A later duplicate id overwrites the earlier one.
    /// battleData is stored as given.
    /// </summary>
    public HeroSkillManage(Dictionary<string, object> config, BattleData battleData)
    {
        this.config = config;
        this.battleData = battleData;
        this.skills = new Dictionary<int, HeroSkillBattleData>();
        if (DictionaryConvert.isEmpty(this.config))
        {
            return;
        }
        foreach (KeyValuePair<string, object> pair in this.config)
        {
            HeroSkillBattleData heroSkillData = new HeroSkillBattleData();
            int heroSkillId = pair.Key.toInt();
            heroSkillData.reloadData(pair.Value.toDictionary(), heroSkillId);
            skills[heroSkillData.heroSkillId] = heroSkillData;
        }
    }

    public BattleData battleData { get; private set; }

    /// <summary>
    /// True once the config had at least one entry; GuideRule uses it to gate its skill guide.
    /// </summary>
    public bool hadSkill
    {
        get
        {
            return skills.Count > 0;
        }
    }

    public bool canUseSkill
    {
        get
        {
            foreach (KeyValuePair<int, HeroSkillBattleData> pair in skills)
            {
                HeroSkillBattleData data = pair.Value;
                if (data != null && data.canUse)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public HeroSkillBattleData getHeroSkillBattleData(int heroSkillId)
    {
        return DictionaryConvert.objectValue(skills, heroSkillId, null);
    }

    /// <summary>
    /// Returns the first value getValues yields, or null when there are no skills; unlike
    /// useFirstHeroSkill, it ignores canUse.
    /// </summary>
    public HeroSkillBattleData getFirstHeroSkillBattleData()
    {
        HeroSkillBattleData[] values = DictionaryConvert.getValues(skills);
        if (values.Length > 0)
        {
            HeroSkillBattleData data = values[0];
            return data;
        }
        return null;
    }

    /// <summary>
    /// Only looks the skill up and checks canUse; nothing is consumed until useHeroSkill(data) is
    /// called.
    /// </summary>
    public HeroSkillBattleData useHeroSkill(int heroSkillId)
    {
        HeroSkillBattleData data = DictionaryConvert.objectValue(skills, heroSkillId, null);
        if (data != null && data.canUse)
        {
            return data;
        }
        return null;
    }

    public HeroSkillBattleData useFirstHeroSkill()
    {
        HeroSkillBattleData[] values = DictionaryConvert.getValues(skills);
        if (values.Length > 0)
        {
            HeroSkillBattleData data = values[0];
            if (data != null && data.canUse)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Picks one index with toWDRandomIndex and returns null if that skill cannot be used, even
    /// when another skill could.
    /// </summary>
    public HeroSkillBattleData useRemainRandomHeroSkill()
    {
        HeroSkillBattleData[] values = DictionaryConvert.getValues(skills);
        if (values.Length > 0)
        {
            int index = IntConvert.toWDRandomIndex(values.Length);
            HeroSkillBattleData data = values[index];
            if (data != null && data.canUse)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Expects a non-null skill; with count 2 and cooldown 5, one use leaves curCount 1 and
    /// curCooldown 5.
    /// </summary>
    public void useHeroSkill(HeroSkillBattleData data)
    {
        data.curCount--;
        data.curCooldown = data.cooldown;
    }



    /// <summary>
    /// Lowers every positive cooldown by dt, so a 5-second cooldown is ready after 5 seconds of
    /// summed dt, possibly ending slightly below 0.
    /// </summary>
    public void Update(float dt)
    {
        foreach (KeyValuePair<int, HeroSkillBattleData> pair in skills)
        {
            HeroSkillBattleData data = pair.Value;
            if (data != null && data.curCooldown > 0)
            {
                data.curCooldown -= dt;
            }
        }
    }


}
