/*
 * Defines SubclassListConfig, a protobuf message of five fields, int32 id and order and string
 * title, event and unlock_system, plus an IsUnlock check over unlock_system. Parser reads
 * instances through MergeFrom(CodedInputStream), WriteTo emits only non-default fields, and
 * CalculateSize predicts the byte count WriteTo produces. Unrecognised wire fields are kept in
 * _unknownFields and are written back, compared and hashed along with the rest.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class SubclassListConfig : pb::IMessage<SubclassListConfig> {
  private static readonly pb::MessageParser<SubclassListConfig> _parser = new pb::MessageParser<SubclassListConfig>(() => new SubclassListConfig());
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SubclassListConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Picks this message by its position in FaqConfigReflection's message list; the index must
    // track the schema's message order.
    get { return global::FaqConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SubclassListConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SubclassListConfig(SubclassListConfig other) : this() {
    // Every field is a value type or an immutable string, so only the unknown field set is cloned
    // to keep the copy independent.
    id_ = other.id_;
    title_ = other.title_;
    order_ = other.order_;
    event_ = other.event_;
    unlockSystem_ = other.unlockSystem_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SubclassListConfig Clone() {
    return new SubclassListConfig(this);
  }

  /// <summary>
  /// An empty UnlockSystem means no gate and returns true at once; otherwise the name is passed to
  /// UnlockSystemDataHandler.isSystemUnlocked, queried again on every read.
  /// </summary>
  public bool IsUnlock {
    get {
      if (UnlockSystem == null || UnlockSystem == string.Empty) {
        return true;
      }
      return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(UnlockSystem);
    }
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "title" field.</summary>
  public const int TitleFieldNumber = 2;
  private string title_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Title {
    get { return title_; }
    set {
      // The string setters reject null, and the fields start as empty strings, so the Length
      // checks below never meet a null.
      title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "order" field.</summary>
  public const int OrderFieldNumber = 3;
  private int order_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Order {
    get { return order_; }
    set {
      order_ = value;
    }
  }

  /// <summary>Field number for the "event" field.</summary>
  public const int EventFieldNumber = 4;
  private string event_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Event {
    get { return event_; }
    set {
      event_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "unlock_system" field.</summary>
  public const int UnlockSystemFieldNumber = 5;
  private string unlockSystem_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string UnlockSystem {
    get { return unlockSystem_; }
    set {
      unlockSystem_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as SubclassListConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(SubclassListConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in order and the first difference returns false; unknown fields decide
    // last.
    if (Id != other.Id) return false;
    if (Title != other.Title) return false;
    if (Order != other.Order) return false;
    if (Event != other.Event) return false;
    if (UnlockSystem != other.UnlockSystem) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in only non-default fields, so messages equal under Equals get equal
    // hashes.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (Title.Length != 0) hash ^= Title.GetHashCode();
    if (Order != 0) hash ^= Order.GetHashCode();
    if (Event.Length != 0) hash ^= Event.GetHashCode();
    if (UnlockSystem.Length != 0) hash ^= UnlockSystem.GetHashCode();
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
    // Tags are field number << 3 | wire type: ints use type 0 (1 gives 8, 3 gives 24) and strings
    // type 2 (2 gives 18, 4 gives 34, 5 gives 42); default values are omitted.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Title.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Title);
    }
    if (Order != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Order);
    }
    if (Event.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Event);
    }
    if (UnlockSystem.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(UnlockSystem);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One byte per tag, as all tags are below 128, plus the value's size; a string adds its
      // length prefix and UTF-8 bytes, so a Title of "ab" costs 1+1+2 = 4.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Title.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
    }
    if (Order != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
    }
    if (Event.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Event);
    }
    if (UnlockSystem.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(UnlockSystem);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(SubclassListConfig other) {
    if (other == null) {
      return;
    }
    // Only non-default values in other overwrite this message, so merging cannot reset a field to
    // 0 or an empty string.
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.Title.Length != 0) {
      Title = other.Title;
    }
    if (other.Order != 0) {
      Order = other.Order;
    }
    if (other.Event.Length != 0) {
      Event = other.Event;
    }
    if (other.UnlockSystem.Length != 0) {
      UnlockSystem = other.UnlockSystem;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tagged fields until ReadTag yields 0 at end of input; a repeated tag overwrites the
    // earlier value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any other tag, including a known field with the wrong wire type, is saved in
        // _unknownFields.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          Title = input.ReadString();
          break;
        }
        case 24: {
          Order = input.ReadInt32();
          break;
        }
        case 34: {
          Event = input.ReadString();
          break;
        }
        case 42: {
          UnlockSystem = input.ReadString();
          break;
        }
      }
    }
  }

}

#endregion


#endregion Designer generated code
