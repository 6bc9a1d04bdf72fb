/*
 * Protocol Buffers message for one trade pool entry: id, reward id, super-trade multiple and
 * duration as int32 fields 1 to 4, and a repeated ObjectKeyCount list as field 5. The added
 * members UserLevel, Exp and Rewards are not serialized, and ReloadConfig must run before Rewards
 * or Exp are read. Parsing goes through Parser and MergeFrom(CodedInputStream); WriteTo and
 * CalculateSize must agree on which fields they emit.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed partial class TradePoolConfig : pb::IMessage<TradePoolConfig> {
  /// <summary>
  /// The parser creates instances through the parameterless constructor, so OnConstruction runs for
  /// parsed messages too.
  /// </summary>
  private static readonly pb::MessageParser<TradePoolConfig> _parser = new pb::MessageParser<TradePoolConfig>(() => new TradePoolConfig());
  /// <summary>
  /// Holds fields read with tags this class does not know, so they survive a parse-and-write round
  /// trip.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TradePoolConfig() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TradePoolConfig(TradePoolConfig other) : this() {
    // Scalars copy by value and the list is cloned, so the copy never shares a repeated field with
    // the source.
    id_ = other.id_;
    rewardId_ = other.rewardId_;
    superTradeMultiple_ = other.superTradeMultiple_;
    superTradeDuration_ = other.superTradeDuration_;
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

	/// <summary>
	/// Equals and GetHashCode ignore UserLevel, Exp and Rewards, so configs with different rewards
	/// can still compare equal.
	/// </summary>
	public int UserLevel {
        get;
        set;
    }

    public long Exp {
        get;			//经验值
        private set;
    }

    public scg::List<ObjectKeyCount> Rewards {
        get;
        private set;
    }

    /// <summary>
    /// Fetches the reward list for RewardId and takes Exp from the reward whose object is a
    /// resource with Fid 3; if several match the last one wins, and if none match Exp keeps its
    /// earlier value.
    /// </summary>
    public void ReloadConfig()
    {
        Rewards = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(RewardId);
        foreach (ObjectKeyCount data in Rewards)
        {
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(data.Key);
            if(objectConfig.Type == "resource" && objectConfig.Fid == 3)
            {
                Exp = data.Count;
            }
        }
    }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TradePoolConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 selects this message among those declared in the reflection descriptor.
    get { return global::TradeConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Clone goes through the copy constructor, so UserLevel, Exp and Rewards start unset in the
  /// clone.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public TradePoolConfig Clone() {
    return new TradePoolConfig(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "rewardId" field.</summary>
  public const int RewardIdFieldNumber = 2;
  private int rewardId_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RewardId {
    get { return rewardId_; }
    set {
      rewardId_ = value;
    }
  }

  /// <summary>Field number for the "superTradeMultiple" field.</summary>
  public const int SuperTradeMultipleFieldNumber = 3;
  private int superTradeMultiple_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SuperTradeMultiple {
    get { return superTradeMultiple_; }
    set {
      superTradeMultiple_ = value;
    }
  }

  /// <summary>Field number for the "superTradeDuration" field.</summary>
  public const int SuperTradeDurationFieldNumber = 4;
  private int superTradeDuration_ = 0;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SuperTradeDuration {
    get { return superTradeDuration_; }
    set {
      superTradeDuration_ = value;
    }
  }

  /// <summary>Field number for the "list" field.</summary>
  public const int ListFieldNumber = 5;
  /// <summary>
  /// Tag 42 is (5 &lt;&lt; 3) | 2: field 5 with the length-delimited wire type, since each element
  /// is a nested message.
  /// </summary>
  private static readonly pb::FieldCodec<global::ObjectKeyCount> _repeated_list_codec
      = pb::FieldCodec.ForMessage(42, global::ObjectKeyCount.Parser);
  private readonly pbc::RepeatedField<global::ObjectKeyCount> list_ = new pbc::RepeatedField<global::ObjectKeyCount>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::ObjectKeyCount> List {
    get { return list_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as TradePoolConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(TradePoolConfig other) {
    // Null never equals, and the same instance is equal before any field is compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (RewardId != other.RewardId) return false;
    if (SuperTradeMultiple != other.SuperTradeMultiple) return false;
    if (SuperTradeDuration != other.SuperTradeDuration) return false;
    // RepeatedField equality compares the elements in order.
    if(!list_.Equals(other.list_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Zero-valued scalars are skipped, so a default field hashes the same as an absent one.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (RewardId != 0) hash ^= RewardId.GetHashCode();
    if (SuperTradeMultiple != 0) hash ^= SuperTradeMultiple.GetHashCode();
    if (SuperTradeDuration != 0) hash ^= SuperTradeDuration.GetHashCode();
    hash ^= list_.GetHashCode();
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
    // Each tag is the field number shifted left by 3 with wire type 0 (varint): 1→8, 2→16, 3→24,
    // 4→32; zero values are omitted, as proto3 does for defaults.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (RewardId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(RewardId);
    }
    if (SuperTradeMultiple != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(SuperTradeMultiple);
    }
    if (SuperTradeDuration != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(SuperTradeDuration);
    }
    list_.WriteTo(output, _repeated_list_codec);
    // Unknown fields are written last, after the known ones.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One byte for the tag plus the varint length of the value; e.g. Id 150 takes 1 + 2 = 3
      // bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (RewardId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RewardId);
    }
    if (SuperTradeMultiple != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SuperTradeMultiple);
    }
    if (SuperTradeDuration != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SuperTradeDuration);
    }
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(TradePoolConfig other) {
    // Non-zero scalars from other overwrite this one's, while list elements are appended rather
    // than replaced, so merging the same message twice doubles them.
    if (other == null) {
      return;
    }
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.RewardId != 0) {
      RewardId = other.RewardId;
    }
    if (other.SuperTradeMultiple != 0) {
      SuperTradeMultiple = other.SuperTradeMultiple;
    }
    if (other.SuperTradeDuration != 0) {
      SuperTradeDuration = other.SuperTradeDuration;
    }
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Unknown tags are kept in _unknownFields rather than dropped.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            RewardId = input.ReadInt32();
            break;
          }
          case 24: {
            SuperTradeMultiple = input.ReadInt32();
            break;
          }
          case 32: {
            SuperTradeDuration = input.ReadInt32();
            break;
          }
          // Each tag-42 entry appends to list_, so repeated occurrences accumulate.
          case 42: {
            list_.AddEntriesFrom(input, _repeated_list_codec);
            break;
          }
      }
    }
  }

}

#endregion
