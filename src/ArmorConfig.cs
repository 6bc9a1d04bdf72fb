/*
 * Models armor in two forms, a static table entry stored as a protobuf message and a player-owned
 * instance built from a dictionary, and turns tabled attribute values into battle numbers and
 * display text. ArmorConfig serializes five fields (id, default grade, skill id, and the health
 * and damage mode strings). After ReloadData it caches values fetched from ArmorDataHandler and
 * the config handlers at its default grade and level 1. ArmorData merges dictionaries into Data,
 * resolves its IEquipmentConfig once, and computes level caps, experience thresholds and
 * attributes for its own grade and level. In both, a mode string equal to "add" selects a flat
 * value and anything else a rate; the display and apply methods branch on whether the flat value
 * is zero.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System.Collections.Generic;

public sealed class ArmorConfig :
    IEquipmentConfig,
    IMessage<ArmorConfig>,
    IEquatable<ArmorConfig>,
    IDeepCloneable<ArmorConfig>
{
    /// <summary>
    /// Shared parser exposed through Parser; its factory gives each parsed message a fresh instance
    /// with zero ids and empty strings.
    /// </summary>
    private static readonly MessageParser<ArmorConfig> _parser = new MessageParser<ArmorConfig>(() => new ArmorConfig());
    /// <summary>
    /// Holds tags read by MergeFrom that match none of the five known fields, so that WriteTo and
    /// CalculateSize can emit them again; it stays null until one is met.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    /// <summary>
    /// Each field number sets the wire tag used by WriteTo and MergeFrom, as field number × 8 +
    /// wire type; for example Health is 4 × 8 + 2 = 34.
    /// </summary>
    public const int IdFieldNumber = 1;
    private int id_;
    public const int DefaultGradeFieldNumber = 2;
    private int defaultGrade_;
    public const int SkillIdFieldNumber = 3;
    private int skillId_;
    public const int HealthFieldNumber = 4;
    /// <summary>
    /// The mode strings start empty, never null; an empty or unrecognized mode takes the rate
    /// branch everywhere, because only "add" selects the flat value.
    /// </summary>
    private string health_ = string.Empty;
    public const int DamageFieldNumber = 5;
    private string damage_ = string.Empty;

    /// <summary>
    /// Raw icon path, empty until ReloadData builds it.
    /// </summary>
    private string _headFGUIUrl = string.Empty;

    [DebuggerNonUserCode]
    public ArmorConfig()
    {
    }

    [DebuggerNonUserCode]
    public ArmorConfig(ArmorConfig other) : this()
    {
        // Copies only the five serialized fields and a clone of the unknown fields; SkillConfig,
        // the cached attribute values, the object data and the icon path stay at their defaults
        // until ReloadData runs on the copy.
        id_ = other.id_;
        defaultGrade_ = other.defaultGrade_;
        skillId_ = other.skillId_;
        health_ = other.health_;
        damage_ = other.damage_;
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }
    
    /// <summary>
    /// DefaultLevel through SkillLevel are runtime values outside the message: WriteTo, Equals,
    /// GetHashCode and the copy constructor all ignore them.
    /// </summary>
    public int DefaultLevel { get; set; }
    public EquipmentType Type { get; set; }
    /// <summary>
    /// Normalized on every read; before ReloadData the raw path is empty.
    /// </summary>
    public string HeadFGUIUrl => FairyGUI.UIPackage.NormalizeURL(_headFGUIUrl);
    public ObjectConfig GetObjectData => _objectData;

    public EquipmentSkillEduConfig SkillConfig { get; set; }

    public bool HadSkill => SkillConfig != null;

    private ObjectConfig _objectData;
    public float DamageValue { get; set; }
    public float DamageRate { get; set; }
    public float HealthValue { get; set; }
    public float HealthRate { get; set; }
    public int SkillCount { get; set; }
    public int SkillLevel { get; set; }

    /// <summary>
    /// 从表加载数据
    /// </summary>
    public void ReloadData()
    {
        // DefaultLevel must be set before the GetValue calls below, which read it, so the table is
        // queried at the default grade and level 1.
        this.Type = EquipmentType.Armor;
        DefaultLevel = 1;
        // Only one property of each pair is written: with Damage "add", DamageValue is set and
        // DamageRate keeps whatever it held, which is 0 on a first load.
        if (Damage == "add")
        {
            DamageValue = GetValue(DefaultGrade, DefaultLevel, AttributeType.Damage, AttributeValueType.Add);
        }
        else
        {
            DamageRate = GetValue(DefaultGrade, DefaultLevel, AttributeType.Damage, AttributeValueType.Multiply);
        }
        if (Health == "add")
        {
            HealthValue = GetValue(DefaultGrade, DefaultLevel, AttributeType.Health, AttributeValueType.Add);
        }
        else
        {
            HealthRate = GetValue(DefaultGrade, DefaultLevel, AttributeType.Health, AttributeValueType.Multiply);
        }

        _objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("armor", this.Id);
        _headFGUIUrl = string.Format("ui://BattlePrepareCellUI/ArmorIcon{0}", Id);

        // SkillConfig is looked up only while it is null, so a value already assigned or found by
        // an earlier reload is kept even if SkillId changes.
        if (SkillConfig == null)
        {
            SkillConfig = ConfigHandler<EquipmentSkillDataHandler>.Instance.getEquipmentSkillData(SkillId);
        }

        if (HadSkill)
        {
            // The skill level comes from the armor's default grade. The equipment skill entry's
            // own SkillId and that level then select the skill dictionary, and its "count" key (0
            // when absent) becomes SkillCount.
            SkillLevel = ArmorDataHandler.Instance.GetGaradeSkill(Id, DefaultGrade);
            EquipmentSkillEduConfig skillConfig = ConfigHandler<EquipmentSkillDataHandler>.Instance.getEquipmentSkillData(SkillId);
            Dictionary<string, object> skill = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(skillConfig.SkillId, SkillLevel);
            SkillCount = DictionaryConvert.intValue(skill, "count", 0);
        }
        else
        {
            // Without a skill, the level is pinned to 1 and the count to 0.
            SkillLevel = 1;
            SkillCount = 0;
        }
    }

    /// <summary>
    /// Only grade and level vary between callers; the armor's Id and DefaultGrade are always passed
    /// along with them to ArmorDataHandler.
    /// </summary>
    public float GetValue(int grade, int level, string type, string valueType)
    {
        return ArmorDataHandler.Instance.GetAttributeValue(Id, DefaultGrade,grade, level, type, valueType);
    }

    public string GetShowDamage()
    {
        // A non-zero flat value is shown rounded, so 12.6 gives "13"; otherwise the rate is shown
        // as a percent, so 0.15 gives "15%".
        if (!FloatConvert.isZero(DamageValue))
        {
            return string.Format("{0}", Mathf.RoundToInt(DamageValue));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(DamageRate * 100));
        }
    }

    public string GetShowHealth()
    {
        // Same rule as GetShowDamage, applied to HealthValue and HealthRate.
        if (!FloatConvert.isZero(HealthValue))
        {
            return string.Format("{0}", Mathf.RoundToInt(HealthValue));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(HealthRate * 100));
        }
    }

    /// <summary>
    /// Recomputes the attribute for the given grade and level instead of using the cached values,
    /// then applies it to the base damage.
    /// </summary>
    public int GetDamage(int damage, int grade, int level)
    {
        float damageRate = 0f;
        float damageValue = 0f;
        if (this.Damage == "add")
        {
            damageValue = GetValue(grade, level, AttributeType.Damage, AttributeValueType.Add);
        }
        else
        {
            damageRate = GetValue(grade, level, AttributeType.Damage, AttributeValueType.Multiply);
        }
        if (!FloatConvert.isZero(damageValue))
        {
            // The flat bonus is truncated toward zero before adding: a value of 5.8 with damage
            // 100 gives 105.
            return (int)damageValue + damage;
        }
        else
        {
            // The rate bonus is rounded up: damage 100 with rate 0.123 gives 100 + ceil(12.3) =
            // 113. An "add" mode whose value is zero also lands here, with rate 0, and returns the
            // damage unchanged.
            return damage + Mathf.CeilToInt(damage * damageRate);
        }
    }

    /// <summary>
    /// Mirrors GetDamage for health, with the same truncation and rounding up.
    /// </summary>
    public int GetHealth(int health, int grade, int level)
    {
        float healthRate = 0f;
        float healthValue = 0f;
        if (this.Health == "add")
        {
            healthValue = GetValue(grade, level, AttributeType.Health, AttributeValueType.Add);
        }
        else
        {
            healthRate = GetValue(grade, level, AttributeType.Health, AttributeValueType.Multiply);
        }
        if (!FloatConvert.isZero(healthValue))
        {
            return (int)healthValue + health;
        }
        else
        {
            return health + Mathf.CeilToInt(health * healthRate);
        }
    }

    [DebuggerNonUserCode]
    public static MessageParser<ArmorConfig> Parser => _parser;

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor => ArmorConfigReflection.Descriptor.MessageTypes[1];

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor => Descriptor;

    [DebuggerNonUserCode]
    public ArmorConfig Clone()
    {
        return new ArmorConfig(this);
    }

    [DebuggerNonUserCode]
    public int Id
    {
        get { return id_; }
        set { id_ = value; }
    }

    [DebuggerNonUserCode]
    public int DefaultGrade
    {
        get { return defaultGrade_; }
        set { defaultGrade_ = value; }
    }

    [DebuggerNonUserCode]
    public int SkillId
    {
        get { return skillId_; }
        set { skillId_ = value; }
    }

    [DebuggerNonUserCode]
    public string Health
    {
        get { return health_; }
        // Assigning null throws ArgumentNullException through ProtoPreconditions, which keeps the
        // non-null invariant that GetHashCode, WriteTo and CalculateSize rely on when they read
        // Length.
        set { health_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public string Damage
    {
        get { return damage_; }
        set { damage_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other)
    {
        return Equals(other as ArmorConfig);
    }

    [DebuggerNonUserCode]
    public bool Equals(ArmorConfig other)
    {
        // Equality covers only the serialized fields and the unknown fields, so two instances with
        // different cached runtime values can still be equal.
        if (ReferenceEquals(other, null)) return false;
        if (ReferenceEquals(other, this)) return true;
        if (Id != other.Id) return false;
        if (DefaultGrade != other.DefaultGrade) return false;
        if (SkillId != other.SkillId) return false;
        if (Health != other.Health) return false;
        if (Damage != other.Damage) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode()
    {
        // Fields at their default value are skipped, so defaults add nothing to the hash, in the
        // same way that WriteTo omits them.
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        if (DefaultGrade != 0) hash ^= DefaultGrade.GetHashCode();
        if (SkillId != 0) hash ^= SkillId.GetHashCode();
        if (Health.Length != 0) hash ^= Health.GetHashCode();
        if (Damage.Length != 0) hash ^= Damage.GetHashCode();
        if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
        return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString()
    {
        return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output)
    {
        // Default values (0 or empty) are not written, and fields go out in field-number order;
        // CalculateSize must use the same conditions so that the computed length matches what is
        // written.
        if (Id != 0)
        {
            output.WriteRawTag(8);
            output.WriteInt32(Id);
        }
        if (DefaultGrade != 0)
        {
            output.WriteRawTag(16);
            output.WriteInt32(DefaultGrade);
        }
        if (SkillId != 0)
        {
            output.WriteRawTag(24);
            output.WriteInt32(SkillId);
        }
        if (Health.Length != 0)
        {
            output.WriteRawTag(34);
            output.WriteString(Health);
        }
        if (Damage.Length != 0)
        {
            output.WriteRawTag(42);
            output.WriteString(Damage);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }

    [DebuggerNonUserCode]
    public int CalculateSize()
    {
        int size = 0;
        // Each tag costs one byte because every field number is below 16; the rest is the varint
        // or length-prefixed string size.
        if (Id != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Id);
        if (DefaultGrade != 0) size += 1 + CodedOutputStream.ComputeInt32Size(DefaultGrade);
        if (SkillId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(SkillId);
        if (Health.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Health);
        if (Damage.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(Damage);
        if (_unknownFields != null) size += _unknownFields.CalculateSize();
        return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(ArmorConfig other)
    {
        // Only non-default fields overwrite, so a merge cannot reset a value to 0 or empty;
        // unknown fields are combined rather than replaced.
        if (other == null) return;
        if (other.Id != 0) Id = other.Id;
        if (other.DefaultGrade != 0) DefaultGrade = other.DefaultGrade;
        if (other.SkillId != 0) SkillId = other.SkillId;
        if (other.Health.Length != 0) Health = other.Health;
        if (other.Damage.Length != 0) Damage = other.Damage;
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 at the end of input, which ends the loop. A repeated tag overwrites
        // the earlier value, so the last occurrence wins. Parsing leaves the runtime values
        // untouched until ReloadData is called.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                case 8:
                    Id = input.ReadInt32();
                    break;
                case 16:
                    DefaultGrade = input.ReadInt32();
                    break;
                case 24:
                    SkillId = input.ReadInt32();
                    break;
                case 34:
                    Health = input.ReadString();
                    break;
                case 42:
                    Damage = input.ReadString();
                    break;
                default:
                    // Unrecognized tags are kept rather than dropped, so a later WriteTo writes
                    // them back out.
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
            }
        }
    }
}


/// <summary>
/// A player-owned armor: its state comes from a dictionary through ReloadData, its static data from
/// Config, and its attributes are computed for its current Grade and Level.
/// </summary>
public class ArmorData : IEquipmentData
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
    /// True only when Level equals MaxLevel exactly; a Level above MaxLevel reads as false.
    /// </summary>
    public bool IsMaxLevel => this.Level == this.MaxLevel;
    public bool IsMaxGrade { get; set; }

    /// <summary>
    /// Reads through Config, so Config must already be set, as ReloadData does.
    /// </summary>
    public bool HadSkill => Config.SkillConfig != null;
    public int SkillCount { get; set; }
    public int SkillLevel { get; set; }

    public void ReloadData(Dictionary<string, object> data)
    {
        // An empty dictionary returns early and leaves every value unchanged.
        if (DictionaryConvert.isEmpty(data)) return;
        if (Data == null)
        {
            // The first call keeps the caller's dictionary itself. Later calls merge into it, so
            // keys missing from a partial update keep their earlier values.
            Data = data;
        }
        else
        {
            DictionaryConvert.addEntriesFromDictionary(Data, data);
        }
        // Missing keys read as 0.
        this.Id = DictionaryConvert.intValue(Data, "id", 0);
        this.Level = DictionaryConvert.intValue(Data, "level", 0);
        this.Grade = DictionaryConvert.intValue(Data, "grade", 0);
        this.Exp = DictionaryConvert.intValue(Data, "exp", 0);
        this.ForemanInstanceId = DictionaryConvert.intValue(Data, "foremanInstanceId", 0);
        this.ConfigId = DictionaryConvert.intValue(Data, "configId", 0);
        if(Config == null)
        {
            // Config is resolved only once; a later change of configId does not replace it.
            Config = ArmorDataHandler.Instance.GetConfigData(this.ConfigId);
        }
        // The level cap and experience thresholds depend on Grade, so they are recomputed on every
        // reload; MaxLevelExp is the threshold at the cap level.
        MaxLevel = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetGradeMaxLevel(Grade);
        MaxExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeExpConfig(Grade, Level);
        MaxLevelExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeExpConfig(Grade, MaxLevel);

        // Clamped to the cap: Level 9 with MaxLevel 10 gives 10, and Level 10 also gives 10.
        NextLevel = Mathf.Min(Level + 1, MaxLevel);
        // As in ArmorConfig, only the property for the chosen mode is updated, and the other keeps
        // its previous value.
        if (Config.Damage == "add")
        {
            Damage = GetValue(Grade, Level, AttributeType.Damage, AttributeValueType.Add);
        }
        else
        {
            DamageRate = GetValue(Grade, Level, AttributeType.Damage, AttributeValueType.Multiply);
        }
        if (Config.Health == "add")
        {
            Health = GetValue(Grade, Level, AttributeType.Health, AttributeValueType.Add);
        }
        else
        {
            HealthRate = GetValue(Grade, Level, AttributeType.Health, AttributeValueType.Multiply);
        }

        if (HadSkill)
        {
            int skillLevel = 1;
            int skillCount = 0;
            // The starting values 1 and 0 are overwritten by GetGradeSkillInfo.
            GetGradeSkillInfo(this.Grade, ref skillLevel, ref skillCount);
            SkillLevel = skillLevel;
            SkillCount = skillCount;
        }
        else
        {
            SkillLevel = 1;
            SkillCount = 0;
        }

        this.Type = EquipmentType.Armor;
    }

    /// <summary>
    /// Takes grade as a parameter, so any grade can be queried, and returns its results through the
    /// ref arguments rather than the instance properties.
    /// </summary>
    public void GetGradeSkillInfo(int grade, ref int skillLevel, ref int skillCount)
    {
        skillLevel = ArmorDataHandler.Instance.GetGaradeSkill(ConfigId, grade);
        EquipmentSkillEduConfig skillConfig =  ConfigHandler <EquipmentSkillDataHandler>.Instance.getEquipmentSkillData(Config.SkillId);
        Dictionary<string, object>  skill = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(skillConfig.SkillId, skillLevel);
        skillCount = DictionaryConvert.intValue(skill, "count", 0);
    }

    public float GetValue(int grade, int level, string type, string valueType)
    {
        // Combines the config's Id and DefaultGrade with the grade and level passed in.
        return ArmorDataHandler.Instance.GetAttributeValue(Config.Id, Config.DefaultGrade, grade, level, type, valueType);
    }

    public string GetShowDamage()
    {
        if (!FloatConvert.isZero(Damage))
        {
            return string.Format("{0}", Mathf.RoundToInt(Damage));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(DamageRate * 100));
        }
    }

    /// <summary>
    /// Computes the value at NextLevel on each call rather than caching it, then formats it with
    /// the same flat-or-percent rule as GetShowDamage.
    /// </summary>
    public string GetNextLevelShowDamage()
    {
        float damageRate = 0f;
        float damageValue = 0f;
        if (Config.Damage == "add")
        {
            damageValue = GetValue(Grade, NextLevel, AttributeType.Damage, AttributeValueType.Add);
        }
        else
        {
            damageRate = GetValue(Grade, NextLevel, AttributeType.Damage, AttributeValueType.Multiply);
        }
        if (!FloatConvert.isZero(damageValue))
        {
            return string.Format("{0}", Mathf.RoundToInt(damageValue));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(damageRate * 100));
        }
    }

    /// <summary>
    /// Same as GetNextLevelShowDamage, but evaluated at MaxLevel.
    /// </summary>
    public string GetMaxLevelShowDamage()
    {
        float damageRate = 0f;
        float damageValue = 0f;
        if (Config.Damage == "add")
        {
            damageValue = GetValue(Grade, MaxLevel, AttributeType.Damage, AttributeValueType.Add);
        }
        else
        {
            damageRate = GetValue(Grade, MaxLevel, AttributeType.Damage, AttributeValueType.Multiply);
        }
        if (!FloatConvert.isZero(damageValue))
        {
            return string.Format("{0}", Mathf.RoundToInt(damageValue));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(damageRate * 100));
        }
    }

    public string GetShowHealth()
    {
        if (!FloatConvert.isZero(Health))
        {
            return string.Format("{0}", Mathf.RoundToInt(Health));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(HealthRate * 100));
        }
    }


    /// <summary>
    /// Health counterpart of GetNextLevelShowDamage, with the same branching and rounding.
    /// </summary>
    public string GetNextLevelShowHealth()
    {
        float healthRate = 0f;
        float healthValue = 0f;
        if (Config.Health == "add")
        {
            healthValue = GetValue(Grade, NextLevel, AttributeType.Health, AttributeValueType.Add);
        }
        else
        {
            healthRate = GetValue(Grade, NextLevel, AttributeType.Health, AttributeValueType.Multiply);
        }
        if (!FloatConvert.isZero(healthValue))
        {
            return string.Format("{0}", Mathf.RoundToInt(healthValue));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(healthRate * 100));
        }
    }

    /// <summary>
    /// Health counterpart of GetMaxLevelShowDamage.
    /// </summary>
    public string GetMaxLevelShowHealth()
    {
        float healthRate = 0f;
        float healthValue = 0f;
        if (Config.Health == "add")
        {
            healthValue = GetValue(Grade, MaxLevel, AttributeType.Health, AttributeValueType.Add);
        }
        else
        {
            healthRate = GetValue(Grade, MaxLevel, AttributeType.Health, AttributeValueType.Multiply);
        }
        if (!FloatConvert.isZero(healthValue))
        {
            return string.Format("{0}", Mathf.RoundToInt(healthValue));
        }
        else
        {
            return string.Format("{0}%", Mathf.RoundToInt(healthRate * 100));
        }
    }

    /// <summary>
    /// Applies the values cached by the last ReloadData: a flat value of 20.7 with damage 100 gives
    /// 120, and rate 0.1 with damage 95 gives 95 + ceil(9.5) = 105.
    /// </summary>
    public int GetDamage(int damage)
    {
        if (!FloatConvert.isZero(Damage))
        {
            return (int)Damage + damage;
        }
        else
        {
            return damage + Mathf.CeilToInt(damage * DamageRate);
        }
    }

    /// <summary>
    /// Health counterpart of GetDamage, with the same truncation and rounding up.
    /// </summary>
    public int GetHealth(int health)
    {
        if (!FloatConvert.isZero(Health))
        {
            return (int)Health + health;
        }
        else
        {
            return health + Mathf.CeilToInt(health * HealthRate);
        }
    }
}
