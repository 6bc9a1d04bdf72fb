/*
 * Holds one level of a skill's configuration as a protocol buffer message: identifiers and text
 * labels, integer counters, float rates, a list of per-bullet damage floats, and five optional
 * nested effect sub-messages. Values enter either through the property setters, through MergeFrom
 * reading a CodedInputStream tag by tag, or through MergeFrom of another instance, and they leave
 * through WriteTo, which emits only non-default values in field-number order. CalculateSize
 * mirrors WriteTo check for check, so the size it reports matches the bytes written. Tags the
 * parser does not recognise are kept in _unknownFields and written back after the known fields, so
 * they survive a round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace SK2Common {
  #region Messages
  /// <summary>
  /// Sealed, so the type test in Equals(object) can only match this exact class; every scalar uses
  /// its protobuf default (0, 0F or the empty string) to mean "unset".
  /// </summary>
  public sealed class SkillLevelConfig : pb::IMessage<SkillLevelConfig>
  {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<SkillLevelConfig> _parser = new pb::MessageParser<SkillLevelConfig>(() => new SkillLevelConfig());
    /// <summary>
    /// Stays null until the parser meets a tag outside this message's cases; every user of it
    /// checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    public static pb::MessageParser<SkillLevelConfig> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Looks this type up by position, as the seventh message type in the descriptor held by
      // SkillConfigReflection, so the index has to follow the order of message types there.
      get { return SkillConfigReflection.Descriptor.MessageTypes[6]; }
    }

    [DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public SkillLevelConfig() {
    }

    /// <summary>
    /// Copy constructor behind Clone: value fields and strings are assigned directly, since strings
    /// cannot be changed in place, while the repeated list, each present sub-message and the
    /// unknown-field set are cloned so that later changes to the copy do not reach the source.
    /// </summary>
    [DebuggerNonUserCode]
    public SkillLevelConfig(SkillLevelConfig other) : this() {
      skillId_ = other.skillId_;
      name_ = other.name_;
      skillType_ = other.skillType_;
      statShootTarget_ = other.statShootTarget_;
      effectTarget_ = other.effectTarget_;
      count_ = other.count_;
      cooldown_ = other.cooldown_;
      attackCount_ = other.attackCount_;
      shootDamageCount_ = other.shootDamageCount_;
      addBulletCount_ = other.addBulletCount_;
      effectBullectCount_ = other.effectBullectCount_;
      buffStatusType_ = other.buffStatusType_;
      damageRate_ = other.damageRate_;
      duration_ = other.duration_;
      regRate_ = other.regRate_;
      missRate_ = other.missRate_;
      shoot_ = other.shoot_;
      recover_ = other.recover_;
      // Cloned rather than shared, because BulletDamages has no setter and callers change the list
      // in place.
      bulletDamages_ = other.bulletDamages_.Clone();
      // An absent sub-message stays null in the copy, so presence is kept exactly as it was in the
      // source.
      reduceDamage_ = other.reduceDamage_ != null ? other.reduceDamage_.Clone() : null;
      dot_ = other.dot_ != null ? other.dot_.Clone() : null;
      reg_ = other.reg_ != null ? other.reg_.Clone() : null;
      miss_ = other.miss_ != null ? other.miss_.Clone() : null;
      deMiss_ = other.deMiss_ != null ? other.deMiss_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public SkillLevelConfig Clone() {
      // Deep copy through the copy constructor; the result is equal to this instance under Equals.
      return new SkillLevelConfig(this);
    }

    /// <summary>Field number for the "Skill_Id" field.</summary>
    public const int SkillIdFieldNumber = 1;
    /// <summary>
    /// Field 1, written with varint tag 8 (1 &lt;&lt; 3 | 0); a value of 0 is treated as unset and
    /// is not written.
    /// </summary>
    private int skillId_;
    [DebuggerNonUserCode]
    public int SkillId {
      get { return skillId_; }
      set {
        skillId_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Starts as the empty string, not null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom never see null.
    /// </summary>
    private string name_ = "";
    [DebuggerNonUserCode]
    public string Name {
      get { return name_; }
      set {
        // Rejects null with ArgumentNullException, which keeps the non-null rule that the Length
        // checks depend on; the other string setters do the same.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Skill_Type" field.</summary>
    public const int SkillTypeFieldNumber = 3;
    private string skillType_ = "";
    [DebuggerNonUserCode]
    public string SkillType {
      get { return skillType_; }
      set {
        skillType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Stat_shoot_target" field.</summary>
    public const int StatShootTargetFieldNumber = 4;
    private string statShootTarget_ = "";
    [DebuggerNonUserCode]
    public string StatShootTarget {
      get { return statShootTarget_; }
      set {
        statShootTarget_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Effect_target" field.</summary>
    public const int EffectTargetFieldNumber = 5;
    private string effectTarget_ = "";
    [DebuggerNonUserCode]
    public string EffectTarget {
      get { return effectTarget_; }
      set {
        effectTarget_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Count" field.</summary>
    public const int CountFieldNumber = 6;
    private int count_;
    [DebuggerNonUserCode]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>Field number for the "Cooldown" field.</summary>
    public const int CooldownFieldNumber = 7;
    private int cooldown_;
    [DebuggerNonUserCode]
    public int Cooldown {
      get { return cooldown_; }
      set {
        cooldown_ = value;
      }
    }

    /// <summary>Field number for the "Attack_count" field.</summary>
    public const int AttackCountFieldNumber = 8;
    private int attackCount_;
    [DebuggerNonUserCode]
    public int AttackCount {
      get { return attackCount_; }
      set {
        attackCount_ = value;
      }
    }

    /// <summary>Field number for the "Shoot_Damage_Count" field.</summary>
    public const int ShootDamageCountFieldNumber = 9;
    private int shootDamageCount_;
    [DebuggerNonUserCode]
    public int ShootDamageCount {
      get { return shootDamageCount_; }
      set {
        shootDamageCount_ = value;
      }
    }

    /// <summary>Field number for the "Add_Bullet_Count" field.</summary>
    public const int AddBulletCountFieldNumber = 10;
    private int addBulletCount_;
    [DebuggerNonUserCode]
    public int AddBulletCount {
      get { return addBulletCount_; }
      set {
        addBulletCount_ = value;
      }
    }

    /// <summary>Field number for the "Effect_Bullect_count" field.</summary>
    public const int EffectBullectCountFieldNumber = 11;
    private int effectBullectCount_;
    [DebuggerNonUserCode]
    public int EffectBullectCount {
      get { return effectBullectCount_; }
      set {
        effectBullectCount_ = value;
      }
    }

    /// <summary>Field number for the "Buff_Status_Type" field.</summary>
    public const int BuffStatusTypeFieldNumber = 12;
    private string buffStatusType_ = "";
    [DebuggerNonUserCode]
    public string BuffStatusType {
      get { return buffStatusType_; }
      set {
        buffStatusType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Damage_rate" field.</summary>
    public const int DamageRateFieldNumber = 13;
    /// <summary>
    /// Float fields 13 to 16 use the fixed32 wire type, so each takes four bytes after its tag
    /// whatever its value.
    /// </summary>
    private float damageRate_;
    [DebuggerNonUserCode]
    public float DamageRate {
      get { return damageRate_; }
      set {
        damageRate_ = value;
      }
    }

    /// <summary>Field number for the "Duration" field.</summary>
    public const int DurationFieldNumber = 14;
    private float duration_;
    [DebuggerNonUserCode]
    public float Duration {
      get { return duration_; }
      set {
        duration_ = value;
      }
    }

    /// <summary>Field number for the "Reg_rate" field.</summary>
    public const int RegRateFieldNumber = 15;
    private float regRate_;
    [DebuggerNonUserCode]
    public float RegRate {
      get { return regRate_; }
      set {
        regRate_ = value;
      }
    }

    /// <summary>Field number for the "Miss_rate" field.</summary>
    public const int MissRateFieldNumber = 16;
    private float missRate_;
    [DebuggerNonUserCode]
    public float MissRate {
      get { return missRate_; }
      set {
        missRate_ = value;
      }
    }

    /// <summary>Field number for the "Shoot" field.</summary>
    public const int ShootFieldNumber = 17;
    private int shoot_;
    [DebuggerNonUserCode]
    public int Shoot {
      get { return shoot_; }
      set {
        shoot_ = value;
      }
    }

    /// <summary>Field number for the "Recover" field.</summary>
    public const int RecoverFieldNumber = 18;
    private int recover_;
    [DebuggerNonUserCode]
    public int Recover {
      get { return recover_; }
      set {
        recover_ = value;
      }
    }

    /// <summary>Field number for the "Bullet_Damages" field.</summary>
    public const int BulletDamagesFieldNumber = 19;
    /// <summary>
    /// Codec for field 19 built with tag 154 (19 &lt;&lt; 3 | 2, length-delimited), so writing
    /// emits the whole list as one packed block.
    /// </summary>
    private static readonly pb::FieldCodec<float> _repeated_bulletDamages_codec
        = pb::FieldCodec.ForFloat(154);
    /// <summary>
    /// Readonly and created with the instance, so the list is never null; an empty list writes
    /// nothing.
    /// </summary>
    private readonly pbc::RepeatedField<float> bulletDamages_ = new pbc::RepeatedField<float>();
    [DebuggerNonUserCode]
    public pbc::RepeatedField<float> BulletDamages {
      // Getter only: callers add, remove or clear entries on this instance and cannot swap the
      // list for another.
      get { return bulletDamages_; }
    }

    /// <summary>Field number for the "Reduce_Damage" field.</summary>
    public const int ReduceDamageFieldNumber = 20;
    /// <summary>
    /// Optional sub-message: null means absent, and the setter accepts null to clear it, unlike the
    /// string setters.
    /// </summary>
    private SkillReduceDamageConfig reduceDamage_;
    [DebuggerNonUserCode]
    public SkillReduceDamageConfig ReduceDamage {
      get { return reduceDamage_; }
      set {
        reduceDamage_ = value;
      }
    }

    /// <summary>Field number for the "Dot" field.</summary>
    public const int DotFieldNumber = 21;
    private SkillDotConfig dot_;
    [DebuggerNonUserCode]
    public SkillDotConfig Dot {
      get { return dot_; }
      set {
        dot_ = value;
      }
    }

    /// <summary>Field number for the "Reg" field.</summary>
    public const int RegFieldNumber = 22;
    private SkillRegConfig reg_;
    [DebuggerNonUserCode]
    public SkillRegConfig Reg {
      get { return reg_; }
      set {
        reg_ = value;
      }
    }

    /// <summary>Field number for the "Miss" field.</summary>
    public const int MissFieldNumber = 23;
    private SkillMissConfig miss_;
    [DebuggerNonUserCode]
    public SkillMissConfig Miss {
      get { return miss_; }
      set {
        miss_ = value;
      }
    }

    /// <summary>Field number for the "De_miss" field.</summary>
    public const int DeMissFieldNumber = 24;
    private SkillDeBuffMissConfig deMiss_;
    [DebuggerNonUserCode]
    public SkillDeBuffMissConfig DeMiss {
      get { return deMiss_; }
      set {
        deMiss_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      // A null argument or an object of any other type turns into null here, and the typed
      // overload then returns false.
      return Equals(other as SkillLevelConfig);
    }

    [DebuggerNonUserCode]
    public bool Equals(SkillLevelConfig other) {
      // Checks null first, then identity as a shortcut, before comparing fields one at a time and
      // stopping at the first difference.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SkillId != other.SkillId) return false;
      if (Name != other.Name) return false;
      if (SkillType != other.SkillType) return false;
      if (StatShootTarget != other.StatShootTarget) return false;
      if (EffectTarget != other.EffectTarget) return false;
      if (Count != other.Count) return false;
      if (Cooldown != other.Cooldown) return false;
      if (AttackCount != other.AttackCount) return false;
      if (ShootDamageCount != other.ShootDamageCount) return false;
      if (AddBulletCount != other.AddBulletCount) return false;
      if (EffectBullectCount != other.EffectBullectCount) return false;
      if (BuffStatusType != other.BuffStatusType) return false;
      // Compares the raw bits of each float instead of using ==, so NaN equals an identical NaN
      // while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(DamageRate, other.DamageRate)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Duration, other.Duration)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(RegRate, other.RegRate)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(MissRate, other.MissRate)) return false;
      if (Shoot != other.Shoot) return false;
      if (Recover != other.Recover) return false;
      // Equal lists need the same values in the same order, each float compared bitwise.
      if(!bulletDamages_.Equals(other.bulletDamages_)) return false;
      // object.Equals returns true when both sides are null and false when only one is, so
      // presence must match as well as content.
      if (!object.Equals(ReduceDamage, other.ReduceDamage)) return false;
      if (!object.Equals(Dot, other.Dot)) return false;
      if (!object.Equals(Reg, other.Reg)) return false;
      if (!object.Equals(Miss, other.Miss)) return false;
      if (!object.Equals(DeMiss, other.DeMiss)) return false;
      // Unknown fields count toward equality, so two messages parsed from bytes that differ only
      // in unrecognised tags are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // XOR-combines the hash of each non-default field; skipping defaults means an unset field
      // and an explicit 0 or "" hash alike, which fits Equals treating them as the same value.
      int hash = 1;
      if (SkillId != 0) hash ^= SkillId.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (SkillType.Length != 0) hash ^= SkillType.GetHashCode();
      if (StatShootTarget.Length != 0) hash ^= StatShootTarget.GetHashCode();
      if (EffectTarget.Length != 0) hash ^= EffectTarget.GetHashCode();
      if (Count != 0) hash ^= Count.GetHashCode();
      if (Cooldown != 0) hash ^= Cooldown.GetHashCode();
      if (AttackCount != 0) hash ^= AttackCount.GetHashCode();
      if (ShootDamageCount != 0) hash ^= ShootDamageCount.GetHashCode();
      if (AddBulletCount != 0) hash ^= AddBulletCount.GetHashCode();
      if (EffectBullectCount != 0) hash ^= EffectBullectCount.GetHashCode();
      if (BuffStatusType.Length != 0) hash ^= BuffStatusType.GetHashCode();
      // Float hashes go through the same bitwise comparer that Equals uses, so values Equals
      // treats as equal also hash alike.
      if (DamageRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(DamageRate);
      if (Duration != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Duration);
      if (RegRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(RegRate);
      if (MissRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(MissRate);
      if (Shoot != 0) hash ^= Shoot.GetHashCode();
      if (Recover != 0) hash ^= Recover.GetHashCode();
      // The list is folded in even when empty, since an empty list still contributes a fixed hash.
      hash ^= bulletDamages_.GetHashCode();
      if (reduceDamage_ != null) hash ^= ReduceDamage.GetHashCode();
      if (dot_ != null) hash ^= Dot.GetHashCode();
      if (reg_ != null) hash ^= Reg.GetHashCode();
      if (miss_ != null) hash ^= Miss.GetHashCode();
      if (deMiss_ != null) hash ^= DeMiss.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      // Returns the JSON text of the message for logs and debugging; it is not meant to be parsed
      // back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written as its tag followed by its value, only when non-default, in
      // ascending field-number order; the checks here must stay the same as those in
      // CalculateSize.
      if (SkillId != 0) {
        // Tag 8 is field 1 with wire type 0 (varint); for example, SkillId 5 is written as the two
        // bytes 8 and 5.
        output.WriteRawTag(8);
        output.WriteInt32(SkillId);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (SkillType.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(SkillType);
      }
      if (StatShootTarget.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(StatShootTarget);
      }
      if (EffectTarget.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(EffectTarget);
      }
      if (Count != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Count);
      }
      if (Cooldown != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Cooldown);
      }
      if (AttackCount != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(AttackCount);
      }
      if (ShootDamageCount != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(ShootDamageCount);
      }
      if (AddBulletCount != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(AddBulletCount);
      }
      if (EffectBullectCount != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(EffectBullectCount);
      }
      if (BuffStatusType.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(BuffStatusType);
      }
      if (DamageRate != 0F) {
        // Tag 109 is 13 << 3 | 5, field 13 with the fixed32 wire type used for float.
        output.WriteRawTag(109);
        output.WriteFloat(DamageRate);
      }
      if (Duration != 0F) {
        output.WriteRawTag(117);
        output.WriteFloat(Duration);
      }
      if (RegRate != 0F) {
        output.WriteRawTag(125);
        output.WriteFloat(RegRate);
      }
      if (MissRate != 0F) {
        // Field 16 gives tag 133 (16 << 3 | 5), which is above 127, so as a varint it takes two
        // bytes: 133 and 1.
        output.WriteRawTag(133, 1);
        output.WriteFloat(MissRate);
      }
      if (Shoot != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(Shoot);
      }
      if (Recover != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(Recover);
      }
      // Writes nothing for an empty list; otherwise writes tag 154, the byte length, then four
      // bytes per float.
      bulletDamages_.WriteTo(output, _repeated_bulletDamages_codec);
      if (reduceDamage_ != null) {
        // Tag 162 is 20 << 3 | 2; WriteMessage writes the sub-message's length before its bytes,
        // which is why the sub-message's own CalculateSize has to be correct.
        output.WriteRawTag(162, 1);
        output.WriteMessage(ReduceDamage);
      }
      if (dot_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(Dot);
      }
      if (reg_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(Reg);
      }
      if (miss_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(Miss);
      }
      if (deMiss_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(DeMiss);
      }
      // Unknown fields go out last, after all known fields, whatever their original position in
      // the input.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      // Adds up the bytes WriteTo would emit, using the same presence checks, tag by tag; for
      // example, SkillId 300 costs 1 tag byte plus 2 varint bytes, which is 3.
      int size = 0;
      if (SkillId != 0) {
        // ComputeInt32Size sign-extends negatives, so a negative value costs ten bytes here, just
        // as WriteInt32 writes it.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillId);
      }
      if (Name.Length != 0) {
        // ComputeStringSize includes the varint length prefix as well as the UTF-8 bytes, so "abc"
        // costs 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (SkillType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SkillType);
      }
      if (StatShootTarget.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StatShootTarget);
      }
      if (EffectTarget.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(EffectTarget);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Cooldown != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cooldown);
      }
      if (AttackCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackCount);
      }
      if (ShootDamageCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShootDamageCount);
      }
      if (AddBulletCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AddBulletCount);
      }
      if (EffectBullectCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectBullectCount);
      }
      if (BuffStatusType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuffStatusType);
      }
      if (DamageRate != 0F) {
        // One tag byte plus four fixed bytes for the float, whatever its value.
        size += 1 + 4;
      }
      if (Duration != 0F) {
        size += 1 + 4;
      }
      if (RegRate != 0F) {
        size += 1 + 4;
      }
      if (MissRate != 0F) {
        // Two tag bytes here, because the tag for field 16 (133) no longer fits in a single varint
        // byte.
        size += 2 + 4;
      }
      if (Shoot != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Shoot);
      }
      if (Recover != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Recover);
      }
      // The codec computes the packed size: tag, length prefix and four bytes per entry, or zero
      // for an empty list.
      size += bulletDamages_.CalculateSize(_repeated_bulletDamages_codec);
      if (reduceDamage_ != null) {
        // Two tag bytes, then ComputeMessageSize, which covers the length prefix and the nested
        // message's body.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ReduceDamage);
      }
      if (dot_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Dot);
      }
      if (reg_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Reg);
      }
      if (miss_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Miss);
      }
      if (deMiss_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DeMiss);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(SkillLevelConfig other) {
      // Merging from null does nothing and does not throw.
      if (other == null) {
        return;
      }
      // Only non-default scalars overwrite this instance, so a merge can never reset a field to 0
      // or ""; for example, merging a source with Count 0 into a target with Count 4 leaves 4.
      if (other.SkillId != 0) {
        SkillId = other.SkillId;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.SkillType.Length != 0) {
        SkillType = other.SkillType;
      }
      if (other.StatShootTarget.Length != 0) {
        StatShootTarget = other.StatShootTarget;
      }
      if (other.EffectTarget.Length != 0) {
        EffectTarget = other.EffectTarget;
      }
      if (other.Count != 0) {
        Count = other.Count;
      }
      if (other.Cooldown != 0) {
        Cooldown = other.Cooldown;
      }
      if (other.AttackCount != 0) {
        AttackCount = other.AttackCount;
      }
      if (other.ShootDamageCount != 0) {
        ShootDamageCount = other.ShootDamageCount;
      }
      if (other.AddBulletCount != 0) {
        AddBulletCount = other.AddBulletCount;
      }
      if (other.EffectBullectCount != 0) {
        EffectBullectCount = other.EffectBullectCount;
      }
      if (other.BuffStatusType.Length != 0) {
        BuffStatusType = other.BuffStatusType;
      }
      if (other.DamageRate != 0F) {
        DamageRate = other.DamageRate;
      }
      if (other.Duration != 0F) {
        Duration = other.Duration;
      }
      if (other.RegRate != 0F) {
        RegRate = other.RegRate;
      }
      if (other.MissRate != 0F) {
        MissRate = other.MissRate;
      }
      if (other.Shoot != 0) {
        Shoot = other.Shoot;
      }
      if (other.Recover != 0) {
        Recover = other.Recover;
      }
      // Appends the source entries rather than replacing the list: merging [1, 2] into [3] gives
      // [3, 1, 2].
      bulletDamages_.Add(other.bulletDamages_);
      if (other.reduceDamage_ != null) {
        // An absent target sub-message is created empty first, then merged field by field, so
        // values already set in the target that the source leaves at their defaults are kept.
        if (reduceDamage_ == null) {
          ReduceDamage = new global::SK2Common.SkillReduceDamageConfig();
        }
        ReduceDamage.MergeFrom(other.ReduceDamage);
      }
      if (other.dot_ != null) {
        if (dot_ == null) {
          Dot = new global::SK2Common.SkillDotConfig();
        }
        Dot.MergeFrom(other.Dot);
      }
      if (other.reg_ != null) {
        if (reg_ == null) {
          Reg = new global::SK2Common.SkillRegConfig();
        }
        Reg.MergeFrom(other.Reg);
      }
      if (other.miss_ != null) {
        if (miss_ == null) {
          Miss = new global::SK2Common.SkillMissConfig();
        }
        Miss.MergeFrom(other.Miss);
      }
      if (other.deMiss_ != null) {
        if (deMiss_ == null) {
          DeMiss = new global::SK2Common.SkillDeBuffMissConfig();
        }
        DeMiss.MergeFrom(other.DeMiss);
      }
      // Combines both unknown-field sets; the result is null only if both were null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input; a field seen twice
      // is set twice, so the last scalar value read wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any unmatched tag, including a known field number sent with an unexpected wire type,
            // is stored in the unknown set instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // Each case number is a full tag, field << 3 | wire type: 8 is field 1 as varint, 18 is
          // field 2 as length-delimited.
          case 8: {
            SkillId = input.ReadInt32();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            SkillType = input.ReadString();
            break;
          }
          case 34: {
            StatShootTarget = input.ReadString();
            break;
          }
          case 42: {
            EffectTarget = input.ReadString();
            break;
          }
          case 48: {
            Count = input.ReadInt32();
            break;
          }
          case 56: {
            Cooldown = input.ReadInt32();
            break;
          }
          case 64: {
            AttackCount = input.ReadInt32();
            break;
          }
          case 72: {
            ShootDamageCount = input.ReadInt32();
            break;
          }
          case 80: {
            AddBulletCount = input.ReadInt32();
            break;
          }
          case 88: {
            EffectBullectCount = input.ReadInt32();
            break;
          }
          case 98: {
            BuffStatusType = input.ReadString();
            break;
          }
          // 109, 117, 125 and 133 are fields 13 to 16 with wire type 5, the only form the parser
          // accepts for these floats.
          case 109: {
            DamageRate = input.ReadFloat();
            break;
          }
          case 117: {
            Duration = input.ReadFloat();
            break;
          }
          case 125: {
            RegRate = input.ReadFloat();
            break;
          }
          // ReadTag returns the whole varint tag, so the two bytes 133 and 1 arrive here as the
          // single value 133.
          case 133: {
            MissRate = input.ReadFloat();
            break;
          }
          case 136: {
            Shoot = input.ReadInt32();
            break;
          }
          case 144: {
            Recover = input.ReadInt32();
            break;
          }
          // Accepts field 19 in both encodings, packed (154, wire type 2) and one float per tag
          // (157, wire type 5); AddEntriesFrom appends in both cases.
          case 154:
          case 157: {
            bulletDamages_.AddEntriesFrom(input, _repeated_bulletDamages_codec);
            break;
          }
          case 162: {
            // A sub-message that appears more than once is merged into the existing instance
            // rather than replaced, matching MergeFrom(other).
            if (reduceDamage_ == null) {
              ReduceDamage = new global::SK2Common.SkillReduceDamageConfig();
            }
            input.ReadMessage(ReduceDamage);
            break;
          }
          case 170: {
            if (dot_ == null) {
              Dot = new global::SK2Common.SkillDotConfig();
            }
            input.ReadMessage(Dot);
            break;
          }
          case 178: {
            if (reg_ == null) {
              Reg = new global::SK2Common.SkillRegConfig();
            }
            input.ReadMessage(Reg);
            break;
          }
          case 186: {
            if (miss_ == null) {
              Miss = new global::SK2Common.SkillMissConfig();
            }
            input.ReadMessage(Miss);
            break;
          }
          case 194: {
            if (deMiss_ == null) {
              DeMiss = new global::SK2Common.SkillDeBuffMissConfig();
            }
            input.ReadMessage(DeMiss);
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion Designer generated code
