/*
 * Holds a tree of protobuf messages for order configuration: a root with optional init data, four
 * int-keyed maps of per-id configs, and an optional reward box config. Nested types describe the
 * init data: InitData holds an int-keyed map of Any values and an optional RewardBoxInitData,
 * which in turn holds an optional SequenceInitData. Input flows through each type's
 * MergeFrom(CodedInputStream), which dispatches on wire tags and recurses into nested messages.
 * Output flows through WriteTo, which writes length-prefixed nested messages using their
 * CalculateSize, so the two methods must agree field for field. Tags a type does not recognise are
 * kept in its unknown-field set and written back out unchanged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace ImperialDefault.Configs {

  #region Messages
  /// <summary>
  /// Root message for the order configuration; every map property is read-only and never null,
  /// while InitData and RewardBox are null until set, merged or read.
  /// </summary>
  public sealed class OrderConfigRoot : pb::IMessage<OrderConfigRoot> {
    /// <summary>
    /// Shared parser whose factory builds an empty root; ParseFrom-style calls on it create a fresh
    /// instance and fill it through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<OrderConfigRoot> _parser = new pb::MessageParser<OrderConfigRoot>(() => new OrderConfigRoot());
    /// <summary>
    /// Stays null until a tag outside the known set is read or merged in; WriteTo and CalculateSize
    /// skip it while null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OrderConfigRoot() {
    }

    /// <summary>
    /// Copy constructor behind Clone: nested messages are cloned only when present, and the maps
    /// and unknown fields are copied so the copy can be edited without touching the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OrderConfigRoot(OrderConfigRoot other) : this() {
      // A null InitData stays null in the copy rather than becoming an empty message, so the copy
      // still reports the field as absent.
      initData_ = other.initData_ != null ? other.initData_.Clone() : null;
      // Map fields are always allocated, so they are cloned without a null check.
      config_ = other.config_.Clone();
      unitTradeRewardId_ = other.unitTradeRewardId_.Clone();
      userLevelModulus_ = other.userLevelModulus_.Clone();
      rewardBox_ = other.rewardBox_ != null ? other.rewardBox_.Clone() : null;
      multigroupOrder_ = other.multigroupOrder_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OrderConfigRoot> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in the file-level reflection descriptor's message
      // list, so the index must match the order in which the messages are declared.
      get { return global::ImperialDefault.Configs.OrderConfigReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Returns a deep copy through the copy constructor; changing the clone's nested messages or
    /// maps leaves this instance unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public OrderConfigRoot Clone() {
      return new OrderConfigRoot(this);
    }

    /// <summary>Field number for the "init_data" field.</summary>
    public const int InitDataFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent; WriteTo then writes nothing for field 1 and Equals treats
    /// two absent values as equal.
    /// </summary>
    private global::ImperialDefault.Configs.OrderConfigRoot.Types.InitData initData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ImperialDefault.Configs.OrderConfigRoot.Types.InitData InitData {
      get { return initData_; }
      set {
        initData_ = value;
      }
    }

    /// <summary>Field number for the "config" field.</summary>
    public const int ConfigFieldNumber = 2;
    /// <summary>
    /// Each map entry travels as its own length-delimited record holding a key under tag 8 (field
    /// 1, varint) and a value under tag 18 (field 2, length-delimited); the final 18 is the outer
    /// tag of this map, field 2 shifted left three bits plus wire type 2.
    /// </summary>
    private static readonly pbc::MapField<int, global::ImperialDefault.Configs.OrderConfig>.Codec _map_config_codec
        = new pbc::MapField<int, global::ImperialDefault.Configs.OrderConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ImperialDefault.Configs.OrderConfig.Parser), 18);
    /// <summary>
    /// Readonly and exposed without a setter, so callers change the contents in place instead of
    /// replacing the map.
    /// </summary>
    private readonly pbc::MapField<int, global::ImperialDefault.Configs.OrderConfig> config_ = new pbc::MapField<int, global::ImperialDefault.Configs.OrderConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::ImperialDefault.Configs.OrderConfig> Config {
      get { return config_; }
    }

    /// <summary>Field number for the "unit_trade_reward_id" field.</summary>
    public const int UnitTradeRewardIdFieldNumber = 3;
    /// <summary>
    /// Outer tag 26 is field 3 with wire type 2 (3 shifted left three bits is 24, plus 2); the
    /// entry layout matches the config map.
    /// </summary>
    private static readonly pbc::MapField<int, global::ImperialDefault.Configs.UnitTradeRewardIdConfig>.Codec _map_unitTradeRewardId_codec
        = new pbc::MapField<int, global::ImperialDefault.Configs.UnitTradeRewardIdConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ImperialDefault.Configs.UnitTradeRewardIdConfig.Parser), 26);
    private readonly pbc::MapField<int, global::ImperialDefault.Configs.UnitTradeRewardIdConfig> unitTradeRewardId_ = new pbc::MapField<int, global::ImperialDefault.Configs.UnitTradeRewardIdConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::ImperialDefault.Configs.UnitTradeRewardIdConfig> UnitTradeRewardId {
      get { return unitTradeRewardId_; }
    }

    /// <summary>Field number for the "user_level_modulus" field.</summary>
    public const int UserLevelModulusFieldNumber = 4;
    /// <summary>
    /// Outer tag 34 is field 4 with wire type 2 (32 plus 2).
    /// </summary>
    private static readonly pbc::MapField<int, global::ImperialDefault.Configs.UserLevelModulusConfig>.Codec _map_userLevelModulus_codec
        = new pbc::MapField<int, global::ImperialDefault.Configs.UserLevelModulusConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ImperialDefault.Configs.UserLevelModulusConfig.Parser), 34);
    private readonly pbc::MapField<int, global::ImperialDefault.Configs.UserLevelModulusConfig> userLevelModulus_ = new pbc::MapField<int, global::ImperialDefault.Configs.UserLevelModulusConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::ImperialDefault.Configs.UserLevelModulusConfig> UserLevelModulus {
      get { return userLevelModulus_; }
    }

    /// <summary>Field number for the "reward_box" field.</summary>
    public const int RewardBoxFieldNumber = 6;
    /// <summary>
    /// Optional like initData_: null means absent, and MergeFrom or a read of tag 50 creates it on
    /// demand.
    /// </summary>
    private global::ImperialDefault.Configs.RewardBoxConfig rewardBox_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::ImperialDefault.Configs.RewardBoxConfig RewardBox {
      get { return rewardBox_; }
      set {
        rewardBox_ = value;
      }
    }

    /// <summary>Field number for the "multigroup_order" field.</summary>
    public const int MultigroupOrderFieldNumber = 7;
    /// <summary>
    /// Outer tag 58 is field 7 with wire type 2 (56 plus 2).
    /// </summary>
    private static readonly pbc::MapField<int, global::ImperialDefault.Configs.MultigroupOrderConfig>.Codec _map_multigroupOrder_codec
        = new pbc::MapField<int, global::ImperialDefault.Configs.MultigroupOrderConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ImperialDefault.Configs.MultigroupOrderConfig.Parser), 58);
    private readonly pbc::MapField<int, global::ImperialDefault.Configs.MultigroupOrderConfig> multigroupOrder_ = new pbc::MapField<int, global::ImperialDefault.Configs.MultigroupOrderConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::ImperialDefault.Configs.MultigroupOrderConfig> MultigroupOrder {
      get { return multigroupOrder_; }
    }

    /// <summary>
    /// A non-root object fails the cast and reaches the typed overload as null, which returns
    /// false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as OrderConfigRoot);
    }

    /// <summary>
    /// Field-by-field equality; returns at the first difference, with the reference check as a
    /// shortcut for the same instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(OrderConfigRoot other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles nulls: both absent counts as equal, and one absent with the other
      // present counts as unequal, even when the present message is empty.
      if (!object.Equals(InitData, other.InitData)) return false;
      // Map equality compares the entries, so two roots whose config maps hold the same keys and
      // equal values match.
      if (!Config.Equals(other.Config)) return false;
      if (!UnitTradeRewardId.Equals(other.UnitTradeRewardId)) return false;
      if (!UserLevelModulus.Equals(other.UserLevelModulus)) return false;
      if (!object.Equals(RewardBox, other.RewardBox)) return false;
      if (!MultigroupOrder.Equals(other.MultigroupOrder)) return false;
      // Unknown fields take part too, so two roots that differ only in an unrecognised field are
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// XORs the hashes of the present fields onto a seed of 1; absent nested messages are skipped,
    /// matching Equals, which treats two nulls as equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (initData_ != null) hash ^= InitData.GetHashCode();
      // Map hashes are always folded in, since the maps are never null; an empty map still
      // contributes its own hash.
      hash ^= Config.GetHashCode();
      hash ^= UnitTradeRewardId.GetHashCode();
      hash ^= UserLevelModulus.GetHashCode();
      if (rewardBox_ != null) hash ^= RewardBox.GetHashCode();
      hash ^= MultigroupOrder.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON for debugging; the text is meant for reading, not for parsing
    /// back.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order, each nested message as a tag followed by a
    /// length prefix and body; the length prefix comes from that message's CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (initData_ != null) {
        // 10 is field 1 with wire type 2 (1 shifted left three bits is 8, plus 2).
        output.WriteRawTag(10);
        output.WriteMessage(InitData);
      }
      // Writes one tagged record per entry; an empty map writes nothing.
      config_.WriteTo(output, _map_config_codec);
      unitTradeRewardId_.WriteTo(output, _map_unitTradeRewardId_codec);
      userLevelModulus_.WriteTo(output, _map_userLevelModulus_codec);
      if (rewardBox_ != null) {
        // 50 is field 6 with wire type 2 (48 plus 2).
        output.WriteRawTag(50);
        output.WriteMessage(RewardBox);
      }
      multigroupOrder_.WriteTo(output, _map_multigroupOrder_codec);
      // Unknown fields go last, so a message read and written again keeps fields this type does
      // not recognise.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must count exactly the bytes WriteTo emits, since a parent writing this message as a nested
    /// field uses the result as its length prefix.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (initData_ != null) {
        // The 1 is the tag byte: every tag in this type is below 128 and fits in one varint byte;
        // ComputeMessageSize adds the length prefix and the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitData);
      }
      // The map codec counts each entry's outer tag, length prefix, key and value.
      size += config_.CalculateSize(_map_config_codec);
      size += unitTradeRewardId_.CalculateSize(_map_unitTradeRewardId_codec);
      size += userLevelModulus_.CalculateSize(_map_userLevelModulus_codec);
      if (rewardBox_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RewardBox);
      }
      size += multigroupOrder_.CalculateSize(_map_multigroupOrder_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Merges another root into this one: nested messages merge recursively, map entries are added,
    /// and unknown fields are combined; a null argument leaves this instance unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(OrderConfigRoot other) {
      if (other == null) {
        return;
      }
      if (other.initData_ != null) {
        // An absent local message is created empty first, so merging into a root without InitData
        // ends with an equal copy of the other's data rather than a shared reference.
        if (initData_ == null) {
          initData_ = new global::ImperialDefault.Configs.OrderConfigRoot.Types.InitData();
        }
        // Merges recursively rather than replacing, so fields the other InitData leaves unset keep
        // their current values here.
        InitData.MergeFrom(other.InitData);
      }
      // Map merge copies every entry of the other map into this one; a key that already exists
      // takes the other's value, as in the reader, where later keys overwrite earlier ones. The
      // entries are not deep-cloned here, so both roots may share the same value messages afterwards.
      config_.MergeFrom(other.config_);
      unitTradeRewardId_.MergeFrom(other.unitTradeRewardId_);
      userLevelModulus_.MergeFrom(other.userLevelModulus_);
      // Same create-then-merge pattern as InitData, applied to field 6.
      if (other.rewardBox_ != null) {
        if (rewardBox_ == null) {
          rewardBox_ = new global::ImperialDefault.Configs.RewardBoxConfig();
        }
        RewardBox.MergeFrom(other.RewardBox);
      }
      multigroupOrder_.MergeFrom(other.multigroupOrder_);
      // Combines both unknown-field sets so neither side's unrecognised data is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which happens at the end of the stream or at the end of
    /// the length limit set while this message is read as a nested field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Fields may arrive in any order and may repeat; each tag is handled as it comes.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not matched below, including a known field number sent with a different wire
            // type, is stored as unknown instead of failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // A repeated tag 10 merges into the InitData already read rather than replacing it; for
          // example, two records that each set a different map key end with both keys present.
          case 10: {
            if (initData_ == null) {
              initData_ = new global::ImperialDefault.Configs.OrderConfigRoot.Types.InitData();
            }
            input.ReadMessage(initData_);
            break;
          }
          case 18: {
            // Each occurrence of tag 18 carries exactly one map entry, so a map with three entries
            // arrives as three separate tag-18 records.
            config_.AddEntriesFrom(input, _map_config_codec);
            break;
          }
          case 26: {
            unitTradeRewardId_.AddEntriesFrom(input, _map_unitTradeRewardId_codec);
            break;
          }
          case 34: {
            userLevelModulus_.AddEntriesFrom(input, _map_userLevelModulus_codec);
            break;
          }
          // Handled like tag 10: the existing RewardBox is reused, so repeated records merge
          // together.
          case 50: {
            if (rewardBox_ == null) {
              rewardBox_ = new global::ImperialDefault.Configs.RewardBoxConfig();
            }
            input.ReadMessage(rewardBox_);
            break;
          }
          // Entries for field 7 are added one record at a time, as for the other maps.
          case 58: {
            multigroupOrder_.AddEntriesFrom(input, _map_multigroupOrder_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the OrderConfigRoot message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Two int fields where zero is the default: a zero value is neither written nor merged over
      /// a non-zero one.
      /// </summary>
      public sealed class SequenceInitData : pb::IMessage<SequenceInitData> {
        /// <summary>
        /// Factory for empty instances used when this type is parsed on its own.
        /// </summary>
        private static readonly pb::MessageParser<SequenceInitData> _parser = new pb::MessageParser<SequenceInitData>(() => new SequenceInitData());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SequenceInitData() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SequenceInitData(SequenceInitData other) : this() {
          // Ints are copied by value; only the unknown fields need a separate copy.
          sequenceId_ = other.sequenceId_;
          sequenceIndex_ = other.sequenceIndex_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<SequenceInitData> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Position 0 in the root descriptor's nested-type list; the three nested types rely on
          // positions 0, 1 and 2 following their declared order.
          get { return global::ImperialDefault.Configs.OrderConfigRoot.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public SequenceInitData Clone() {
          return new SequenceInitData(this);
        }

        /// <summary>Field number for the "sequence_id" field.</summary>
        public const int SequenceIdFieldNumber = 1;
        /// <summary>
        /// Default 0 stands for unset; there is no separate presence flag, so an explicit 0 cannot
        /// be told apart from no value.
        /// </summary>
        private int sequenceId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int SequenceId {
          get { return sequenceId_; }
          set {
            sequenceId_ = value;
          }
        }

        /// <summary>Field number for the "sequence_index" field.</summary>
        public const int SequenceIndexFieldNumber = 2;
        /// <summary>
        /// Same zero-means-unset rule as sequenceId_.
        /// </summary>
        private int sequenceIndex_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int SequenceIndex {
          get { return sequenceIndex_; }
          set {
            sequenceIndex_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as SequenceInitData);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(SequenceInitData other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Plain int comparison, so 0 on one side and an absent value on the other compare equal.
          if (SequenceId != other.SequenceId) return false;
          if (SequenceIndex != other.SequenceIndex) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // A zero field is skipped, and an int's hash is its own value; with SequenceId 3,
          // SequenceIndex 0 and no unknown fields the hash is 1 ^ 3 = 2.
          if (SequenceId != 0) hash ^= SequenceId.GetHashCode();
          if (SequenceIndex != 0) hash ^= SequenceIndex.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Skips zero fields so a default message writes no bytes at all, apart from any unknown
        /// fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (SequenceId != 0) {
            // 8 is field 1 with wire type 0 (varint); 16 below is field 2 with wire type 0.
            output.WriteRawTag(8);
            output.WriteInt32(SequenceId);
          }
          if (SequenceIndex != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(SequenceIndex);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        /// <summary>
        /// For example SequenceId 300 costs 1 tag byte plus 2 varint bytes, giving 3; a negative
        /// int such as -1 is written as a 10-byte varint, giving 11.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (SequenceId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(SequenceId);
          }
          if (SequenceIndex != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(SequenceIndex);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Copies only non-zero values, so merging {SequenceId 0, SequenceIndex 7} into {SequenceId
        /// 5, SequenceIndex 2} yields {5, 7}; a value cannot be reset to zero by merging.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(SequenceInitData other) {
          if (other == null) {
            return;
          }
          if (other.SequenceId != 0) {
            SequenceId = other.SequenceId;
          }
          if (other.SequenceIndex != 0) {
            SequenceIndex = other.SequenceIndex;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Unlike MergeFrom(SequenceInitData), a value read from the stream overwrites even when it
        /// is zero, and the last occurrence of a repeated tag wins.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // Reads a varint and keeps its low 32 bits as a signed int.
                SequenceId = input.ReadInt32();
                break;
              }
              case 16: {
                SequenceIndex = input.ReadInt32();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Holds a points count and an optional nested sequence; the count follows the
      /// zero-means-unset rule and the sequence is null when absent.
      /// </summary>
      public sealed class RewardBoxInitData : pb::IMessage<RewardBoxInitData> {
        private static readonly pb::MessageParser<RewardBoxInitData> _parser = new pb::MessageParser<RewardBoxInitData>(() => new RewardBoxInitData());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RewardBoxInitData() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RewardBoxInitData(RewardBoxInitData other) : this() {
          // The count is copied by value; the sequence below is cloned so the copy owns its own
          // instance.
          pointsCount_ = other.pointsCount_;
          sequence_ = other.sequence_ != null ? other.sequence_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<RewardBoxInitData> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Position 1 among the root's nested types.
          get { return global::ImperialDefault.Configs.OrderConfigRoot.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RewardBoxInitData Clone() {
          return new RewardBoxInitData(this);
        }

        /// <summary>Field number for the "points_count" field.</summary>
        public const int PointsCountFieldNumber = 1;
        /// <summary>
        /// Zero means unset, so a count of 0 is never written to the stream.
        /// </summary>
        private int pointsCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int PointsCount {
          get { return pointsCount_; }
          set {
            pointsCount_ = value;
          }
        }

        /// <summary>Field number for the "sequence" field.</summary>
        public const int SequenceFieldNumber = 2;
        /// <summary>
        /// Null when absent; reading tag 18 or merging a present sequence creates it on demand.
        /// </summary>
        private global::ImperialDefault.Configs.OrderConfigRoot.Types.SequenceInitData sequence_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::ImperialDefault.Configs.OrderConfigRoot.Types.SequenceInitData Sequence {
          get { return sequence_; }
          set {
            sequence_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as RewardBoxInitData);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(RewardBoxInitData other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (PointsCount != other.PointsCount) return false;
          // Both sequences null counts as equal; one null and one empty does not.
          if (!object.Equals(Sequence, other.Sequence)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Zero counts and absent sequences leave the seed untouched, consistent with the way
          // Equals treats them.
          if (PointsCount != 0) hash ^= PointsCount.GetHashCode();
          if (sequence_ != null) hash ^= Sequence.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes the count as a varint under tag 8, then the sequence as a length-delimited
        /// message under tag 18 (field 2, wire type 2).
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (PointsCount != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(PointsCount);
          }
          // The length prefix written ahead of the sequence comes from
          // SequenceInitData.CalculateSize.
          if (sequence_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(Sequence);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (PointsCount != 0) {
            // One tag byte plus the varint size; a count of 5 adds 2 bytes.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(PointsCount);
          }
          if (sequence_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Sequence);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// A non-zero count replaces the local one; a present sequence is merged field by field
        /// into a local one, created empty if needed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(RewardBoxInitData other) {
          if (other == null) {
            return;
          }
          // A zero count in the other message leaves the current count in place.
          if (other.PointsCount != 0) {
            PointsCount = other.PointsCount;
          }
          // Merging into a fresh empty instance keeps the other's sequence from being shared with
          // this message.
          if (other.sequence_ != null) {
            if (sequence_ == null) {
              sequence_ = new global::ImperialDefault.Configs.OrderConfigRoot.Types.SequenceInitData();
            }
            Sequence.MergeFrom(other.Sequence);
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Reads the count and the sequence; any other tag goes to the unknown fields.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                PointsCount = input.ReadInt32();
                break;
              }
              // A repeated tag 18 merges into the sequence already read, so non-zero fields from
              // later records overwrite earlier ones and the others persist.
              case 18: {
                if (sequence_ == null) {
                  sequence_ = new global::ImperialDefault.Configs.OrderConfigRoot.Types.SequenceInitData();
                }
                // ReadMessage reads the length prefix, limits the stream to that many bytes and
                // fills the existing instance.
                input.ReadMessage(sequence_);
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Init data for the root: an int-keyed map of Any values, each packing a message of any type
      /// with its type URL, plus an optional reward box block.
      /// </summary>
      public sealed class InitData : pb::IMessage<InitData> {
        private static readonly pb::MessageParser<InitData> _parser = new pb::MessageParser<InitData>(() => new InitData());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InitData() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InitData(InitData other) : this() {
          // The map is always allocated and is cloned unconditionally; the reward box is cloned
          // only when present.
          main_ = other.main_.Clone();
          rewardBox_ = other.rewardBox_ != null ? other.rewardBox_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<InitData> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Position 2 among the root's nested types.
          get { return global::ImperialDefault.Configs.OrderConfigRoot.Descriptor.NestedTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public InitData Clone() {
          return new InitData(this);
        }

        /// <summary>Field number for the "main" field.</summary>
        public const int MainFieldNumber = 1;
        /// <summary>
        /// Map under field 1, so the outer tag is 10 (8 plus wire type 2); each entry holds an int
        /// key under tag 8 and an Any under tag 18.
        /// </summary>
        private static readonly pbc::MapField<int, global::Google.Protobuf.WellKnownTypes.Any>.Codec _map_main_codec
            = new pbc::MapField<int, global::Google.Protobuf.WellKnownTypes.Any>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::Google.Protobuf.WellKnownTypes.Any.Parser), 10);
        /// <summary>
        /// Values are Any messages, so readers must unpack each one to its concrete type before
        /// use.
        /// </summary>
        private readonly pbc::MapField<int, global::Google.Protobuf.WellKnownTypes.Any> main_ = new pbc::MapField<int, global::Google.Protobuf.WellKnownTypes.Any>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::MapField<int, global::Google.Protobuf.WellKnownTypes.Any> Main {
          get { return main_; }
        }

        /// <summary>Field number for the "reward_box" field.</summary>
        public const int RewardBoxFieldNumber = 2;
        /// <summary>
        /// Null when absent, like the other optional message fields.
        /// </summary>
        private global::ImperialDefault.Configs.OrderConfigRoot.Types.RewardBoxInitData rewardBox_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::ImperialDefault.Configs.OrderConfigRoot.Types.RewardBoxInitData RewardBox {
          get { return rewardBox_; }
          set {
            rewardBox_ = value;
          }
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
          // Any values compare by type URL and packed bytes, so two values that pack the same
          // message with different byte encodings are unequal.
          if (!Main.Equals(other.Main)) return false;
          if (!object.Equals(RewardBox, other.RewardBox)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // The map is never null, so its hash is always folded in; the reward box only when
          // present.
          hash ^= Main.GetHashCode();
          if (rewardBox_ != null) hash ^= RewardBox.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes the map first (field 1) and then the reward box (field 2), keeping ascending
        /// field order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // An empty map writes no bytes.
          main_.WriteTo(output, _map_main_codec);
          if (rewardBox_ != null) {
            output.WriteRawTag(18);
            output.WriteMessage(RewardBox);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          // Map size covers every entry's tag, length prefix, key and Any body.
          size += main_.CalculateSize(_map_main_codec);
          if (rewardBox_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(RewardBox);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Adds map entries and merges the reward box recursively; a null argument does nothing.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(InitData other) {
          if (other == null) {
            return;
          }
          // An Any value under a duplicate key replaces the old one. Values are shared with
          // the source, not copied.
          main_.MergeFrom(other.main_);
          if (other.rewardBox_ != null) {
            if (rewardBox_ == null) {
              rewardBox_ = new global::ImperialDefault.Configs.OrderConfigRoot.Types.RewardBoxInitData();
            }
            RewardBox.MergeFrom(other.RewardBox);
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads until the end of this message's length limit when nested, or the end of the
          // stream when read on its own.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              // One map entry per occurrence of tag 10; entries from repeated records accumulate
              // in the same map.
              case 10: {
                main_.AddEntriesFrom(input, _map_main_codec);
                break;
              }
              // The existing reward box is reused, so repeated tag-18 records merge instead of
              // replacing each other.
              case 18: {
                if (rewardBox_ == null) {
                  rewardBox_ = new global::ImperialDefault.Configs.OrderConfigRoot.Types.RewardBoxInitData();
                }
                input.ReadMessage(rewardBox_);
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

}

#endregion Designer generated code
