/*
 * Runtime state of one equipment skill, built from its config dictionary. The constructor reads
 * counts, cooldown, targets and duration, and resolves the type and class name from the skill's
 * name through the shared basic-config list. canUse, UseCount and SkillInCooldown track uses left,
 * cooldown and whether the skill is active. OverType is a bit set of the conditions that end the
 * skill, built with addOverType and tested with checkOverTypeStatus.
 */
using System.Collections.Generic;
using System.Linq;
using Battle;

public class EquipmentSkillData
{
    public Dictionary<string, object> Config;

    public int Id;
    public int SkillId;
    public string Tag;
    public EquipmentSkillType Type;
    public string BuffStatusType;
    public string ClassName;
    public int ShootCount;
    public HeroType StatShootTarget;
    public HeroType EffectTarget;
    public float Duration;
    public int count;
    public int currentCount;
    public float cooldown;
    public float currentCooldown;
    public BattleSkillOverType OverType;
    public bool isEffect;

    public EquipmentSkillData(Dictionary<string, object> paramaters)
    {
        Config = paramaters;
        SkillId = paramaters.intValue("skillId");
        count = paramaters.intValue("count");
        currentCount = count;
        cooldown = paramaters.floatValue("cooldown");
        Tag = paramaters.stringValue("name");
        Type = getEquipmentSkillType(Tag);
        ClassName = getEquipmentSkillName(Tag);
        BuffStatusType = paramaters.stringValue("buffStatusType");
        ShootCount = paramaters.intValue("shoot");
        // A missing key defaults to Lowercase.Self, and any other value selects Enemy; the same
        // holds for effectTarget.
        StatShootTarget = paramaters.stringValue("statShootTarget", Lowercase.Self) == Lowercase.Self ? HeroType.Self : HeroType.Enemy;
        EffectTarget = paramaters.stringValue("effectTarget", Lowercase.Self) == Lowercase.Self ? HeroType.Self : HeroType.Enemy;
        OverType = BattleSkillOverType.None;
        // 封印技能次数
        if(ShootCount > 0)
        {
            addOverType(BattleSkillOverType.Count);
        }
        // 有效时间
        Duration = paramaters.floatValue("duration");
        // Example: shoot 3 with duration 5 gives OverType Count | Time, while shoot 0 with
        // duration 0 leaves None.
        if (!FloatConvert.isZero(Duration))
        {
            addOverType(BattleSkillOverType.Time);
        }
    }

    public bool canUse
    {
        // Usable only when the skill is not already active, has at least one use left and its
        // cooldown is at or below zero.
        get { return !isEffect && currentCount > 0 && currentCooldown <= 0; }
    }

    /// <summary>
    /// Marks the skill active and spends one use, so canUse stays false while isEffect is set.
    /// </summary>
    public void UseCount()
    {
        isEffect = true;
        currentCount--;
    }

    public void SkillInCooldown()
    {
        currentCooldown = cooldown;
    }

    public void addOverType(BattleSkillOverType type)
    {
        OverType |= type;
    }

    public void removeOverType(BattleSkillOverType type)
    {
        OverType &= ~type;
    }

    /// <summary>
    /// True if any bit of type is set, so a combined mask passes when either condition is present.
    /// </summary>
    public bool checkOverTypeStatus(BattleSkillOverType type)
    {
        return ((OverType & type) != 0);
    }

    public static EquipmentSkillType getEquipmentSkillType(string key)
    {
        // Find returns the first entry with a matching type name. No match gives
        // EquipmentSkillType.None here, and null from the two name lookups below.
        EquipmentSkillBasicConfig config = EquipmentSkillDataHandler.BattleEquipmentSkillBasicDatas.Find(x => x.TypeName == key);
        return config != null ? config.Type : EquipmentSkillType.None;
    }

    public static string getLowercaseEquipmentSkillType(EquipmentSkillType key)
    {
        EquipmentSkillBasicConfig config = EquipmentSkillDataHandler.BattleEquipmentSkillBasicDatas.Find(x => x.Type == key);
        return config != null ? config.TypeName : null;
    }

    public static string getEquipmentSkillName(string key)
    {
        EquipmentSkillBasicConfig config = EquipmentSkillDataHandler.BattleEquipmentSkillBasicDatas.Find(x => x.TypeName == key);
        return config != null ? config.SkillName : null;
    }

    public bool IsWeaponSkill()
    {
        return Type == EquipmentSkillType.AllCrit || Type == EquipmentSkillType.PartCrit;
    }
}
