/*
 * Defines a protobuf message holding one foreman's state as eleven int32 fields plus a map from
 * int keys to SkillLevel messages, encoded in the proto3 wire format. Data enters through the
 * static Parser, which fills a fresh instance via MergeFrom(CodedInputStream), or through
 * MergeFrom of another instance. Data leaves through WriteTo, whose exact byte count CalculateSize
 * must predict. A field at zero is never written, hashed or merged, so zero and absent mean the
 * same thing. Fields read from the wire that match no known tag are kept in _unknownFields and
 * written back out. The nested SkillLevel repeats the same pattern for its single field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///包工头数据
/// </summary>
[global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
public sealed partial class ForemanInitData : pb::IMessage<ForemanInitData> {
  /// <summary>
  /// Shared parser whose factory lambda builds a new empty ForemanInitData for each parse, so
  /// parsed messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<ForemanInitData> _parser = new pb::MessageParser<ForemanInitData>(() => new ForemanInitData());
  /// <summary>
  /// Holds fields whose tags the reading loop did not recognize. It stays null until the first such
  /// field arrives, and every use below either checks for null or goes through the static
  /// UnknownFieldSet helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ForemanInitData> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 ties this class to the first message in the shared file descriptor. Reading this
    // property runs the ForemanConfigReflection static constructor if it has not run yet.
    get { return global::ForemanConfigReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface implementation, so code holding only an IMessage reaches the same static
    // descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanInitData() {
    // Calls the partial hook. If no other part of this partial class implements it, the call is
    // dropped and construction does nothing further.
    OnConstruction();
  }

  partial void OnConstruction();

  /// <summary>
  /// Chains to the default constructor first, so OnConstruction also runs for copies, then copies
  /// each field.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanInitData(ForemanInitData other) : this() {
    id_ = other.id_;
    configId_ = other.configId_;
    mantoId_ = other.mantoId_;
    grade_ = other.grade_;
    tier_ = other.tier_;
    level_ = other.level_;
    exp_ = other.exp_;
    effectTime_ = other.effectTime_;
    cooldown_ = other.cooldown_;
    weaponInstanceId_ = other.weaponInstanceId_;
    armorInstanceId_ = other.armorInstanceId_;
    // The map is cloned rather than shared, so adding or removing skill entries on the copy leaves
    // the source's map untouched.
    skillIds_ = other.skillIds_.Clone();
    // Unknown fields are carried over too, so a copy keeps unrecognized data and writes it back
    // out like its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanInitData Clone() {
    // Delegates to the copy constructor, giving a separate message that compares equal to this one
    // under Equals.
    return new ForemanInitData(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  /// <summary>
  /// Plain backing field. The setter accepts any int, including negatives, and 0 doubles as "not
  /// set" in every encoding and merge method below.
  /// </summary>
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "configId" field.</summary>
  public const int ConfigIdFieldNumber = 2;
  private int configId_;
  /// <summary>
  ///配置ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ConfigId {
    get { return configId_; }
    set {
      configId_ = value;
    }
  }

  /// <summary>Field number for the "mantoId" field.</summary>
  public const int MantoIdFieldNumber = 3;
  private int mantoId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MantoId {
    get { return mantoId_; }
    set {
      mantoId_ = value;
    }
  }

  /// <summary>Field number for the "grade" field.</summary>
  public const int GradeFieldNumber = 4;
  private int grade_;
  /// <summary>
  ///品阶
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Grade {
    get { return grade_; }
    set {
      grade_ = value;
    }
  }

  /// <summary>Field number for the "tier" field.</summary>
  public const int TierFieldNumber = 5;
  private int tier_;
  /// <summary>
  ///品级
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Tier {
    get { return tier_; }
    set {
      tier_ = value;
    }
  }

  /// <summary>Field number for the "level" field.</summary>
  public const int LevelFieldNumber = 6;
  private int level_;
  /// <summary>
  ///等级
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Level {
    get { return level_; }
    set {
      level_ = value;
    }
  }

  /// <summary>Field number for the "exp" field.</summary>
  public const int ExpFieldNumber = 7;
  private int exp_;
  /// <summary>
  ///经验
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Exp {
    get { return exp_; }
    set {
      exp_ = value;
    }
  }

  /// <summary>Field number for the "effectTime" field.</summary>
  public const int EffectTimeFieldNumber = 8;
  private int effectTime_;
  /// <summary>
  ///效率时间
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int EffectTime {
    get { return effectTime_; }
    set {
      effectTime_ = value;
    }
  }

  /// <summary>Field number for the "cooldown" field.</summary>
  public const int CooldownFieldNumber = 9;
  private int cooldown_;
  /// <summary>
  ///冷却时间
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Cooldown {
    get { return cooldown_; }
    set {
      cooldown_ = value;
    }
  }

  /// <summary>Field number for the "weaponInstanceId" field.</summary>
  public const int WeaponInstanceIdFieldNumber = 10;
  private int weaponInstanceId_;
  /// <summary>
  ///武器实例ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int WeaponInstanceId {
    get { return weaponInstanceId_; }
    set {
      weaponInstanceId_ = value;
    }
  }

  /// <summary>Field number for the "armorInstanceId" field.</summary>
  public const int ArmorInstanceIdFieldNumber = 11;
  private int armorInstanceId_;
  /// <summary>
  ///护甲实例ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ArmorInstanceId {
    get { return armorInstanceId_; }
    set {
      armorInstanceId_ = value;
    }
  }

  /// <summary>Field number for the "skillIds" field.</summary>
  public const int SkillIdsFieldNumber = 12;
  /// <summary>
  /// Map entry codec: the key uses tag 8 (field 1, varint), the value uses tag 18 (field 2,
  /// length-delimited), and each whole entry is framed under tag 98. Worked: field 12 with wire
  /// type 2 gives 12 * 8 + 2 = 98, the tag the reading loop matches.
  /// </summary>
  private static readonly pbc::MapField<int, global::ForemanInitData.Types.SkillLevel>.Codec _map_skillIds_codec
      = new pbc::MapField<int, global::ForemanInitData.Types.SkillLevel>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanInitData.Types.SkillLevel.Parser), 98);
  /// <summary>
  /// Readonly and created with the instance, then only changed in place, so SkillIds never returns
  /// null and callers can add entries to it directly.
  /// </summary>
  private readonly pbc::MapField<int, global::ForemanInitData.Types.SkillLevel> skillIds_ = new pbc::MapField<int, global::ForemanInitData.Types.SkillLevel>();
  /// <summary>
  ///技能ID对应等级数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanInitData.Types.SkillLevel> SkillIds {
    get { return skillIds_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // An argument that is null or not a ForemanInitData becomes null through the as cast, and the
    // typed overload then returns false.
    return Equals(other as ForemanInitData);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ForemanInitData other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // Same-instance shortcut that skips comparing every field and the map.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (ConfigId != other.ConfigId) return false;
    if (MantoId != other.MantoId) return false;
    if (Grade != other.Grade) return false;
    if (Tier != other.Tier) return false;
    if (Level != other.Level) return false;
    if (Exp != other.Exp) return false;
    if (EffectTime != other.EffectTime) return false;
    if (Cooldown != other.Cooldown) return false;
    if (WeaponInstanceId != other.WeaponInstanceId) return false;
    if (ArmorInstanceId != other.ArmorInstanceId) return false;
    // Map equality compares entries by key and value regardless of insertion order. Unknown fields
    // must then match as well, so two messages that differ only in unrecognized data are not
    // equal.
    if (!SkillIds.Equals(other.SkillIds)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each non-zero field. Skipping zeros keeps the hash consistent with
    // Equals, because a zero field equals an unset one. Worked: a message with only Id = 5 hashes
    // to 1 ^ 5 = 4 before the map's hash is mixed in.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (ConfigId != 0) hash ^= ConfigId.GetHashCode();
    if (MantoId != 0) hash ^= MantoId.GetHashCode();
    if (Grade != 0) hash ^= Grade.GetHashCode();
    if (Tier != 0) hash ^= Tier.GetHashCode();
    if (Level != 0) hash ^= Level.GetHashCode();
    if (Exp != 0) hash ^= Exp.GetHashCode();
    if (EffectTime != 0) hash ^= EffectTime.GetHashCode();
    if (Cooldown != 0) hash ^= Cooldown.GetHashCode();
    if (WeaponInstanceId != 0) hash ^= WeaponInstanceId.GetHashCode();
    if (ArmorInstanceId != 0) hash ^= ArmorInstanceId.GetHashCode();
    hash ^= SkillIds.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON text for debugging, which the DebuggerDisplay attribute on the
    // class also shows. The rendering depends on the shared descriptor.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each field is written only when non-zero, as a one-byte tag followed by a varint. The tag is
    // the field number shifted left three bits with wire type 0: field 1 gives 8, and field 11
    // gives 88. Fields go out in ascending field-number order.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (ConfigId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ConfigId);
    }
    if (MantoId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(MantoId);
    }
    if (Grade != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(Grade);
    }
    if (Tier != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(Tier);
    }
    if (Level != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(Level);
    }
    if (Exp != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(Exp);
    }
    if (EffectTime != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(EffectTime);
    }
    if (Cooldown != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(Cooldown);
    }
    if (WeaponInstanceId != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(WeaponInstanceId);
    }
    if (ArmorInstanceId != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(ArmorInstanceId);
    }
    // The map writes one tag-98 record per entry, and an empty map writes nothing. Unknown fields
    // are written last, after all known ones.
    skillIds_.WriteTo(output, _map_skillIds_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must mirror WriteTo step for step, because serializing to a byte array sizes its buffer from
    // this total. A field added to one method but not the other makes the two disagree.
    int size = 0;
    if (Id != 0) {
      // One byte covers the tag because every field number here is below 16, plus the varint
      // length. Worked: Id = 300 costs 1 + 2 = 3 bytes, and any negative value costs 1 + 10 = 11,
      // because negative int32 values are sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (ConfigId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ConfigId);
    }
    if (MantoId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MantoId);
    }
    if (Grade != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Grade);
    }
    if (Tier != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Tier);
    }
    if (Level != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
    }
    if (Exp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
    }
    if (EffectTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectTime);
    }
    if (Cooldown != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cooldown);
    }
    if (WeaponInstanceId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(WeaponInstanceId);
    }
    if (ArmorInstanceId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ArmorInstanceId);
    }
    size += skillIds_.CalculateSize(_map_skillIds_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ForemanInitData other) {
    // A null source is ignored rather than throwing.
    if (other == null) {
      return;
    }
    // Only non-zero values overwrite, so a merge can never reset a field to 0; to clear a field,
    // assign it directly.
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.ConfigId != 0) {
      ConfigId = other.ConfigId;
    }
    if (other.MantoId != 0) {
      MantoId = other.MantoId;
    }
    if (other.Grade != 0) {
      Grade = other.Grade;
    }
    if (other.Tier != 0) {
      Tier = other.Tier;
    }
    if (other.Level != 0) {
      Level = other.Level;
    }
    if (other.Exp != 0) {
      Exp = other.Exp;
    }
    if (other.EffectTime != 0) {
      EffectTime = other.EffectTime;
    }
    if (other.Cooldown != 0) {
      Cooldown = other.Cooldown;
    }
    if (other.WeaponInstanceId != 0) {
      WeaponInstanceId = other.WeaponInstanceId;
    }
    if (other.ArmorInstanceId != 0) {
      ArmorInstanceId = other.ArmorInstanceId;
    }
    // Entries from the other map are added, and a key already present takes the other message's
    // value. Unknown fields are combined after that.
    skillIds_.MergeFrom(other.skillIds_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or at the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Tags not matched below are stored rather than dropped, so they survive a read-write
          // round trip. This includes a known field number arriving with another wire type, such
          // as field 1 as tag 10.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // A field that appears twice keeps the last value read, since each case simply
            // assigns.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            ConfigId = input.ReadInt32();
            break;
          }
          case 24: {
            MantoId = input.ReadInt32();
            break;
          }
          case 32: {
            Grade = input.ReadInt32();
            break;
          }
          case 40: {
            Tier = input.ReadInt32();
            break;
          }
          case 48: {
            Level = input.ReadInt32();
            break;
          }
          case 56: {
            Exp = input.ReadInt32();
            break;
          }
          case 64: {
            EffectTime = input.ReadInt32();
            break;
          }
          case 72: {
            Cooldown = input.ReadInt32();
            break;
          }
          case 80: {
            WeaponInstanceId = input.ReadInt32();
            break;
          }
          case 88: {
            ArmorInstanceId = input.ReadInt32();
            break;
          }
          case 98: {
            // Each tag-98 record carries one key and value pair and is added to the map; a
            // repeated key keeps the later value.
            skillIds_.AddEntriesFrom(input, _map_skillIds_codec);
            break;
          }
        }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the ForemanInitData message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static partial class Types {
    public sealed partial class SkillLevel : pb::IMessage<SkillLevel> {
      /// <summary>
      /// Same pattern as the outer parser: each parse starts from a new empty SkillLevel.
      /// </summary>
      private static readonly pb::MessageParser<SkillLevel> _parser = new pb::MessageParser<SkillLevel>(() => new SkillLevel());
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<SkillLevel> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Found through the outer message's descriptor at nested index 0. The map entry for
        // SkillIds takes the next slot, which matches the null that follows SkillLevel in the
        // reflection table.
        get { return global::ForemanInitData.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SkillLevel() {
        OnConstruction();
      }

      partial void OnConstruction();

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SkillLevel(SkillLevel other) : this() {
        level_ = other.level_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public SkillLevel Clone() {
        return new SkillLevel(this);
      }

      /// <summary>Field number for the "level" field.</summary>
      public const int LevelFieldNumber = 1;
      private int level_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int Level {
        get { return level_; }
        set {
          level_ = value;
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as SkillLevel);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(SkillLevel other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Both the level and the unknown fields must match, so two values with the same level but
        // different unrecognized data are not equal.
        if (Level != other.Level) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        // Worked: Level = 4 gives 1 ^ 4 = 5, while level 0 leaves the hash at 1.
        int hash = 1;
        if (Level != 0) hash ^= Level.GetHashCode();
        if (_unknownFields != null) {
          hash ^= _unknownFields.GetHashCode();
        }
        return hash;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override string ToString() {
        return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void WriteTo(pb::CodedOutputStream output) {
        // Level 0 writes nothing, so a map value holding level 0 encodes as an empty message, and
        // CalculateSize returns 0 for it.
        if (Level != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(Level);
        }
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (Level != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
        }
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(SkillLevel other) {
        if (other == null) {
          return;
        }
        // As in the outer message, a zero level in the source does not overwrite this one.
        if (other.Level != 0) {
          Level = other.Level;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Reads until tag 0. Only tag 8 (field 1, varint) sets Level; any other tag goes to the
        // unknown fields.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              Level = input.ReadInt32();
              break;
            }
          }
        }
      }

    }

  }
  #endregion

}

#endregion

#endregion Designer generated code
