/*
 * Defines ForemanConfigRoot, a protobuf message that holds an optional InitData block, an
 * int-keyed map of ForemanConfig entries, and optional skill-refresh and growth settings. It also
 * defines the nested InitData message, which has two int counters and an int-keyed map of
 * ForemanInitData. Data comes in through Parser or MergeFrom(CodedInputStream), which dispatch on
 * wire tags, and goes out through WriteTo, whose byte count CalculateSize predicts using the same
 * presence checks. Tags the parser does not handle are kept in _unknownFields and written back
 * after the known fields, so a parse-and-write round trip keeps data this type does not model.
 * Clone makes a deep copy, while MergeFrom(other) layers another instance over this one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class ForemanConfigRoot : pb::IMessage<ForemanConfigRoot> {
  /// <summary>
  /// A single static parser serves all callers; its factory creates an empty ForemanConfigRoot for
  /// each parse, which MergeFrom then fills.
  /// </summary>
  private static readonly pb::MessageParser<ForemanConfigRoot> _parser = new pb::MessageParser<ForemanConfigRoot>(() => new ForemanConfigRoot());
  /// <summary>
  /// Holds fields read with tags this type does not handle. It stays null until one is seen, which
  /// is why every use checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanConfigRoot() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanConfigRoot(ForemanConfigRoot other) : this() {
    // Nested messages are cloned rather than shared, so edits to the copy do not reach the source;
    // a null source field stays null.
    initData_ = other.initData_ != null ? other.initData_.Clone() : null;
    // The map is readonly and initialized at declaration, so it is never null and is cloned
    // without a check.
    config_ = other.config_.Clone();
    skillRefreshConfig_ = other.skillRefreshConfig_ != null ? other.skillRefreshConfig_.Clone() : null;
    growthConfig_ = other.growthConfig_ != null ? other.growthConfig_.Clone() : null;
    // Unknown fields are copied as well, so a clone writes the same bytes as its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ForemanConfigRoot> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Finds this message's descriptor at index 31 of the ForemanConfigReflection file's message
    // types; that index must match this message's position in that file.
    get { return global::ForemanConfigReflection.Descriptor.MessageTypes[31]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanConfigRoot Clone() {
    return new ForemanConfigRoot(this);
  }

  /// <summary>Field number for the "initData" field.</summary>
  public const int InitDataFieldNumber = 1;
  /// <summary>
  /// Null means the field is absent: WriteTo and CalculateSize skip it, and GetHashCode leaves it
  /// out.
  /// </summary>
  private global::ForemanConfigRoot.Types.InitData initData_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ForemanConfigRoot.Types.InitData InitData {
    get { return initData_; }
    // Assigning null clears the field; the setter does no validation.
    set {
      initData_ = value;
    }
  }

  /// <summary>Field number for the "config" field.</summary>
  public const int ConfigFieldNumber = 2;
  /// <summary>
  /// Map codec: inside each entry the key uses tag 8 (field 1, varint) and the value tag 18 (field
  /// 2, length-delimited). The outer 18 is the tag of each whole entry, as field 2 of this message:
  /// (2 &lt;&lt; 3) | 2.
  /// </summary>
  private static readonly pbc::MapField<int, global::ForemanConfig>.Codec _map_config_codec
      = new pbc::MapField<int, global::ForemanConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanConfig.Parser), 18);
  /// <summary>
  /// Exposed only through a getter, so callers can change its contents but cannot replace it or set
  /// it to null.
  /// </summary>
  private readonly pbc::MapField<int, global::ForemanConfig> config_ = new pbc::MapField<int, global::ForemanConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanConfig> Config {
    get { return config_; }
  }

  /// <summary>Field number for the "skillRefreshConfig" field.</summary>
  public const int SkillRefreshConfigFieldNumber = 3;
  private global::ForemanSkillRefreshConfig skillRefreshConfig_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ForemanSkillRefreshConfig SkillRefreshConfig {
    get { return skillRefreshConfig_; }
    set {
      skillRefreshConfig_ = value;
    }
  }

  /// <summary>Field number for the "growthConfig" field.</summary>
  public const int GrowthConfigFieldNumber = 4;
  private global::ForemanGrowthConfig growthConfig_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::ForemanGrowthConfig GrowthConfig {
    get { return growthConfig_; }
    set {
      growthConfig_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Passing an object of another type casts to null, which the typed overload turns into false.
    return Equals(other as ForemanConfigRoot);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ForemanConfigRoot other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles null on either side, so two absent submessages compare equal, while an
    // absent one and a present one do not.
    if (!object.Equals(InitData, other.InitData)) return false;
    // MapField equality compares entries by key and value, not by instance.
    if (!Config.Equals(other.Config)) return false;
    if (!object.Equals(SkillRefreshConfig, other.SkillRefreshConfig)) return false;
    if (!object.Equals(GrowthConfig, other.GrowthConfig)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each present part; absent submessages add nothing, which agrees with
    // Equals treating two nulls as equal.
    int hash = 1;
    if (initData_ != null) hash ^= InitData.GetHashCode();
    hash ^= Config.GetHashCode();
    if (skillRefreshConfig_ != null) hash ^= SkillRefreshConfig.GetHashCode();
    if (growthConfig_ != null) hash ^= GrowthConfig.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text for diagnostics, not for exchanging data.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (initData_ != null) {
      // 10 is field 1 with wire type 2 (length-delimited), (1 << 3) | 2; WriteMessage then writes
      // the length prefix and the body.
      output.WriteRawTag(10);
      output.WriteMessage(InitData);
    }
    // Writes one tag-18 record per entry; an empty map writes nothing.
    config_.WriteTo(output, _map_config_codec);
    if (skillRefreshConfig_ != null) {
      // Tags 26 here and 34 below are fields 3 and 4, each computed as (n << 3) | 2.
      output.WriteRawTag(26);
      output.WriteMessage(SkillRefreshConfig);
    }
    if (growthConfig_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(GrowthConfig);
    }
    // Unknown fields are written last, after the known fields in field-number order.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (initData_ != null) {
      // The 1 is the single-byte tag, since field numbers below 16 fit in one byte;
      // ComputeMessageSize counts the length prefix plus the body. Each check here must mirror
      // WriteTo, or the predicted size will differ from the bytes written.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitData);
    }
    size += config_.CalculateSize(_map_config_codec);
    if (skillRefreshConfig_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SkillRefreshConfig);
    }
    if (growthConfig_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(GrowthConfig);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ForemanConfigRoot other) {
    // A null source is a no-op rather than an error.
    if (other == null) {
      return;
    }
    if (other.initData_ != null) {
      // An empty target is created first, so a present field in other is merged field by field
      // instead of being assigned by reference.
      if (initData_ == null) {
        InitData = new global::ForemanConfigRoot.Types.InitData();
      }
      InitData.MergeFrom(other.InitData);
    }
    // Entries from other overwrite any entry here with the same key; keys only present here are
    // kept.
    config_.MergeFrom(other.config_);
    if (other.skillRefreshConfig_ != null) {
      if (skillRefreshConfig_ == null) {
        SkillRefreshConfig = new global::ForemanSkillRefreshConfig();
      }
      SkillRefreshConfig.MergeFrom(other.SkillRefreshConfig);
    }
    if (other.growthConfig_ != null) {
      if (growthConfig_ == null) {
        GrowthConfig = new global::ForemanGrowthConfig();
      }
      GrowthConfig.MergeFrom(other.GrowthConfig);
    }
    // Unknown fields from both sides are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or at the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed is stored here so it survives re-serialization, including a known
          // field number with an unexpected wire type, such as field 1 arriving as tag 8.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Reusing an existing InitData means a second tag-10 record merges into the first
          // instead of replacing it.
          if (initData_ == null) {
            InitData = new global::ForemanConfigRoot.Types.InitData();
          }
          input.ReadMessage(InitData);
          break;
        }
        case 18: {
          // Each tag-18 record carries one key/value entry; a later entry whose key was already
          // read replaces the earlier value.
          config_.AddEntriesFrom(input, _map_config_codec);
          break;
        }
        case 26: {
          if (skillRefreshConfig_ == null) {
            SkillRefreshConfig = new global::ForemanSkillRefreshConfig();
          }
          input.ReadMessage(SkillRefreshConfig);
          break;
        }
        case 34: {
          if (growthConfig_ == null) {
            GrowthConfig = new global::ForemanGrowthConfig();
          }
          input.ReadMessage(GrowthConfig);
          break;
        }
      }
    }
  }

  #region Nested types
  /// <summary>Container for nested types declared in the ForemanConfigRoot message type.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Nested message holding two int fields and an int-keyed map of ForemanInitData. Parsing,
    /// writing, merging and cloning work the same way as in the outer message, but scalars are
    /// checked against 0 instead of null.
    /// </summary>
    public sealed class InitData : pb::IMessage<InitData> {
      private static readonly pb::MessageParser<InitData> _parser = new pb::MessageParser<InitData>(() => new InitData());
      private pb::UnknownFieldSet _unknownFields;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public InitData() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public InitData(InitData other) : this() {
        // Ints are copied by value; only the map needs cloning.
        maxId_ = other.maxId_;
        skillRefreshCount_ = other.skillRefreshCount_;
        main_ = other.main_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<InitData> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // Its descriptor is the first nested type of ForemanConfigRoot, so reaching it loads the
        // outer descriptor first.
        get { return global::ForemanConfigRoot.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public InitData Clone() {
        return new InitData(this);
      }

      /// <summary>Field number for the "maxId" field.</summary>
      public const int MaxIdFieldNumber = 1;
      /// <summary>
      /// As a proto3 scalar, 0 is both the default and the unset state, so 0 is never written and
      /// never merged over another value.
      /// </summary>
      private int maxId_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int MaxId {
        get { return maxId_; }
        set {
          maxId_ = value;
        }
      }

      /// <summary>Field number for the "skillRefreshCount" field.</summary>
      public const int SkillRefreshCountFieldNumber = 2;
      private int skillRefreshCount_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int SkillRefreshCount {
        get { return skillRefreshCount_; }
        set {
          skillRefreshCount_ = value;
        }
      }

      /// <summary>Field number for the "main" field.</summary>
      public const int MainFieldNumber = 3;
      /// <summary>
      /// Here the entry tag is 26 because the map is field 3, (3 &lt;&lt; 3) | 2; the key and value
      /// tags inside each entry stay 8 and 18.
      /// </summary>
      private static readonly pbc::MapField<int, global::ForemanInitData>.Codec _map_main_codec
          = new pbc::MapField<int, global::ForemanInitData>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanInitData.Parser), 26);
      private readonly pbc::MapField<int, global::ForemanInitData> main_ = new pbc::MapField<int, global::ForemanInitData>();
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public pbc::MapField<int, global::ForemanInitData> Main {
        get { return main_; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override bool Equals(object other) {
        return Equals(other as InitData);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public bool Equals(InitData other) {
        if (ReferenceEquals(other, null)) {
          return false;
        }
        if (ReferenceEquals(other, this)) {
          return true;
        }
        // Scalars compare by value, so an explicit 0 and an unset field are equal.
        if (MaxId != other.MaxId) return false;
        if (SkillRefreshCount != other.SkillRefreshCount) return false;
        if (!Main.Equals(other.Main)) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        int hash = 1;
        // Zeros are skipped so they hash like unset fields. Because of the XOR, MaxId 5 and
        // SkillRefreshCount 5 cancel out: 1 ^ 5 ^ 5 = 1, the same as both being 0.
        if (MaxId != 0) hash ^= MaxId.GetHashCode();
        if (SkillRefreshCount != 0) hash ^= SkillRefreshCount.GetHashCode();
        hash ^= Main.GetHashCode();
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
        if (MaxId != 0) {
          // 8 is field 1 and 16 is field 2, both with varint wire type 0; WriteInt32 writes a
          // negative value as a 10-byte varint.
          output.WriteRawTag(8);
          output.WriteInt32(MaxId);
        }
        if (SkillRefreshCount != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(SkillRefreshCount);
        }
        // An empty map writes nothing, so an all-default InitData serializes to zero bytes.
        main_.WriteTo(output, _map_main_codec);
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        if (MaxId != 0) {
          // ComputeInt32Size gives the varint length, for example 1 byte for 100 and 2 bytes for
          // 300, so MaxId 300 adds 1 + 2 = 3 bytes.
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxId);
        }
        if (SkillRefreshCount != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillRefreshCount);
        }
        size += main_.CalculateSize(_map_main_codec);
        if (_unknownFields != null) {
          size += _unknownFields.CalculateSize();
        }
        return size;
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(InitData other) {
        if (other == null) {
          return;
        }
        // A zero in other looks the same as unset, so merging can never reset a value here to 0.
        if (other.MaxId != 0) {
          MaxId = other.MaxId;
        }
        if (other.SkillRefreshCount != 0) {
          SkillRefreshCount = other.SkillRefreshCount;
        }
        main_.MergeFrom(other.main_);
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              // A repeated tag overwrites the earlier value, so the last one in the input wins.
              MaxId = input.ReadInt32();
              break;
            }
            case 16: {
              SkillRefreshCount = input.ReadInt32();
              break;
            }
            case 26: {
              // Each tag-26 record adds one entry, and a repeated key replaces the earlier value.
              main_.AddEntriesFrom(input, _map_main_codec);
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
