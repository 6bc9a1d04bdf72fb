/*
 * Protocol buffers message for a PVE chapter config: an order number (field 1), a chapter name
 * (field 2) and a map from int keys to PveStageListData (field 3). WriteTo and CalculateSize must
 * agree on what they emit, and MergeFrom(CodedInputStream) reads the same tags back. Unknown tags
 * are kept in _unknownFields so they survive a round trip. Fields at their proto3 default (0 or
 * "") are never written.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Messages
public sealed class PveConfig : pb::IMessage<PveConfig> {
  /// <summary>
  /// Parser builds a fresh instance for each parse through this factory.
  /// </summary>
  private static readonly pb::MessageParser<PveConfig> _parser = new pb::MessageParser<PveConfig>(() => new PveConfig());
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// ChapterId is a plain field outside the message: serialization, merging, Equals and the copy
  /// constructor leave it alone.
  /// </summary>
  public int ChapterId;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PveConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PveConfig(PveConfig other) : this() {
    order_ = other.order_;
    chapterName_ = other.chapterName_;
    // The map is cloned, so the copy and the source do not share one map instance.
    stage_ = other.stage_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<PveConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 picks this type out of the message types declared in the PveConfig reflection
    // descriptor.
    get { return global::PveConfigReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PveConfig Clone() {
    return new PveConfig(this);
  }

  /// <summary>Field number for the "order" field.</summary>
  public const int OrderFieldNumber = 1;
  private int order_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Order {
    get { return order_; }
    set {
      order_ = value;
    }
  }

  /// <summary>Field number for the "chapterName" field.</summary>
  public const int ChapterNameFieldNumber = 2;
  private string chapterName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ChapterName {
    get { return chapterName_; }
    set {
      // A null name throws instead of being stored; "" is the unset value.
      chapterName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "stage" field.</summary>
  public const int StageFieldNumber = 3;
  private static readonly pbc::MapField<int, global::PveStageListData>.Codec _map_stage_codec
      = new pbc::MapField<int, global::PveStageListData>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::PveStageListData.Parser), 26);
  private readonly pbc::MapField<int, global::PveStageListData> stage_ = new pbc::MapField<int, global::PveStageListData>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::PveStageListData> Stage {
    get { return stage_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as PveConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(PveConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Order != other.Order) return false;
    if (ChapterName != other.ChapterName) return false;
    if (!Stage.Equals(other.Stage)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // Default-valued scalars are left out of the hash, matching how they are skipped when written.
    if (Order != 0) hash ^= Order.GetHashCode();
    if (ChapterName.Length != 0) hash ^= ChapterName.GetHashCode();
    hash ^= Stage.GetHashCode();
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
    if (Order != 0) {
      // Tag 8 is field 1 with varint wire type (1 << 3 | 0); tag 18 is field 2, length-delimited
      // (2 << 3 | 2).
      output.WriteRawTag(8);
      output.WriteInt32(Order);
    }
    if (ChapterName.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(ChapterName);
    }
    stage_.WriteTo(output, _map_stage_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Order != 0) {
      // Each present scalar costs one tag byte plus the size of its encoded value.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
    }
    if (ChapterName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ChapterName);
    }
    size += stage_.CalculateSize(_map_stage_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(PveConfig other) {
    if (other == null) {
      return;
    }
    // Only non-default scalars overwrite, so merging an empty message changes nothing. Map entries
    // from other are added, or replace existing keys.
    if (other.Order != 0) {
      Order = other.Order;
    }
    if (other.ChapterName.Length != 0) {
      ChapterName = other.ChapterName;
    }
    stage_.MergeFrom(other.stage_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags are stored rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Order = input.ReadInt32();
          break;
        }
        case 18: {
          ChapterName = input.ReadString();
          break;
        }
        case 26: {
          // Each tag-26 record is one map entry; when a key repeats, the last entry read wins.
          stage_.AddEntriesFrom(input, _map_stage_codec);
          break;
        }
      }
    }
  }

}
#endregion
