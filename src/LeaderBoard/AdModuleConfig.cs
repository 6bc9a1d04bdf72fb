/*
 * Defines two protobuf messages for ad configuration: a weight row with five integer fields, and a
 * parent config with a default grade, an ordered list of integers, a map from integer keys to
 * weight rows, and a cooldown. Each message reads itself from a CodedInputStream by switching on
 * wire tags and writes itself back in field-number order. CalculateSize uses the same
 * zero-skipping checks as WriteTo, so the sizes match. The parent decodes each map value with
 * UpgradeCowboyAdWeightConfig.Parser, and its equality checks compare the rows. Tags that neither
 * message knows are kept and written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace LeaderBoard {

  #region Messages
  /// <summary>
  /// upgrade_cowboy_ad_weight.csv
  /// </summary>
  public sealed class UpgradeCowboyAdWeightConfig : pb::IMessage<UpgradeCowboyAdWeightConfig> {
    /// <summary>
    /// Shared parser whose factory builds an empty instance, which is then filled from the stream,
    /// so one parser serves every parse call.
    /// </summary>
    private static readonly pb::MessageParser<UpgradeCowboyAdWeightConfig> _parser = new pb::MessageParser<UpgradeCowboyAdWeightConfig>(() => new UpgradeCowboyAdWeightConfig());
    /// <summary>
    /// Holds fields read from input whose tags this message does not handle; stays null until such
    /// a field appears, which is why every use checks for null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeCowboyAdWeightConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeCowboyAdWeightConfig(UpgradeCowboyAdWeightConfig other) : this() {
      // Scalar fields are plain ints, so assigning them yields an independent copy; only the
      // unknown-field set needs an explicit clone.
      weightId_ = other.weightId_;
      grade_ = other.grade_;
      level_ = other.level_;
      weight_ = other.weight_;
      costId_ = other.costId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UpgradeCowboyAdWeightConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 5 is this message's position in the descriptor's MessageTypes list, so reordering
      // messages there without updating it would hand back another message's descriptor.
      get { return global::AdModuleConfigReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeCowboyAdWeightConfig Clone() {
      return new UpgradeCowboyAdWeightConfig(this);
    }

    /// <summary>Field number for the "weightId" field.</summary>
    public const int WeightIdFieldNumber = 1;
    private int weightId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WeightId {
      get { return weightId_; }
      set {
        weightId_ = value;
      }
    }

    /// <summary>Field number for the "grade" field.</summary>
    public const int GradeFieldNumber = 2;
    private int grade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Grade {
      get { return grade_; }
      set {
        grade_ = value;
      }
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 3;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "weight" field.</summary>
    public const int WeightFieldNumber = 4;
    private int weight_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Weight {
      get { return weight_; }
      set {
        weight_ = value;
      }
    }

    /// <summary>Field number for the "costId" field.</summary>
    public const int CostIdFieldNumber = 5;
    private int costId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CostId {
      get { return costId_; }
      set {
        costId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The 'as' cast gives null for any other type, which the typed overload turns into false.
      return Equals(other as UpgradeCowboyAdWeightConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UpgradeCowboyAdWeightConfig other) {
      // Null is never equal, and the reference check is a shortcut that skips comparing every
      // field against itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WeightId != other.WeightId) return false;
      if (Grade != other.Grade) return false;
      if (Level != other.Level) return false;
      if (Weight != other.Weight) return false;
      if (CostId != other.CostId) return false;
      // Unknown fields take part in equality, so two rows with the same five values but different
      // unread data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Folds each field in with XOR; skipping zeros changes nothing, since 0 hashes to 0. Equal
      // values cancel: Grade 5 and Level 5 with other fields zero give 1 ^ 5 ^ 5 = 1.
      int hash = 1;
      if (WeightId != 0) hash ^= WeightId.GetHashCode();
      if (Grade != 0) hash ^= Grade.GetHashCode();
      if (Level != 0) hash ^= Level.GetHashCode();
      if (Weight != 0) hash ^= Weight.GetHashCode();
      if (CostId != 0) hash ^= CostId.GetHashCode();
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
      // Zero is the proto3 default and is omitted, so a row with all five fields zero and no
      // unknown fields writes zero bytes.
      if (WeightId != 0) {
        // Tag is (field number << 3) | wire type; field 1 as a varint gives 8, and fields 2 to 5
        // give 16, 24, 32 and 40, matching the cases in MergeFrom.
        output.WriteRawTag(8);
        output.WriteInt32(WeightId);
      }
      if (Grade != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Grade);
      }
      if (Level != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Level);
      }
      if (Weight != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Weight);
      }
      if (CostId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(CostId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WeightId != 0) {
        // Every tag here is below 128, so it fits in one varint byte. Weight 300, for example,
        // costs 1 + 2 = 3 bytes, and a negative int32 takes a 10-byte varint.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WeightId);
      }
      if (Grade != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Grade);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Weight != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight);
      }
      if (CostId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CostId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UpgradeCowboyAdWeightConfig other) {
      // Merging from null leaves this row unchanged rather than throwing.
      if (other == null) {
        return;
      }
      // Only nonzero values overwrite, so merging can never reset a field back to 0; to clear a
      // value, assign it directly.
      if (other.WeightId != 0) {
        WeightId = other.WeightId;
      }
      if (other.Grade != 0) {
        Grade = other.Grade;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      if (other.Weight != 0) {
        Weight = other.Weight;
      }
      if (other.CostId != 0) {
        CostId = other.CostId;
      }
      // Unknown fields from both rows are combined, not replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a field repeated in the
      // stream is assigned again, so the last value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is kept in the unknown-field set rather than dropped, which lets
            // WriteTo reproduce it.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            WeightId = input.ReadInt32();
            break;
          }
          case 16: {
            Grade = input.ReadInt32();
            break;
          }
          case 24: {
            Level = input.ReadInt32();
            break;
          }
          case 32: {
            Weight = input.ReadInt32();
            break;
          }
          case 40: {
            CostId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// upgrade_cowboy_ad.csv
  /// </summary>
  public sealed class UpgradeCowboyAdConfig : pb::IMessage<UpgradeCowboyAdConfig> {
    /// <summary>
    /// Same parser pattern as the weight row; the nested map values are parsed with that row's own
    /// parser.
    /// </summary>
    private static readonly pb::MessageParser<UpgradeCowboyAdConfig> _parser = new pb::MessageParser<UpgradeCowboyAdConfig>(() => new UpgradeCowboyAdConfig());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeCowboyAdConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeCowboyAdConfig(UpgradeCowboyAdConfig other) : this() {
      defaultGrade_ = other.defaultGrade_;
      // The list and map are cloned so that the copy and the original do not share collections;
      // adding to one leaves the other unchanged.
      sequence_ = other.sequence_.Clone();
      weight_ = other.weight_.Clone();
      cooldown_ = other.cooldown_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UpgradeCowboyAdConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 6 in the same descriptor list; it must stay in step with the message order there.
      get { return global::AdModuleConfigReflection.Descriptor.MessageTypes[6]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpgradeCowboyAdConfig Clone() {
      return new UpgradeCowboyAdConfig(this);
    }

    /// <summary>Field number for the "defaultGrade" field.</summary>
    public const int DefaultGradeFieldNumber = 1;
    private int defaultGrade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefaultGrade {
      get { return defaultGrade_; }
      set {
        defaultGrade_ = value;
      }
    }

    /// <summary>Field number for the "sequence" field.</summary>
    public const int SequenceFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with the length-delimited wire type, so the list is written packed: [1, 2,
    /// 3] becomes tag 18, length 3, then bytes 1 2 3, five bytes in all; an empty list writes
    /// nothing.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_sequence_codec
        = pb::FieldCodec.ForInt32(18);
    /// <summary>
    /// Readonly with no setter, so callers change the list in place through Sequence instead of
    /// replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<int> sequence_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Sequence {
      get { return sequence_; }
    }

    /// <summary>Field number for the "weight" field.</summary>
    public const int WeightFieldNumber = 3;
    /// <summary>
    /// Each map entry is written as its own length-delimited record under tag 26, field 3, with the
    /// key as field 1 (tag 8) and the row as an embedded message in field 2 (tag 18).
    /// </summary>
    private static readonly pbc::MapField<int, global::LeaderBoard.UpgradeCowboyAdWeightConfig>.Codec _map_weight_codec
        = new pbc::MapField<int, global::LeaderBoard.UpgradeCowboyAdWeightConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::LeaderBoard.UpgradeCowboyAdWeightConfig.Parser), 26);
    private readonly pbc::MapField<int, global::LeaderBoard.UpgradeCowboyAdWeightConfig> weight_ = new pbc::MapField<int, global::LeaderBoard.UpgradeCowboyAdWeightConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::LeaderBoard.UpgradeCowboyAdWeightConfig> Weight {
      get { return weight_; }
    }

    /// <summary>Field number for the "cooldown" field.</summary>
    public const int CooldownFieldNumber = 4;
    private int cooldown_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cooldown {
      get { return cooldown_; }
      set {
        cooldown_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UpgradeCowboyAdConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UpgradeCowboyAdConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DefaultGrade != other.DefaultGrade) return false;
      // List equality is element by element and in order, so [1, 2] and [2, 1] differ.
      if(!sequence_.Equals(other.sequence_)) return false;
      // Map equality compares keys and then each row using that row's Equals.
      if (!Weight.Equals(other.Weight)) return false;
      if (Cooldown != other.Cooldown) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (DefaultGrade != 0) hash ^= DefaultGrade.GetHashCode();
      // The list and map are hashed unconditionally because an empty collection hashes the same
      // way on both sides.
      hash ^= sequence_.GetHashCode();
      hash ^= Weight.GetHashCode();
      if (Cooldown != 0) hash ^= Cooldown.GetHashCode();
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
      if (DefaultGrade != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(DefaultGrade);
      }
      // Write order follows the field numbers, 1 to 4, with unknown fields last, the same order
      // used by CalculateSize.
      sequence_.WriteTo(output, _repeated_sequence_codec);
      weight_.WriteTo(output, _map_weight_codec);
      if (Cooldown != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Cooldown);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (DefaultGrade != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefaultGrade);
      }
      // Each collection computes its own size, tags and length prefixes included, through the same
      // codec that WriteTo uses, so the two counts agree.
      size += sequence_.CalculateSize(_repeated_sequence_codec);
      size += weight_.CalculateSize(_map_weight_codec);
      if (Cooldown != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cooldown);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UpgradeCowboyAdConfig other) {
      if (other == null) {
        return;
      }
      if (other.DefaultGrade != 0) {
        DefaultGrade = other.DefaultGrade;
      }
      // Appends the other list to this one, so merging [1, 2] into [1] gives [1, 1, 2] and
      // duplicates are kept.
      sequence_.Add(other.sequence_);
      // Map entries from the other config replace entries here that have the same key; keys found
      // only here stay.
      weight_.MergeFrom(other.weight_);
      if (other.Cooldown != 0) {
        Cooldown = other.Cooldown;
      }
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
            DefaultGrade = input.ReadInt32();
            break;
          }
          // Both encodings of field 2 are accepted: 18 for a packed block and 16 for a single
          // unpacked varint, and AddEntriesFrom handles either one.
          case 18:
          case 16: {
            sequence_.AddEntriesFrom(input, _repeated_sequence_codec);
            break;
          }
          case 26: {
            // Each tag 26 record adds one map entry; if a key repeats in the stream, the later
            // entry replaces the earlier one.
            weight_.AddEntriesFrom(input, _map_weight_codec);
            break;
          }
          case 32: {
            Cooldown = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
