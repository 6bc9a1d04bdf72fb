/*
 * Holds one subclass record (integer id, type string, image string and a string-keyed map of
 * SubclassListConfig entries) and reads and writes it in the protocol buffers binary format.
 * Parsing runs through MergeFrom(CodedInputStream), which dispatches on each wire tag and keeps
 * unrecognised fields in _unknownFields so WriteTo can emit them again. CalculateSize has to
 * mirror WriteTo field by field. SubclassList is an Order-sorted view over the map, built on first
 * read and cached in _subclassList.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

public sealed partial class SubclassConfig : pb::IMessage<SubclassConfig> {
  private pb::UnknownFieldSet _unknownFields;
  public const int IdFieldNumber = 1;
  private int id_;
  public const int TypeFieldNumber = 2;
  public const int ListFieldNumber = 3;
  public const int ImageFieldNumber = 4;
  private string type_ = string.Empty;
  private readonly pbc::MapField<string, SubclassListConfig> list_ = new pbc::MapField<string, SubclassListConfig>();
  private string image_ = string.Empty;

  public SubclassConfig() {
  }

  /// <summary>
  /// Clones the map so later edits to either message's map leave the other alone; _subclassList is
  /// not carried over, so the copy builds its own sorted list on first read.
  /// </summary>
  public SubclassConfig(SubclassConfig other) : this() {
    id_ = other.id_;
    type_ = other.type_;
    list_ = other.list_.Clone();
    image_ = other.image_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public static pb::MessageParser<SubclassConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    get { return global::FaqConfigReflection.Descriptor.MessageTypes[2]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public SubclassConfig Clone() {
    return new SubclassConfig(this);
  }
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  public string Type {
    get { return type_; }
    set {
      // Null throws; the empty string counts as unset and is skipped by WriteTo, CalculateSize and
      // MergeFrom.
      type_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// Built on the first read and then reused, so entries added to List after that read do not
  /// appear here. List.Sort is not stable, so entries with equal Order keep no fixed relative
  /// order.
  /// </summary>
  public scg::List<SubclassListConfig> SubclassList{
    get{
      if(_subclassList == null && List != null){
        _subclassList = MapFieldConvert.getValuesList(List);
        _subclassList.Sort((x,y)=> x.Order.CompareTo(y.Order));
      }
      return _subclassList;
    }
  }
  private scg::List<SubclassListConfig> _subclassList;

  public pbc::MapField<string, SubclassListConfig> List {
    get { return list_; }
  }

  public string Image {
    get { return image_; }
    set {
      image_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public override bool Equals(object other) {
    return Equals(other as SubclassConfig);
  }

  public bool Equals(SubclassConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (Type != other.Type) return false;
    // Map equality compares entries by key and value, not by insertion order.
    if (!List.Equals(other.List)) return false;
    if (Image != other.Image) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (Type.Length != 0) hash ^= Type.GetHashCode();
    hash ^= List.GetHashCode();
    if (Image.Length != 0) hash ^= Image.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      // Tag 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Type.Length != 0) {
      // Tag 18 is field 2 with wire type 2 (length-delimited): 2 << 3 | 2.
      output.WriteRawTag(18);
      output.WriteString(Type);
    }
    // Each entry is written as its own record under tag 26 (field 3), with the key under tag 10
    // and the value message under tag 18, as set in _map_list_codec; an empty map writes nothing.
    list_.WriteTo(output, _map_list_codec);
    if (Image.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Image);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Type.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Type);
    }
    size += list_.CalculateSize(_map_list_codec);
    if (Image.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Image);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(SubclassConfig other) {
    if (other == null) {
      return;
    }
    // Only non-default values overwrite, so merging a message with Id 0 keeps the current Id; map
    // entries with the same key take the other message's value.
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.Type.Length != 0) {
      Type = other.Type;
    }
    list_.MergeFrom(other.list_);
    if (other.Image.Length != 0) {
      Image = other.Image;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // A known field number that arrives with an unexpected wire type also lands here and is
          // kept.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          Type = input.ReadString();
          break;
        }
        case 26: {
          // Each tag-26 record adds one entry; a repeated key replaces the earlier value.
          list_.AddEntriesFrom(input, _map_list_codec);
          break;
        }
        case 34: {
          Image = input.ReadString();
          break;
        }
      }
    }
  }

  private static readonly pb::MessageParser<SubclassConfig> _parser = new pb::MessageParser<SubclassConfig>(() => new SubclassConfig());

  private static readonly pbc::MapField<string, SubclassListConfig>.Codec _map_list_codec
      = new pbc::MapField<string, SubclassListConfig>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForMessage(18, global::SubclassListConfig.Parser), 26);

}

#endregion
