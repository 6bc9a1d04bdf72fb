/*
 * Static configuration of one hero type. The constructor reads stats, swing and shoot settings,
 * and the hit-level list from the passed dictionary. It then loads the per-id "HeroConfig" data
 * and splice keys from DataUtils and builds the hurt-effect and shoot-skill lookups from it. Both
 * lookups fall back to the "normal" entry. HeroDamageData holds the damage rate and weight of one
 * hit level.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroData : Battle.IUnitConfigData
{
    public int id;

    public int damage;
    public int health;

    public float swingTime;
    public float middleWidth;
    public float highWidth;

    public bool shootAuto;
    private float shootMaxTime;
    private float shootMinTime;
    public int shootCount;
    public float shootCooldown;

    public float fillCooldown;

    public bool damageWeight;
    public ExtendList<HeroDamageData> damageDatas;

    private Dictionary<string, object> otherConfig;
    private Dictionary<string, Battle.UnitAnimeObject> animeConfig;
    private Dictionary<string, Battle.UnitSpliceObject> _otherSpliceKeys;

    public HeroData(Dictionary<string, object> parametes, int id)
    {
        Dictionary<string, object> otherParameters = null;
        // Missing keys fall back to health 1, damage 1, one bullet and a fill time of 3.
        this.id = id;

        //HP
        this.health = DictionaryConvert.intValue(parametes, "health", 1);

        //伤害
        this.damage = DictionaryConvert.intValue(parametes, "damage", 1);

        //子弹数量
        this.shootCount = DictionaryConvert.intValue(parametes, "bulletCount", 1);

        //上膛冷却
        this.fillCooldown = DictionaryConvert.floatValue(parametes, "fillTime", 3);

        //摇晃时间
        otherParameters = DictionaryConvert.dictionaryValue(parametes, "swing");
        // Swing defaults are a time of 10, a middle width of 0.27 and a high width of 0.09.
        this.swingTime = DictionaryConvert.floatValue(otherParameters, "swingTime", 10f);
        this.middleWidth = DictionaryConvert.floatValue(otherParameters, "middleWidth", 0.27f);
        this.highWidth = DictionaryConvert.floatValue(otherParameters, "highWidth", 0.09f);

        //射击auto
        otherParameters = DictionaryConvert.dictionaryValue(parametes, "shoot");
        this.shootAuto = DictionaryConvert.boolValue(otherParameters, "auto", false);
        Dictionary<string, object> timeParameters = DictionaryConvert.dictionaryValue(otherParameters, "time");
        this.shootMinTime = DictionaryConvert.floatValue(timeParameters, "min", 0);
        this.shootMaxTime = DictionaryConvert.floatValue(timeParameters, "max", 0);
        this.shootCooldown = DictionaryConvert.floatValue(otherParameters, "cooldown", 0);

        //计算命中区域权重
        this.damageWeight = DictionaryConvert.boolValue(parametes, "damageWeight", false);
        this.damageDatas = new ExtendList<HeroDamageData>();
        // List order defines the hit levels, and HeroInstanceData treats the first three as low,
        // middle and high.
        foreach (Dictionary<string, object> item in DictionaryConvert.listValue(parametes, "damageRates"))
        {
            this.damageDatas.Add(new HeroDamageData(item));
        }
        animeConfig = SingletonData<DataUtils>.Instance.getUnitAnimes("HeroAnime1");

        // For example, id 5 uses the key "HeroConfig5" for both the config dictionary and the
        // splice keys.
        string heroConfigPlistName = "HeroConfig" + id.ToString();
        otherConfig = SingletonData<DataUtils>.Instance.getDictionaryData(heroConfigPlistName);
        _otherSpliceKeys = SingletonData<DataUtils>.Instance.getAnimeSpliceKeys(heroConfigPlistName);
        this.name = DictionaryConvert.stringValue(otherConfig, "name");

        _hurtSpineDatas = new Dictionary<string, Battle.HeroHurtSpineData>();
        foreach (var item in ObjectConvert.toDictionary(this.getOtherConfig("hurtEffect"), null))
        {
            _hurtSpineDatas[item.Key] = new Battle.HeroHurtSpineData(ObjectConvert.toDictionary(item.Value));
        }

        _shootSkillObjects = new Dictionary<string, Battle.HeroShootSkillObject>();
        foreach (var item in ObjectConvert.toDictionary(this.getOtherConfig("shootSkill"), null))
        {
            _shootSkillObjects[item.Key] = new Battle.HeroShootSkillObject(ObjectConvert.toDictionary(item.Value));
        }
    }

    public string name { get; private set; }

    public float shootTime
    {
        get
        {
            // A linear pick between min and max. For example, min 1, max 3 and a draw of 0.5 give
            // 2. With both at their default of 0, the result is 0.
            return shootMinTime + (shootMaxTime - shootMinTime) * RandomSync.CCRANDOM_0_1;
        }
    }

    ~HeroData()
    {
        _otherSpliceKeys = null;
    }

    public object getOtherConfig(string key, object defaultValue = null)
    {
        return DictionaryConvert.objectValue<string, object>(this.otherConfig, key, defaultValue);
    }

    public int getIntFromOtherConfig(string key, int defaultValue = 0)
    {
        return DictionaryConvert.intValue<string, object>(this.otherConfig, key, defaultValue);
    }

    public float getFloatFromOtherConfig(string key, float defaultValue = 0)
    {
        return DictionaryConvert.floatValue<string, object>(this.otherConfig, key, defaultValue);
    }

    public bool getBoolFromOtherConfig(string key, bool defaultValue = false)
    {
        return DictionaryConvert.boolValue<string, object>(this.otherConfig, key, defaultValue);
    }

    public string getStringFromOtherConfig(string key, string defaultValue = null)
    {
        return DictionaryConvert.stringValue<string, object>(this.otherConfig, key, defaultValue);
    }

    public Battle.UnitAnimeObject getAnimeConfig(string key1, string key2 = null)
    {
        Battle.UnitAnimeObject output = null;
        // Looks up only key1 and returns null when it is missing.
        if (animeConfig.TryGetValue(key1, out output))
        {
            return output;
        }
        return null;
    }

    public string getSpliceKey(string name)
    {
        Battle.UnitSpliceObject spliceObject = DictionaryConvert.objectValue<string, Battle.UnitSpliceObject>(_otherSpliceKeys, name);
        if (spliceObject == null)
        {
            return null;
        }
        return spliceObject.key;
    }

    public Battle.UnitSpliceObject getSpliceObject(string name)
    {
        return DictionaryConvert.objectValue(_otherSpliceKeys, name);
    }

    private Dictionary<string, Battle.HeroHurtSpineData> _hurtSpineDatas;
    public Battle.HeroHurtSpineData getHurtSpineData(string name)
    {
        Battle.HeroHurtSpineData data = DictionaryConvert.objectValue(_hurtSpineDatas, name);
        if (data != null)
        {
            return data;
        }
        // Falls back to the "normal" entry when the name is not found, and to whatever that lookup
        // yields if "normal" is missing too.
        return DictionaryConvert.objectValue(_hurtSpineDatas, "normal");
    }

    private Dictionary<string, Battle.HeroShootSkillObject> _shootSkillObjects;
    public Battle.HeroShootSkillObject getShootSkillObject(string name)
    {
        Battle.HeroShootSkillObject config = DictionaryConvert.objectValue(_shootSkillObjects, name);
        if (config != null)
        {
            return config;
        }
        return DictionaryConvert.objectValue(_shootSkillObjects, "normal");
    }

    /// <summary>
    /// Level bounds are 1-based. getDamage subtracts 1 to turn them into list indices.
    /// </summary>
    public static int MinDamageLevel = 1;
    public static int MaxDamageLevel = 3;
}

public class HeroDamageData
{
    public float damageRate;

    private float _weight;
    public float weightRate;

    public HeroDamageData(Dictionary<string, object> paramsters)
    {
        this.damageRate = DictionaryConvert.floatValue<string, object>(paramsters, "damageRate", 0);
        this.weight = DictionaryConvert.floatValue<string, object>(paramsters, "weight", 0);
        this.weightRate = 1;
    }

    public float weight
    {
        get
        {
            // The effective weight is the configured weight times weightRate. For example, 30
            // times 2 gives 60. prepareRound resets weightRate to 1.
            return _weight * weightRate;
        }
        set
        {
            _weight = value;
        }
    }
}
