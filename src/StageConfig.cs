/*
 * StageConfig is a Protocol Buffers message with three fields: a stage id (field 1, int32), a
 * battle team (field 2) and a user (field 3), each sub-config being a message. It supports
 * copying, value equality, hashing, binary writing and size calculation, and merging from another
 * instance or from a byte stream. Fields it does not know are kept in _unknownFields, so they
 * survive a parse followed by a write.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

[global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
public sealed class StageConfig : pb::IMessage<StageConfig> {
  /// <summary>
  /// A single shared parser that creates empty instances and fills them through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<StageConfig> _parser = new pb::MessageParser<StageConfig>(() => new StageConfig());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StageConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StageConfig(StageConfig other) : this() {
    id_ = other.id_;
    // Sub-messages are cloned rather than shared, so editing the copy does not change the source.
    battleTeam_ = other.battleTeam_ != null ? other.battleTeam_.Clone() : null;
    user_ = other.user_ != null ? other.user_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StageConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 5 into the message types listed in the reflection descriptor for StageConfig's proto
    // file.
    get { return global::StageConfigReflection.Descriptor.MessageTypes[5]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public StageConfig Clone() {
    return new StageConfig(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  /// <summary>
  /// 关卡 id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "battleTeam" field.</summary>
  public const int BattleTeamFieldNumber = 2;
  private global::StageBattleTeamConfig battleTeam_;
  /// <summary>
  /// 关卡战斗队伍
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::StageBattleTeamConfig BattleTeam {
    get { return battleTeam_; }
    set {
      battleTeam_ = value;
    }
  }

  /// <summary>Field number for the "user" field.</summary>
  public const int UserFieldNumber = 3;
  private global::StageUserConfig user_;
  /// <summary>
  /// 关卡玩家
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::StageUserConfig User {
    get { return user_; }
    set {
      user_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as StageConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(StageConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Sub-messages are compared by value, and unknown fields must match too.
    if (Id != other.Id) return false;
    if (!object.Equals(BattleTeam, other.BattleTeam)) return false;
    if (!object.Equals(User, other.User)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Only fields that differ from their default are mixed into the hash, which keeps it in line
    // with Equals.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (battleTeam_ != null) hash ^= BattleTeam.GetHashCode();
    if (user_ != null) hash ^= User.GetHashCode();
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
    if (Id != 0) {
      // Each tag is (field number << 3) | wire type: 8 is field 1 as a varint, and 18 and 26 are
      // fields 2 and 3 as length-delimited. Fields left at 0 or null are not written.
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (battleTeam_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(BattleTeam);
    }
    if (user_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(User);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // Each field number is below 16, so its tag fits in one byte; that is the added 1.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (battleTeam_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(BattleTeam);
    }
    if (user_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(User);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(StageConfig other) {
    if (other == null) {
      return;
    }
    // Id is only replaced when the other Id is non-zero. Sub-messages are merged field by field
    // into existing or new instances rather than replaced.
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.battleTeam_ != null) {
      if (battleTeam_ == null) {
        battleTeam_ = new global::StageBattleTeamConfig();
      }
      BattleTeam.MergeFrom(other.BattleTeam);
    }
    if (other.user_ != null) {
      if (user_ == null) {
        user_ = new global::StageUserConfig();
      }
      User.MergeFrom(other.User);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Unknown tags are stored rather than skipped, so WriteTo emits them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          // A repeated occurrence of the field merges into the same instance instead of replacing
          // it.
          if (battleTeam_ == null) {
            battleTeam_ = new global::StageBattleTeamConfig();
          }
          input.ReadMessage(battleTeam_);
          break;
        }
        case 26: {
          if (user_ == null) {
            user_ = new global::StageUserConfig();
          }
          input.ReadMessage(user_);
          break;
        }
      }
    }
  }

}

#endregion
