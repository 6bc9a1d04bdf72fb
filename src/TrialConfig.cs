/*
 * Protocol Buffers message for one trial layer with four int32 fields: layer id, stage id, reward
 * id and team limit as fields 1 to 4. Instances come from Parser or MergeFrom(CodedInputStream),
 * are written by WriteTo with sizes from CalculateSize, and compare and hash by field values plus
 * any unknown fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed partial class TrialConfig : pb::IMessage<TrialConfig> {
  /// <summary>
  /// The parser builds new messages through the parameterless constructor, so OnConstruction runs
  /// for each parsed one.
  /// </summary>
  private static readonly pb::MessageParser<TrialConfig> _parser = new pb::MessageParser<TrialConfig>(() => new TrialConfig());
  /// <summary>
  /// Keeps fields whose tags are not among the four known ones, so they survive reading and writing
  /// back.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TrialConfig() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TrialConfig(TrialConfig other) : this() {
    // Plain copies of all four ints plus a cloned unknown-field set, so the copy shares no state
    // with the source.
    layerId_ = other.layerId_;
    stageId_ = other.stageId_;
    rewardId_ = other.rewardId_;
    teamLimit_ = other.teamLimit_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TrialConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 picks this message within the descriptor of its .proto file, so it depends on the
    // declaration order there.
    get { return global::TrialConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TrialConfig Clone() {
    return new TrialConfig(this);
  }

  /// <summary>Field number for the "layerId" field.</summary>
  public const int LayerIdFieldNumber = 1;
  private int layerId_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int LayerId {
    get { return layerId_; }
    set {
      layerId_ = value;
    }
  }

  /// <summary>Field number for the "stageId" field.</summary>
  public const int StageIdFieldNumber = 2;
  private int stageId_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int StageId {
    get { return stageId_; }
    set {
      stageId_ = value;
    }
  }

  /// <summary>Field number for the "rewardId" field.</summary>
  public const int RewardIdFieldNumber = 3;
  private int rewardId_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RewardId {
    get { return rewardId_; }
    set {
      rewardId_ = value;
    }
  }

  /// <summary>Field number for the "teamLimit" field.</summary>
  public const int TeamLimitFieldNumber = 4;
  private int teamLimit_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TeamLimit {
    get { return teamLimit_; }
    set {
      teamLimit_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as TrialConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TrialConfig other) {
    // Null is never equal, and the same reference is equal without comparing fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (LayerId != other.LayerId) return false;
    if (StageId != other.StageId) return false;
    if (RewardId != other.RewardId) return false;
    if (TeamLimit != other.TeamLimit) return false;
    // Unknown fields take part in equality, so two messages with equal known fields may still
    // differ.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // XOR over non-zero fields; a field at 0 contributes nothing, matching how an unset field is
    // treated.
    if (LayerId != 0) hash ^= LayerId.GetHashCode();
    if (StageId != 0) hash ^= StageId.GetHashCode();
    if (RewardId != 0) hash ^= RewardId.GetHashCode();
    if (TeamLimit != 0) hash ^= TeamLimit.GetHashCode();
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
    // Each tag is the field number times 8 plus wire type 0, e.g. LayerId 1 → 8 and TeamLimit 4 →
    // 32; fields at 0 are not written.
    if (LayerId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(LayerId);
    }
    if (StageId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(StageId);
    }
    if (RewardId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(RewardId);
    }
    if (TeamLimit != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(TeamLimit);
    }
    // Unknown fields go out after the four known ones.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (LayerId != 0) {
      // Tag byte plus varint size; e.g. StageId 300 adds 1 + 2 = 3, and a negative value adds 1 +
      // 10 = 11 because int32 negatives are sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LayerId);
    }
    if (StageId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(StageId);
    }
    if (RewardId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardId);
    }
    if (TeamLimit != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamLimit);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TrialConfig other) {
    // A null source leaves this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-zero values overwrite, so merging a message with LayerId 0 keeps the current
    // LayerId.
    if (other.LayerId != 0) {
      LayerId = other.LayerId;
    }
    if (other.StageId != 0) {
      StageId = other.StageId;
    }
    if (other.RewardId != 0) {
      RewardId = other.RewardId;
    }
    if (other.TeamLimit != 0) {
      TeamLimit = other.TeamLimit;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tags until ReadTag returns 0 at the end of input; a later occurrence of the same field
    // overwrites an earlier one.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Unrecognized tags are stored in _unknownFields instead of being dropped.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            LayerId = input.ReadInt32();
            break;
          }
          case 16: {
            StageId = input.ReadInt32();
            break;
          }
          case 24: {
            RewardId = input.ReadInt32();
            break;
          }
          case 32: {
            TeamLimit = input.ReadInt32();
            break;
          }
      }
    }
  }

}

#endregion
