/*
 * Adds derived values to the ForemanConfig message. ReloadData must run once the message fields
 * are filled: it resolves the ability, object and hero-skill configs by id and computes Damage,
 * Health, BulletCount and FillTime at the default grade, tier 0 and level 1. The speed rates and
 * passive counts are recomputed from the handlers on every access, while FullHeadUrl is resolved
 * once and cached.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed partial class ForemanConfig
{
    /// <summary>
    /// 默认等级
    /// </summary>
    public int DefaultLevel => 1;

    /// <summary>
    /// 默认进阶
    /// </summary>
    public int DefaultTier => 0;

    /// <summary>
    /// 工头技能别名（前端配置）
    /// </summary>
    public HeroSkillConfig HeroSkillData { get; private set; }

    /// <summary>
    /// 主动技能
    /// </summary>
    public AbilityConfig ActiveAbilityData { get; private set; }

    /// <summary>
    /// 主动技能描述
    /// </summary>
    public string ActiveAbilitySkillDesc => ActiveAbilityData.GetShowDesc(DefaultGrade, DefaultTier, DefaultLevel);


    /// <summary>
    /// 被动技能
    /// </summary>
    public AbilityConfig PassiveAbilityData { get; private set; }


    /// <summary>
    /// 1小时的被动技能数量
    /// </summary>
    public int PassiveAbilitySkillCountInHour => GetPassiveAbilitySkillCountInTime(3600);

    /// <summary>
    /// 1分钟的被动技能数量
    /// </summary>
    public int PassiveAbilitySkillCountInMinute => GetPassiveAbilitySkillCountInTime(60);

    /// <summary>
    /// 某段时间(秒)的被动技能数量
    /// </summary>
    public int GetPassiveAbilitySkillCountInTime(int time)
    {
        // PassiveAbilityData is dereferenced without a check, so ReloadData must have run; a
        // missing product line config yields 0.
        ProductLineConfig paramData = PassiveAbilityData.GetParamProductLineConfigData();
        if (null == paramData)
        {
            return 0;
        }

        // Only whole production cycles count: with time 60 and a cycle Time of 25, productLoop is
        // 2 and the leftover 10 seconds are dropped.
        int productLoop = Mathf.FloorToInt(time / paramData.Time);

        // Evaluation starts from the float rate, so the division by Time is done in floating
        // point; rate 1.5, ObjectCount 2, Time 10 and 360 loops give 1.5*2/10*360 = 108, then
        // rounded up.
        return Mathf.CeilToInt(GoldSpeedRate * paramData.ObjectCount / paramData.Time * productLoop);
    }

    /// <summary>
    /// 矿石速度加成率
    /// </summary>
    public float OreSpeedRate => DataHandler<ForemanDataHandler>.Instance.GetOreSpeedRate(DefaultGrade, 1);

    /// <summary>
    /// 金币速度加成率
    /// </summary>
    public float GoldSpeedRate => DataHandler<ForemanDataHandler>.Instance.GetGoldSpeedRate(Id, DefaultGrade, DefaultGrade, 1);


    private ObjectConfig _objectConfig;

    /// <summary>
    /// 获取对应此物体的配表数据
    /// </summary>
    public ObjectConfig GetObjectData => _objectConfig;

    private string _fullHeadUrl;

    /// <summary>
    /// 完整工人头像路径(包括根目录和前缀)
    /// </summary>
    public string FullHeadUrl
    {
        get
        {
            // The result is cached after the first non-empty resolution, so a later change to
            // HeadUrl is not picked up; HeadUrl is never null because its setter rejects null and
            // it starts empty.
            if (string.IsNullOrEmpty(_fullHeadUrl))
            {
                // Paths with the cache URL prefix go through FairyGUI's URL normalisation;
                // anything else is passed to FileUtils.GetFullPath.
                if (HeadUrl.StartsWith(CacheUtils.URL_PREFIX))
                {
                    _fullHeadUrl = FairyGUI.UIPackage.NormalizeURL(HeadUrl);
                }
                else
                {
                    _fullHeadUrl = SingletonData<FileUtils>.Instance.GetFullPath(HeadUrl);
                }
            }

            return _fullHeadUrl;
        }
    }

    /// <summary>
    /// 工人每次继续的攻击力(注意不是DPS)
    /// </summary>
    public int Damage { get; private set; }

    /// <summary>
    /// 生命值
    /// </summary>
    public int Health { get; private set; }

    /// <summary>
    /// 子弹数量
    /// </summary>
    public int BulletCount { get; private set; }

    /// <summary>
    /// 子弹填入时间（秒）
    /// </summary>
    public float FillTime { get; private set; }


    /// <summary>
    /// 工头本身是否拥有技能
    /// </summary>
    public bool HadSkill => HeroSkillData != null;


    /// <summary>
    /// 加载数据
    /// </summary>
    public void ReloadData()
    {
        ActiveAbilityData = ConfigHandler<AbilityDataHandler>.Instance.GetCacheData(ActiveAbility);
        PassiveAbilityData = ConfigHandler<AbilityDataHandler>.Instance.GetCacheData(PassiveAbility);

        _objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("foreman", Id);


        // 新英雄技能
        List<int> idList = MapFieldConvert.getKeysList(Skills);

        // Only the first key returned for Skills picks the hero skill; with an empty map
        // HeroSkillData keeps its old value, null on a fresh instance.
        if (idList.Count > 0)
        {
            var skillConfigId = idList[0];
            HeroSkillData = ConfigHandler<HeroSkillDataHandler>.Instance.getHeroSkillData(skillConfigId);
        }

        // The four combat stats are taken at the fixed defaults, with DefaultGrade passed twice,
        // tier 0 and level 1.
        Damage = DataHandler<ForemanDataHandler>.Instance.GetAttributeDamage(Id, DefaultGrade, DefaultGrade,
            DefaultTier,
            DefaultLevel);
        Health = DataHandler<ForemanDataHandler>.Instance.GetAttributeHealth(Id, DefaultGrade, DefaultGrade, DefaultTier,
            DefaultLevel);
        BulletCount = DataHandler<ForemanDataHandler>.Instance.GetAttributeBulletCount(Id, DefaultGrade, DefaultGrade,
            DefaultTier,
            DefaultLevel);
        FillTime = DataHandler<ForemanDataHandler>.Instance.GetAttributeFillTime(Id, DefaultGrade, DefaultGrade,
            DefaultTier,
            DefaultLevel);
    }

    /// <summary>
    /// 获取第一个技能的ID
    /// </summary>
    public int GetHeroFirstSkillId()
    {
        if (HeroSkillData == null)
        {
            return 0;
        }

        return HeroSkillData.HeroSkillId;
    }
}
