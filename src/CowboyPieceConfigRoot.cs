/*
 * Holds two protobuf map fields: one from integer keys to strings, and one from integer keys to
 * CowboyPieceConfig messages. It reads and writes them in the protobuf binary wire format. Bytes
 * go in through MergeFrom(CodedInputStream), which sends each tag to its map codec or to the
 * unknown-field set. WriteTo and CalculateSize then go over the same two maps and the unknown
 * fields in the same order. Fields this class does not know are kept in _unknownFields, so a parse
 * followed by a write keeps them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class CowboyPieceConfigRoot : pb::IMessage<CowboyPieceConfigRoot> {
  private static readonly pb::MessageParser<CowboyPieceConfigRoot> _parser = new pb::MessageParser<CowboyPieceConfigRoot>(() => new CowboyPieceConfigRoot());
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<CowboyPieceConfigRoot> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // This is the second message type, at index 1, in the reflection descriptor for this file.
    get { return global::CowboyPieceConfigReflection.Descriptor.MessageTypes[1]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public CowboyPieceConfigRoot() {
  }

  /// <summary>
  /// The maps are copied with Clone rather than shared, so later changes to either object do not
  /// show up in the other.
  /// </summary>
  public CowboyPieceConfigRoot(CowboyPieceConfigRoot other) : this() {
    initData_ = other.initData_.Clone();
    config_ = other.config_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public CowboyPieceConfigRoot Clone() {
    return new CowboyPieceConfigRoot(this);
  }

  /// <summary>Field number for the "initData" field.</summary>
  public const int InitDataFieldNumber = 1;
  /// <summary>
  /// In the map codec, tag 8 is entry field 1 (the key) as a varint, and tag 18 is entry field 2
  /// (the value) as length-delimited data. The final 10 is the outer field's tag: (1 &lt;&lt; 3) |
  /// 2.
  /// </summary>
  private static readonly pbc::MapField<int, string>.Codec _map_initData_codec
      = new pbc::MapField<int, string>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForString(18), 10);
  private readonly pbc::MapField<int, string> initData_ = new pbc::MapField<int, string>();
  public pbc::MapField<int, string> InitData {
    get { return initData_; }
  }

  /// <summary>Field number for the "config" field.</summary>
  public const int ConfigFieldNumber = 2;
  /// <summary>
  /// The final 18 is (2 &lt;&lt; 3) | 2, the length-delimited tag for field number 2.
  /// </summary>
  private static readonly pbc::MapField<int, global::CowboyPieceConfig>.Codec _map_config_codec
      = new pbc::MapField<int, global::CowboyPieceConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::CowboyPieceConfig.Parser), 18);
  private readonly pbc::MapField<int, global::CowboyPieceConfig> config_ = new pbc::MapField<int, global::CowboyPieceConfig>();
  public pbc::MapField<int, global::CowboyPieceConfig> Config {
    get { return config_; }
  }

  public override bool Equals(object other) {
    return Equals(other as CowboyPieceConfigRoot);
  }

  public bool Equals(CowboyPieceConfigRoot other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (!InitData.Equals(other.InitData)) return false;
    if (!Config.Equals(other.Config)) return false;
    // object.Equals is used here so that two null unknown-field sets count as equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    // Each part is XORed in, so equal messages give equal hashes whatever order the map entries
    // are in.
    int hash = 1;
    hash ^= InitData.GetHashCode();
    hash ^= Config.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

public void WriteTo(pb::CodedOutputStream output) {
    initData_.WriteTo(output, _map_initData_codec);
    config_.WriteTo(output, _map_config_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// This must add up exactly what WriteTo emits, or the length prefixes written for enclosing
  /// messages would be wrong.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    size += initData_.CalculateSize(_map_initData_codec);
    size += config_.CalculateSize(_map_config_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(CowboyPieceConfigRoot other) {
    if (other == null) {
      return;
    }
    // Map merge goes per key: entries from other replace same-key entries here rather than
    // deep-merging the values.
    initData_.MergeFrom(other.initData_);
    config_.MergeFrom(other.config_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
uint tag;
// ReadTag returns 0 at the end of the input, which ends the loop.
while ((tag = input.ReadTag()) != 0) {
  switch(tag) {
    default:
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      break;
    case 10: {
      // Each tag-10 record holds one map entry. If a key repeats, the later entry replaces the
      // earlier one.
      initData_.AddEntriesFrom(input, _map_initData_codec);
      break;
    }
    case 18: {
      config_.AddEntriesFrom(input, _map_config_codec);
      break;
    }
  }
}
}

}
#endregion


#endregion Designer generated code
