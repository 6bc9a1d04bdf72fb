/*
 * Holds one skill's configuration as a Protocol Buffers message. It has scalar base values,
 * optional nested sub-configs, a list of bullet damages and a map of per-level overrides keyed by
 * level. Data enters through Parser or MergeFrom(CodedInputStream), which dispatches on encoded
 * wire tags, and leaves through WriteTo, whose byte count CalculateSize must reproduce exactly.
 * The Get...(level) helpers read Levels[level] and return that level's value unless it is zero or
 * empty, in which case the base field is used. The copy constructor, Equals, GetHashCode and both
 * MergeFrom overloads walk the same field set, so a new field has to be added to each of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using SK2Common;
/// <summary>
/// Scalars start at 0 or the empty string and sub-messages start as null. The bullet list and the
/// level map are created once at construction and are never null.
/// </summary>
public sealed class SkillConfig : pb::IMessage<SkillConfig> {
  /// <summary>
  /// Shared parser whose factory builds an empty instance, which parsing then fills through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<SkillConfig> _parser = new pb::MessageParser<SkillConfig>(() => new SkillConfig());
  /// <summary>
  /// Holds fields read under tags this type does not recognize, so WriteTo can emit them again and
  /// a parse-then-write round trip keeps them; stays null until the first unknown tag arrives.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SkillConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 5 picks this type out of the reflection descriptor's message list, which follows
    // declaration order.
    get { return SkillConfigReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillConfig(SkillConfig other): this() {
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
    bulletDamages_ = other.bulletDamages_.Clone();
    reduceDamage_ = other.reduceDamage_ != null ? other.reduceDamage_.Clone() : null;
    dot_ = other.dot_ != null ? other.dot_.Clone() : null;
    reg_ = other.reg_ != null ? other.reg_.Clone() : null;
    miss_ = other.miss_ != null ? other.miss_.Clone() : null;
    deMiss_ = other.deMiss_ != null ? other.deMiss_.Clone() : null;
    levels_ = other.levels_.Clone();
    // UnknownFieldSet.Clone returns null for a null set, so a source with no unknown fields yields
    // a copy with none.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }
/// <summary>
/// Returns the count for the given level: the level entry's Count when it is non-zero, otherwise
/// the base Count. For example, base Count 3 with Levels[2].Count 5 gives 5 for level 2, and with
/// Levels[2].Count 0 it gives 3. A level therefore cannot override a value down to zero.
/// </summary>
public int GetCount(int level)
{
    // The map indexer throws KeyNotFoundException when Levels has no entry for level, so callers
    // must pass an existing level; a missing level has no fallback to the base value.
    var item = Levels[level];
    if (item.Count != 0)
    {
        return item.Count;
    }
    return this.Count;
}
/// <summary>
/// Applies the same zero-means-inherit rule as GetCount to Cooldown; a missing level key throws
/// here too.
/// </summary>
public int GetCooldown(int level)
{
    var item = Levels[level];
    if (item.Cooldown != 0)
    {
        return item.Cooldown;
    }
    return this.Cooldown;
}
/// <summary>
/// Applies the zero-means-inherit rule to AttackCount: level 1 with AttackCount 0 over base 4
/// returns 4.
/// </summary>
public int GetAttackCount(int level)
{
    var item = Levels[level];
    if (item.AttackCount != 0)
    {
        return item.AttackCount;
    }
    return this.AttackCount;
}
/// <summary>
/// Applies the zero-means-inherit rule to ShootDamageCount.
/// </summary>
public int GetShootDamageCount(int level)
{
    var item = Levels[level];
    if (item.ShootDamageCount != 0)
    {
        return item.ShootDamageCount;
    }
    return this.ShootDamageCount;
}
/// <summary>
/// Applies the zero-means-inherit rule to AddBulletCount.
/// </summary>
public int GetAddBulletCount(int level)
{
    var item = Levels[level];
    if (item.AddBulletCount != 0)
    {
        return item.AddBulletCount;
    }
    return this.AddBulletCount;
}
/// <summary>
/// Applies the zero-means-inherit rule to EffectBullectCount.
/// </summary>
public int GetEffectBullectCount(int level)
{
    var item = Levels[level];
    if (item.EffectBullectCount != 0)
    {
        return item.EffectBullectCount;
    }
    return this.EffectBullectCount;
}
/// <summary>
/// For this string field, a null or empty level value inherits the base BuffStatusType, which may
/// itself be empty.
/// </summary>
public string GetBuffStatusType(int level)
{
    var item = Levels[level];
    if (!string.IsNullOrEmpty(item.BuffStatusType))
    {
        return item.BuffStatusType;
    }
    return this.BuffStatusType;
}
/// <summary>
/// For this float field, the zero test goes through FloatConvert.isZero instead of a plain != 0.
/// Whatever that helper reports as zero falls back to the base DamageRate.
/// </summary>
public float GetDamageRate(int level)
{
    var item = Levels[level];
    if (!FloatConvert.isZero(item.DamageRate))
    {
        return item.DamageRate;
    }
    return this.DamageRate;
}
/// <summary>
/// Applies the float zero-means-inherit rule through FloatConvert.isZero to Duration.
/// </summary>
public float GetDuration(int level)
{
    var item = Levels[level];
    if (!FloatConvert.isZero(item.Duration))
    {
        return item.Duration;
    }
    return this.Duration;
}
/// <summary>
/// Applies the float zero-means-inherit rule to RegRate.
/// </summary>
public float GetRegRate(int level)
{
    var item = Levels[level];
    if (!FloatConvert.isZero(item.RegRate))
    {
        return item.RegRate;
    }
    return this.RegRate;
}
/// <summary>
/// Applies the float zero-means-inherit rule to MissRate.
/// </summary>
public float GetMissRate(int level)
{
    var item = Levels[level];
    if (!FloatConvert.isZero(item.MissRate))
    {
        return item.MissRate;
    }
    return this.MissRate;
}

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillConfig Clone() {
    return new SkillConfig(this);
  }

  /// <summary>
  /// Each FieldNumber constant is the field's number in the schema; the encoded tag is (number
  /// &lt;&lt; 3) | wire type, so SkillId's tag is (1 &lt;&lt; 3) | 0 = 8.
  /// </summary>
  public const int SkillIdFieldNumber = 1;
  private int skillId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SkillId {
    get { return skillId_; }
    set {
      skillId_ = value;
    }
  }

  public const int NameFieldNumber = 2;
  /// <summary>
  /// Strings start empty rather than null, so the Length checks in WriteTo, CalculateSize,
  /// MergeFrom and GetHashCode never meet null.
  /// </summary>
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Name {
    get { return name_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, which keeps the non-null invariant;
      // assign an empty string to clear the field.
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int SkillTypeFieldNumber = 3;
  private string skillType_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string SkillType {
    get { return skillType_; }
    set {
      skillType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int StatShootTargetFieldNumber = 4;
  private string statShootTarget_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string StatShootTarget {
    get { return statShootTarget_; }
    set {
      statShootTarget_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int EffectTargetFieldNumber = 5;
  private string effectTarget_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string EffectTarget {
    get { return effectTarget_; }
    set {
      effectTarget_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int CountFieldNumber = 6;
  /// <summary>
  /// Base count that GetCount returns whenever the chosen level's own Count is zero.
  /// </summary>
  private int count_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Count {
    get { return count_; }
    set {
      count_ = value;
    }
  }

  public const int CooldownFieldNumber = 7;
  /// <summary>
  /// Base cooldown that GetCooldown falls back to.
  /// </summary>
  private int cooldown_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Cooldown {
    get { return cooldown_; }
    set {
      cooldown_ = value;
    }
  }

  public const int AttackCountFieldNumber = 8;
  private int attackCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AttackCount {
    get { return attackCount_; }
    set {
      attackCount_ = value;
    }
  }

  public const int ShootDamageCountFieldNumber = 9;
  private int shootDamageCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ShootDamageCount {
    get { return shootDamageCount_; }
    set {
      shootDamageCount_ = value;
    }
  }

  public const int AddBulletCountFieldNumber = 10;
  private int addBulletCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int AddBulletCount {
    get { return addBulletCount_; }
    set {
      addBulletCount_ = value;
    }
  }

  public const int EffectBullectCountFieldNumber = 11;
  private int effectBullectCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int EffectBullectCount {
    get { return effectBullectCount_; }
    set {
      effectBullectCount_ = value;
    }
  }

  public const int BuffStatusTypeFieldNumber = 12;
  /// <summary>
  /// Base buff status type that GetBuffStatusType falls back to when a level's value is empty.
  /// </summary>
  private string buffStatusType_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string BuffStatusType {
    get { return buffStatusType_; }
    set {
      buffStatusType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int DamageRateFieldNumber = 13;
  /// <summary>
  /// Floats are encoded as fixed 4-byte values under wire type 5, so field 13 has tag (13 &lt;&lt;
  /// 3) | 5 = 109.
  /// </summary>
  private float damageRate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float DamageRate {
    get { return damageRate_; }
    set {
      damageRate_ = value;
    }
  }

  public const int DurationFieldNumber = 14;
  private float duration_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float Duration {
    get { return duration_; }
    set {
      duration_ = value;
    }
  }

  public const int RegRateFieldNumber = 15;
  private float regRate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float RegRate {
    get { return regRate_; }
    set {
      regRate_ = value;
    }
  }

  public const int MissRateFieldNumber = 16;
  /// <summary>
  /// Field 16 is the first field whose tag needs two varint bytes: (16 &lt;&lt; 3) | 5 = 133, which
  /// is written as 133, 1.
  /// </summary>
  private float missRate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float MissRate {
    get { return missRate_; }
    set {
      missRate_ = value;
    }
  }

  public const int ShootFieldNumber = 17;
  private int shoot_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Shoot {
    get { return shoot_; }
    set {
      shoot_ = value;
    }
  }

  public const int RecoverFieldNumber = 18;
  private int recover_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Recover {
    get { return recover_; }
    set {
      recover_ = value;
    }
  }

  public const int BulletDamagesFieldNumber = 19;
  /// <summary>
  /// Tag 154 = (19 &lt;&lt; 3) | 2 means the list is written packed, with all floats in one
  /// length-delimited record.
  /// </summary>
  private static readonly pb::FieldCodec<float> _repeated_bulletDamages_codec
      = pb::FieldCodec.ForFloat(154);
  /// <summary>
  /// Readonly and never null; only its contents change, and MergeFrom appends to it.
  /// </summary>
  private readonly pbc::RepeatedField<float> bulletDamages_ = new pbc::RepeatedField<float>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<float> BulletDamages {
    get { return bulletDamages_; }
  }

  public const int ReduceDamageFieldNumber = 20;
  /// <summary>
  /// Sub-messages are null when absent, and a null sub-message is left out of the wire output.
  /// Equals treats null and an empty instance as different values.
  /// </summary>
  private SkillReduceDamageConfig reduceDamage_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillReduceDamageConfig ReduceDamage {
    get { return reduceDamage_; }
    set {
      reduceDamage_ = value;
    }
  }

  public const int DotFieldNumber = 21;
  private SkillDotConfig dot_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillDotConfig Dot {
    get { return dot_; }
    set {
      dot_ = value;
    }
  }

  public const int RegFieldNumber = 22;
  private SkillRegConfig reg_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillRegConfig Reg {
    get { return reg_; }
    set {
      reg_ = value;
    }
  }

  public const int MissFieldNumber = 23;
  private SkillMissConfig miss_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillMissConfig Miss {
    get { return miss_; }
    set {
      miss_ = value;
    }
  }

  public const int DeMissFieldNumber = 24;
  private SkillDeBuffMissConfig deMiss_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SkillDeBuffMissConfig DeMiss {
    get { return deMiss_; }
    set {
      deMiss_ = value;
    }
  }

  public const int LevelsFieldNumber = 25;
  /// <summary>
  /// Each map entry is written as an embedded message under tag 202 = (25 &lt;&lt; 3) | 2. Inside
  /// it the key uses tag 8 (entry field 1, varint) and the value uses tag 18 (entry field 2,
  /// length-delimited).
  /// </summary>
  private static readonly pbc::MapField<int, SkillLevelConfig>.Codec _map_levels_codec
      = new pbc::MapField<int, SkillLevelConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, SkillLevelConfig.Parser), 202);
  /// <summary>
  /// Per-level overrides keyed by level number, read by every Get...(level) helper. The property
  /// has no setter, so callers change entries instead of replacing the map.
  /// </summary>
  private readonly pbc::MapField<int, SkillLevelConfig> levels_ = new pbc::MapField<int, SkillLevelConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, SkillLevelConfig> Levels {
    get { return levels_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as-cast yields null for another type, and the typed overload reports null as not equal.
    return Equals(other as SkillConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SkillConfig other) {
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
    // Floats compare by bit pattern, unlike ==: NaN equals NaN when the bits match, and 0.0
    // differs from -0.0.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(DamageRate, other.DamageRate)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Duration, other.Duration)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(RegRate, other.RegRate)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(MissRate, other.MissRate)) return false;
    if (Shoot != other.Shoot) return false;
    if (Recover != other.Recover) return false;
    // The list comparison checks element count and order.
    if(!bulletDamages_.Equals(other.bulletDamages_)) return false;
    // object.Equals treats two nulls as equal, and a null against a present sub-message as
    // unequal.
    if (!object.Equals(ReduceDamage, other.ReduceDamage)) return false;
    if (!object.Equals(Dot, other.Dot)) return false;
    if (!object.Equals(Reg, other.Reg)) return false;
    if (!object.Equals(Miss, other.Miss)) return false;
    if (!object.Equals(DeMiss, other.DeMiss)) return false;
    if (!Levels.Equals(other.Levels)) return false;
    // Unknown fields take part, so two messages that differ only in unrecognized data are not
    // equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Fields at their default value are skipped, so an unset field adds nothing to the hash,
    // matching WriteTo omitting it.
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
    if (DamageRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(DamageRate);
    if (Duration != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Duration);
    if (RegRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(RegRate);
    if (MissRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(MissRate);
    if (Shoot != 0) hash ^= Shoot.GetHashCode();
    if (Recover != 0) hash ^= Recover.GetHashCode();
    // The list and map always contribute because they are never null; their hashes come from their
    // contents.
    hash ^= bulletDamages_.GetHashCode();
    if (reduceDamage_ != null) hash ^= ReduceDamage.GetHashCode();
    if (dot_ != null) hash ^= Dot.GetHashCode();
    if (reg_ != null) hash ^= Reg.GetHashCode();
    if (miss_ != null) hash ^= Miss.GetHashCode();
    if (deMiss_ != null) hash ^= DeMiss.GetHashCode();
    hash ^= Levels.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for diagnostic output.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (SkillId != 0) {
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
      // Fields numbered 16 and above need two tag bytes; 133, 1 is the varint form of 133.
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
    // Writes nothing for an empty list; otherwise it writes one packed record under tag 154.
    bulletDamages_.WriteTo(output, _repeated_bulletDamages_codec);
    if (reduceDamage_ != null) {
      output.WriteRawTag(162, 1);
      // WriteMessage writes a length prefix and then the sub-message, so its CalculateSize has to
      // be correct.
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
    // Writes one entry record per level under tag 202; an empty map writes nothing.
    levels_.WriteTo(output, _map_levels_codec);
    // Unknown fields go last so data from newer schemas survives a round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (SkillId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillId);
    }
    if (Name.Length != 0) {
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
      // One tag byte plus a fixed 4-byte float.
      size += 1 + 4;
    }
    if (Duration != 0F) {
      size += 1 + 4;
    }
    if (RegRate != 0F) {
      size += 1 + 4;
    }
    if (MissRate != 0F) {
      // Field 16 needs two tag bytes plus the 4-byte float, 6 bytes in total.
      size += 2 + 4;
    }
    if (Shoot != 0) {
      // Two tag bytes plus a varint whose length depends on the value; a negative int32 takes 10
      // bytes.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Shoot);
    }
    if (Recover != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Recover);
    }
    // Adds the packed record's tag, length prefix and 4 bytes per element, or 0 when the list is
    // empty.
    size += bulletDamages_.CalculateSize(_repeated_bulletDamages_codec);
    if (reduceDamage_ != null) {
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
    size += levels_.CalculateSize(_map_levels_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SkillConfig other) {
    if (other == null) {
      return;
    }
    // A zero in other cannot reset a field here, because zero is treated as unset.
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
    // Appends rather than replaces: merging the same source twice duplicates its damages.
    bulletDamages_.Add(other.bulletDamages_);
    if (other.reduceDamage_ != null) {
      // Creates an empty target first so merging into a missing field works; otherwise
      // ReduceDamage would still be null when MergeFrom is called on it.
      if (reduceDamage_ == null) {
        reduceDamage_ = new SkillReduceDamageConfig();
      }
      ReduceDamage.MergeFrom(other.ReduceDamage);
    }
    if (other.dot_ != null) {
      if (dot_ == null) {
        dot_ = new SkillDotConfig();
      }
      Dot.MergeFrom(other.Dot);
    }
    if (other.reg_ != null) {
      if (reg_ == null) {
        reg_ = new SkillRegConfig();
      }
      Reg.MergeFrom(other.Reg);
    }
    if (other.miss_ != null) {
      if (miss_ == null) {
        miss_ = new SkillMissConfig();
      }
      Miss.MergeFrom(other.Miss);
    }
    if (other.deMiss_ != null) {
      if (deMiss_ == null) {
        deMiss_ = new SkillDeBuffMissConfig();
      }
      DeMiss.MergeFrom(other.DeMiss);
    }
    // A level key present in both maps ends with other's entry; it is not merged field by field.
    levels_.MergeFrom(other.levels_);
    // Combines both unknown-field sets, creating one if this message had none.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags, including a known field number with an unexpected wire type, are
          // stored in _unknownFields instead of causing failure.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If a scalar tag appears more than once, the last value read wins.
          SkillId = input.ReadInt32();
          break;
        }
        case 18: {
          // ReadString returns a non-null string, so the setter's null check passes.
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
        // ReadTag decodes the two-byte varint 133, 1 back into the single value 133.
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
        case 154:
        // 154 is the packed form, and 157 = (19 << 3) | 5 is a single unpacked float; both are
        // accepted and appended to the list.
        case 157: {
          bulletDamages_.AddEntriesFrom(input, _repeated_bulletDamages_codec);
          break;
        }
        case 162: {
          // A sub-message that appears more than once is merged into the same instance rather than
          // replaced.
          if (reduceDamage_ == null) {
            reduceDamage_ = new SkillReduceDamageConfig();
          }
          input.ReadMessage(reduceDamage_);
          break;
        }
        case 170: {
          if (dot_ == null) {
            dot_ = new SkillDotConfig();
          }
          input.ReadMessage(dot_);
          break;
        }
        case 178: {
          if (reg_ == null) {
            reg_ = new SkillRegConfig();
          }
          input.ReadMessage(reg_);
          break;
        }
        case 186: {
          if (miss_ == null) {
            miss_ = new SkillMissConfig();
          }
          input.ReadMessage(miss_);
          break;
        }
        case 194: {
          if (deMiss_ == null) {
            deMiss_ = new SkillDeBuffMissConfig();
          }
          input.ReadMessage(deMiss_);
          break;
        }
        case 202: {
          // Each entry record adds or overwrites one level, so with duplicate keys the later entry
          // is kept.
          levels_.AddEntriesFrom(input, _map_levels_codec);
          break;
        }
      }
    }
  }

}

#endregion Designer generated code
