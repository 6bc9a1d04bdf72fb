/*
 * Holds one set configuration as a protobuf message: an int32 Id and UserLevel plus two int-keyed
 * maps, Groups of WestShopGroupConfig and BackupPool of WestShopBackupObjectConfig.
 * MergeFrom(CodedInputStream) reads tags until ReadTag returns 0, sends tags 8 and 16 to the
 * scalars and tags 26 and 34 to the maps, and keeps any other tag in _unknownFields so that
 * WriteTo can emit it again. WriteTo and CalculateSize apply the same rules, skipping zero scalars
 * and empty maps, so the byte count and the written bytes agree. Merging from another instance
 * copies only non-zero scalars and merges the maps key by key.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class WestShopSetConfig : pb::IMessage<WestShopSetConfig> {
  private pb::UnknownFieldSet _unknownFields;

  private static readonly pb::MessageParser<WestShopSetConfig> _parser = new pb::MessageParser<WestShopSetConfig>(() => new WestShopSetConfig());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<WestShopSetConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 6 must match this message's position in the reflection descriptor's list of message
    // types.
    get { return global::WestShopConfigReflection.Descriptor.MessageTypes[6]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WestShopSetConfig Clone() {
    return new WestShopSetConfig(this);
  }

  /// <summary>Field number for the "Id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "UserLevel" field.</summary>
  public const int UserLevelFieldNumber = 2;
  private int userLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UserLevel {
    get { return userLevel_; }
    set {
      userLevel_ = value;
    }
  }

  /// <summary>Field number for the "Groups" field.</summary>
  public const int GroupsFieldNumber = 3;
  /// <summary>
  /// The outer tag 26 is field 3, length-delimited; inside each entry, the key is tag 8 and the
  /// value is tag 18.
  /// </summary>
  private static readonly pbc::MapField<int, global::WestShopGroupConfig>.Codec _map_groups_codec
      = new pbc::MapField<int, global::WestShopGroupConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::WestShopGroupConfig.Parser), 26);
  private readonly pbc::MapField<int, global::WestShopGroupConfig> groups_ = new pbc::MapField<int, global::WestShopGroupConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::WestShopGroupConfig> Groups {
    get { return groups_; }
  }

  /// <summary>Field number for the "BackupPool" field.</summary>
  public const int BackupPoolFieldNumber = 4;
  /// <summary>
  /// The outer tag 34 is field 4 with wire type 2, matching case 34 in MergeFrom.
  /// </summary>
  private static readonly pbc::MapField<int, global::WestShopBackupObjectConfig>.Codec _map_backupPool_codec
      = new pbc::MapField<int, global::WestShopBackupObjectConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::WestShopBackupObjectConfig.Parser), 34);
  private readonly pbc::MapField<int, global::WestShopBackupObjectConfig> backupPool_ = new pbc::MapField<int, global::WestShopBackupObjectConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::WestShopBackupObjectConfig> BackupPool {
    get { return backupPool_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WestShopSetConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WestShopSetConfig(WestShopSetConfig other) : this() {
    id_ = other.id_;
    userLevel_ = other.userLevel_;
    // Both maps are cloned so the copy has its own map objects; Id and UserLevel are copied by
    // value.
    groups_ = other.groups_.Clone();
    backupPool_ = other.backupPool_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as WestShopSetConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(WestShopSetConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (UserLevel != other.UserLevel) return false;
    // Maps are compared by their contents, and unknown fields are checked last, so differing
    // unparsed data makes two messages unequal.
    if (!Groups.Equals(other.Groups)) return false;
    if (!BackupPool.Equals(other.BackupPool)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash is the XOR of the non-zero scalar hashes and the map hashes, starting from 1; for
    // example, Id 6 and UserLevel 3 give 1 ^ 6 ^ 3 = 4 before the maps are mixed in.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (UserLevel != 0) hash ^= UserLevel.GetHashCode();
    hash ^= Groups.GetHashCode();
    hash ^= BackupPool.GetHashCode();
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
    // A zero Id is not written, and its absence reads back as zero.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (UserLevel != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(UserLevel);
    }
    groups_.WriteTo(output, _map_groups_codec);
    backupPool_.WriteTo(output, _map_backupPool_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // Each set field costs one tag byte plus its varint: an Id of 150 takes two varint bytes, so
      // it adds 3.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (UserLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserLevel);
    }
    size += groups_.CalculateSize(_map_groups_codec);
    size += backupPool_.CalculateSize(_map_backupPool_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(WestShopSetConfig other) {
    if (other == null) {
      return;
    }
    // A zero in other means unset, so it never clears a value that is already here.
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.UserLevel != 0) {
      UserLevel = other.UserLevel;
    }
    // Entries in other replace same-key entries here, and all other keys are kept.
    groups_.MergeFrom(other.groups_);
    backupPool_.MergeFrom(other.backupPool_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // The loop ends when ReadTag returns 0 at the end of input; a field number that arrives with a
    // different wire type matches no case and goes to _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 16: {
          UserLevel = input.ReadInt32();
          break;
        }
        case 26: {
          // Each tag-26 record is one map entry, and a repeated key overwrites the earlier value.
          groups_.AddEntriesFrom(input, _map_groups_codec);
          break;
        }
        case 34: {
          backupPool_.AddEntriesFrom(input, _map_backupPool_codec);
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
