/*
 * Holds the root shop configuration as a protobuf message: an optional InitData block, two int32
 * scalars and three int-keyed maps whose values are WestShopConfig, WestShopSetConfig and
 * WestShopObjectPoolConfig messages. Data comes in through Parser or MergeFrom(CodedInputStream),
 * which reads tags until the stream ends and routes each one to a field, keeping unrecognised tags
 * in _unknownFields. Data goes out through WriteTo, whose bytes must match the count CalculateSize
 * returns, so both methods test the same zero and null conditions. Scalars equal to zero and a
 * null InitData are never written, and MergeFrom from another instance skips them, so a zero
 * cannot overwrite a value that is already set. The nested InitData type follows the same pattern
 * with four int32 fields and one map.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class WestShopConfigRoot : pb::IMessage<WestShopConfigRoot> {
  private pb::UnknownFieldSet _unknownFields;

  /// <summary>
  /// One shared parser serves every caller; its factory gives each parse a fresh empty instance,
  /// which MergeFrom(CodedInputStream) then fills.
  /// </summary>
  private static readonly pb::MessageParser<WestShopConfigRoot> _parser = new pb::MessageParser<WestShopConfigRoot>(() => new WestShopConfigRoot());

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<WestShopConfigRoot> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 7 is this message's position among the message types of the reflection descriptor; it
    // has to agree with that descriptor's ordering, or reflection and JSON formatting will
    // describe the wrong message.
    get { return global::WestShopConfigReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WestShopConfigRoot Clone() {
    return new WestShopConfigRoot(this);
  }

  /// <summary>Field number for the "InitData" field.</summary>
  public const int InitDataFieldNumber = 1;
  /// <summary>
  /// Null means absent: WriteTo and CalculateSize skip it, and both merge paths create an empty
  /// InitData before merging into it.
  /// </summary>
  private global::WestShopConfigRoot.Types.InitData initData_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::WestShopConfigRoot.Types.InitData InitData {
    get { return initData_; }
    set {
      initData_ = value;
    }
  }

  /// <summary>Field number for the "IntervalTime" field.</summary>
  public const int IntervalTimeFieldNumber = 2;
  private int intervalTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IntervalTime {
    get { return intervalTime_; }
    set {
      intervalTime_ = value;
    }
  }

  /// <summary>Field number for the "RefreshCostId" field.</summary>
  public const int RefreshCostIdFieldNumber = 3;
  private int refreshCostId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RefreshCostId {
    get { return refreshCostId_; }
    set {
      refreshCostId_ = value;
    }
  }

  /// <summary>Field number for the "Config" field.</summary>
  public const int ConfigFieldNumber = 4;
  /// <summary>
  /// Map entries go on the wire as nested messages, with the key as field 1 (tag 8, varint) and the
  /// value as field 2 (tag 18, length-delimited); the outer tag 34 is field 4 with wire type 2,
  /// matching case 34 in MergeFrom.
  /// </summary>
  private static readonly pbc::MapField<int, global::WestShopConfig>.Codec _map_config_codec
      = new pbc::MapField<int, global::WestShopConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::WestShopConfig.Parser), 34);
  /// <summary>
  /// The field is readonly and has only a getter, so callers change its contents through Config
  /// rather than replace the map; only the copy constructor assigns it.
  /// </summary>
  private readonly pbc::MapField<int, global::WestShopConfig> config_ = new pbc::MapField<int, global::WestShopConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::WestShopConfig> Config {
    get { return config_; }
  }

  /// <summary>Field number for the "SiftPool" field.</summary>
  public const int SiftPoolFieldNumber = 5;
  /// <summary>
  /// Uses the same entry layout as the Config codec; the outer tag 42 is field 5, length-delimited.
  /// </summary>
  private static readonly pbc::MapField<int, global::WestShopSetConfig>.Codec _map_siftPool_codec
      = new pbc::MapField<int, global::WestShopSetConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::WestShopSetConfig.Parser), 42);
  private readonly pbc::MapField<int, global::WestShopSetConfig> siftPool_ = new pbc::MapField<int, global::WestShopSetConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::WestShopSetConfig> SiftPool {
    get { return siftPool_; }
  }

  /// <summary>Field number for the "ObjectPool" field.</summary>
  public const int ObjectPoolFieldNumber = 6;
  /// <summary>
  /// The outer tag 50 is field 6, length-delimited; the key and value tags are the same as for the
  /// other two maps.
  /// </summary>
  private static readonly pbc::MapField<int, global::WestShopObjectPoolConfig>.Codec _map_objectPool_codec
      = new pbc::MapField<int, global::WestShopObjectPoolConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::WestShopObjectPoolConfig.Parser), 50);
  private readonly pbc::MapField<int, global::WestShopObjectPoolConfig> objectPool_ = new pbc::MapField<int, global::WestShopObjectPoolConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::WestShopObjectPoolConfig> ObjectPool {
    get { return objectPool_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WestShopConfigRoot() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public WestShopConfigRoot(WestShopConfigRoot other) : this() {
    // InitData is cloned rather than shared, so changing the copy's nested block leaves the source
    // untouched; a null source stays null.
    initData_ = other.initData_ != null ? other.initData_.Clone() : null;
    intervalTime_ = other.intervalTime_;
    refreshCostId_ = other.refreshCostId_;
    // Each map is replaced with the result of its own Clone, so the two instances do not share a
    // map object.
    config_ = other.config_.Clone();
    siftPool_ = other.siftPool_.Clone();
    objectPool_ = other.objectPool_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as WestShopConfigRoot);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(WestShopConfigRoot other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles one or both InitData being null before it calls the message's own
    // Equals, so two absent blocks compare equal.
    if (!object.Equals(InitData, other.InitData)) return false;
    if (IntervalTime != other.IntervalTime) return false;
    if (RefreshCostId != other.RefreshCostId) return false;
    // Maps are compared by their contents, not by reference.
    if (!Config.Equals(other.Config)) return false;
    if (!SiftPool.Equals(other.SiftPool)) return false;
    if (!ObjectPool.Equals(other.ObjectPool)) return false;
    // Unknown fields take part in the comparison too, so two messages with equal known fields but
    // different unparsed data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash is the XOR of the field hashes, starting from 1, and zero scalars and a null
    // InitData are skipped; for example, IntervalTime 5 and RefreshCostId 3 give a scalar part of
    // 1 ^ 5 ^ 3 = 7 before the maps are mixed in.
    int hash = 1;
    if (initData_ != null) hash ^= InitData.GetHashCode();
    if (IntervalTime != 0) hash ^= IntervalTime.GetHashCode();
    if (RefreshCostId != 0) hash ^= RefreshCostId.GetHashCode();
    hash ^= Config.GetHashCode();
    hash ^= SiftPool.GetHashCode();
    hash ^= ObjectPool.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text intended for diagnostics, not for round-tripping the message.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (initData_ != null) {
      // Tag 10 is field 1 with wire type 2: a length prefix followed by the nested message bytes.
      output.WriteRawTag(10);
      output.WriteMessage(InitData);
    }
    if (IntervalTime != 0) {
      // Tag 16 is field 2 as a varint; a zero is left out, and readers decode its absence back as
      // zero.
      output.WriteRawTag(16);
      output.WriteInt32(IntervalTime);
    }
    if (RefreshCostId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(RefreshCostId);
    }
    // An empty map writes nothing; each entry is written as its own tag-34 record.
    config_.WriteTo(output, _map_config_codec);
    siftPool_.WriteTo(output, _map_siftPool_codec);
    objectPool_.WriteTo(output, _map_objectPool_codec);
    // Unparsed fields read earlier are written back after the known ones, so a read-and-rewrite
    // cycle keeps them.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (initData_ != null) {
      // Each tag here is one byte, because field numbers 1 to 15 with any wire type fit in a
      // single varint byte; ComputeMessageSize adds the length prefix to the nested size.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitData);
    }
    if (IntervalTime != 0) {
      // For example, an IntervalTime of 300 needs a two-byte varint, so this adds 3; a negative
      // value is sign-extended to ten bytes, so it adds 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntervalTime);
    }
    if (RefreshCostId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RefreshCostId);
    }
    // The total must cover exactly what WriteTo emits, including every map entry's tag and length
    // prefix, because the library sizes output buffers from this result.
    size += config_.CalculateSize(_map_config_codec);
    size += siftPool_.CalculateSize(_map_siftPool_codec);
    size += objectPool_.CalculateSize(_map_objectPool_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(WestShopConfigRoot other) {
    if (other == null) {
      return;
    }
    // The nested block is merged field by field, not replaced; an empty one is created first when
    // this instance has none.
    if (other.initData_ != null) {
      if (initData_ == null) {
        initData_ = new global::WestShopConfigRoot.Types.InitData();
      }
      InitData.MergeFrom(other.InitData);
    }
    // A zero in the source counts as unset and leaves the current value alone.
    if (other.IntervalTime != 0) {
      IntervalTime = other.IntervalTime;
    }
    if (other.RefreshCostId != 0) {
      RefreshCostId = other.RefreshCostId;
    }
    // For keys present in both maps, the entry from other is kept; keys that exist only in this
    // map stay.
    config_.MergeFrom(other.config_);
    siftPool_.MergeFrom(other.siftPool_);
    objectPool_.MergeFrom(other.objectPool_);
    // The unknown fields of both messages are combined rather than one replacing the other.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; tags are matched as whole
    // values, so a known field number that arrives with an unexpected wire type falls through to
    // default.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised tags are kept so that WriteTo can emit them again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // An existing InitData is reused, so a block that appears twice in the input is merged
          // into one, as protobuf requires for embedded messages.
          if (initData_ == null) {
            initData_ = new global::WestShopConfigRoot.Types.InitData();
          }
          input.ReadMessage(initData_);
          break;
        }
        case 16: {
          // A later occurrence of the same scalar tag overwrites the earlier value.
          IntervalTime = input.ReadInt32();
          break;
        }
        case 24: {
          RefreshCostId = input.ReadInt32();
          break;
        }
        case 34: {
          // Each tag-34 record holds one entry; a key that is seen again replaces the earlier
          // value.
          config_.AddEntriesFrom(input, _map_config_codec);
          break;
        }
        case 42: {
          siftPool_.AddEntriesFrom(input, _map_siftPool_codec);
          break;
        }
        case 50: {
          objectPool_.AddEntriesFrom(input, _map_objectPool_codec);
          break;
        }
      }
    }
  }

  #region Nested types
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static class Types {
    /// <summary>
    /// Startup block of the root config: four int32 fields plus a map from int to WestShopInitData,
    /// with the same zero-skipping, merge and unknown-field rules as the outer type.
    /// </summary>
    public sealed class InitData : pb::IMessage<InitData> {
      private pb::UnknownFieldSet _unknownFields;

      private static readonly pb::MessageParser<InitData> _parser = new pb::MessageParser<InitData>(() => new InitData());

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pb::MessageParser<InitData> Parser { get { return _parser; } }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public static pbr::MessageDescriptor Descriptor {
        // The descriptor is found through the outer message's descriptor at nested index 0, not
        // through the file's top-level list.
        get { return global::WestShopConfigRoot.Descriptor.NestedTypes[0]; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public InitData Clone() {
        return new InitData(this);
      }

      /// <summary>Field number for the "RefreshTime" field.</summary>
      public const int RefreshTimeFieldNumber = 1;
      private int refreshTime_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int RefreshTime {
        get { return refreshTime_; }
        set {
          refreshTime_ = value;
        }
      }

      /// <summary>Field number for the "RefreshCount" field.</summary>
      public const int RefreshCountFieldNumber = 2;
      private int refreshCount_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int RefreshCount {
        get { return refreshCount_; }
        set {
          refreshCount_ = value;
        }
      }

      /// <summary>Field number for the "GroupId" field.</summary>
      public const int GroupIdFieldNumber = 3;
      private int groupId_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int GroupId {
        get { return groupId_; }
        set {
          groupId_ = value;
        }
      }

      /// <summary>Field number for the "SetId" field.</summary>
      public const int SetIdFieldNumber = 4;
      private int setId_;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int SetId {
        get { return setId_; }
        set {
          setId_ = value;
        }
      }

      /// <summary>Field number for the "Main" field.</summary>
      public const int MainFieldNumber = 5;
      /// <summary>
      /// The outer tag 42 is field 5 with wire type 2; each entry's key uses tag 8 and its value
      /// uses tag 18.
      /// </summary>
      private static readonly pbc::MapField<int, global::WestShopInitData>.Codec _map_main_codec
          = new pbc::MapField<int, global::WestShopInitData>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::WestShopInitData.Parser), 42);
      private readonly pbc::MapField<int, global::WestShopInitData> main_ = new pbc::MapField<int, global::WestShopInitData>();
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public pbc::MapField<int, global::WestShopInitData> Main {
        get { return main_; }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public InitData() {
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public InitData(InitData other) : this() {
        refreshTime_ = other.refreshTime_;
        refreshCount_ = other.refreshCount_;
        groupId_ = other.groupId_;
        setId_ = other.setId_;
        // The map is cloned so the copy can be edited on its own; the four scalars are plain value
        // copies.
        main_ = other.main_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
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
        if (RefreshTime != other.RefreshTime) return false;
        if (RefreshCount != other.RefreshCount) return false;
        if (GroupId != other.GroupId) return false;
        if (SetId != other.SetId) return false;
        if (!Main.Equals(other.Main)) return false;
        return Equals(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public override int GetHashCode() {
        int hash = 1;
        // Uses the same XOR scheme as the outer type; for example, RefreshTime 4 and GroupId 2
        // with the other scalars zero give 1 ^ 4 ^ 2 = 7 before the map is mixed in.
        if (RefreshTime != 0) hash ^= RefreshTime.GetHashCode();
        if (RefreshCount != 0) hash ^= RefreshCount.GetHashCode();
        if (GroupId != 0) hash ^= GroupId.GetHashCode();
        if (SetId != 0) hash ^= SetId.GetHashCode();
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
        // Fields are written in field-number order, with tags 8, 16, 24 and 32, followed by the
        // map entries under tag 42.
        if (RefreshTime != 0) {
          output.WriteRawTag(8);
          output.WriteInt32(RefreshTime);
        }
        if (RefreshCount != 0) {
          output.WriteRawTag(16);
          output.WriteInt32(RefreshCount);
        }
        if (GroupId != 0) {
          output.WriteRawTag(24);
          output.WriteInt32(GroupId);
        }
        if (SetId != 0) {
          output.WriteRawTag(32);
          output.WriteInt32(SetId);
        }
        main_.WriteTo(output, _map_main_codec);
        if (_unknownFields != null) {
          _unknownFields.WriteTo(output);
        }
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public int CalculateSize() {
        int size = 0;
        // Each set int32 costs one tag byte plus its varint: a RefreshCount of 10 adds 2, and a
        // RefreshTime of 1000 adds 3.
        if (RefreshTime != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(RefreshTime);
        }
        if (RefreshCount != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(RefreshCount);
        }
        if (GroupId != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(GroupId);
        }
        if (SetId != 0) {
          size += 1 + pb::CodedOutputStream.ComputeInt32Size(SetId);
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
        // Only non-zero values from other replace current ones, so merging a default InitData
        // leaves the scalars unchanged.
        if (other.RefreshTime != 0) {
          RefreshTime = other.RefreshTime;
        }
        if (other.RefreshCount != 0) {
          RefreshCount = other.RefreshCount;
        }
        if (other.GroupId != 0) {
          GroupId = other.GroupId;
        }
        if (other.SetId != 0) {
          SetId = other.SetId;
        }
        // Entries from other replace same-key entries here, and keys that exist only here are
        // kept.
        main_.MergeFrom(other.main_);
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
      }

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Uses the same loop as the outer reader: a tag of 0 ends it, and unmatched tags are
        // stored in _unknownFields.
        while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
            default:
              _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
              break;
            case 8: {
              RefreshTime = input.ReadInt32();
              break;
            }
            case 16: {
              RefreshCount = input.ReadInt32();
              break;
            }
            case 24: {
              GroupId = input.ReadInt32();
              break;
            }
            case 32: {
              SetId = input.ReadInt32();
              break;
            }
            case 42: {
              // Each tag-42 record holds one map entry, and a repeated key replaces the earlier
              // entry.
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
