/*
 * Defines four protobuf message classes: two small records that pair an integer id with a float
 * modulus, and two reward configs that hold a user level plus an integer-keyed map of those
 * records. Every class stores its declared fields beside an unknown-field set. Encoding runs
 * through CalculateSize and WriteTo, and decoding runs through the static Parser into
 * MergeFrom(CodedInputStream). The copy constructor, Clone and MergeFrom(other) combine instances
 * in memory. Scalar fields equal to 0 are skipped when writing, hashing and merging. Each reward
 * config decodes its map values with the matching record class's Parser, so the two layers stay
 * linked.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class OreModulusConfig : pb::IMessage<OreModulusConfig> {
  /// <summary>
  /// One shared parser for the type; its factory hands a fresh empty instance to each parse, so
  /// parsed messages share no state.
  /// </summary>
  private static readonly pb::MessageParser<OreModulusConfig> _parser = new pb::MessageParser<OreModulusConfig>(() => new OreModulusConfig());
  /// <summary>
  /// Keeps fields this class does not recognise so they are written back out unchanged. It stays
  /// null until the first unknown tag is read or merged in.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<OreModulusConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 5 into the reflection descriptor's message list; it has to match this type's position
    // in that list, or reflection and JSON formatting describe the wrong message.
    get { return global::OrderSectionConfigReflection.Descriptor.MessageTypes[5]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public OreModulusConfig() {
  }

  public OreModulusConfig(OreModulusConfig other) : this() {
    oreId_ = other.oreId_;
    modulus_ = other.modulus_;
    // Both scalars are value types, so only the unknown-field set needs Clone to keep the copy
    // from sharing it with the source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public OreModulusConfig Clone() {
    return new OreModulusConfig(this);
  }

  /// <summary>Field number for the "ore_id" field.</summary>
  public const int OreIdFieldNumber = 1;
  private int oreId_;
  public int OreId {
    get { return oreId_; }
    set {
      oreId_ = value;
    }
  }

  /// <summary>Field number for the "modulus" field.</summary>
  public const int ModulusFieldNumber = 2;
  private float modulus_;
  public float Modulus {
    get { return modulus_; }
    set {
      modulus_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as OreModulusConfig);
  }

  /// <summary>
  /// Compares fields in declaration order and stops at the first difference. Unknown fields count
  /// as well, so two records with the same id and modulus but different extra data are not equal.
  /// </summary>
  public bool Equals(OreModulusConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (OreId != other.OreId) return false;
    // The bitwise comparer treats NaN as equal to a NaN with the same bits, and it treats 0.0 and
    // -0.0 as different, unlike the == operator.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Modulus, other.Modulus)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in only the non-default fields, so a record with OreId 0 and Modulus 0
  /// hashes the same as a new empty one.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (OreId != 0) hash ^= OreId.GetHashCode();
    if (Modulus != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Modulus);
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes fields in field-number order and leaves out defaults, so an empty record encodes to
  /// zero bytes. Because -0.0 == 0F holds, a negative-zero modulus is not written either and
  /// decodes back as 0.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (OreId != 0) {
      // Tag 8 is field 1 with wire type 0 (varint), because (1 << 3) | 0 = 8.
      output.WriteRawTag(8);
      output.WriteInt32(OreId);
    }
    if (Modulus != 0F) {
      // Tag 21 is field 2 with wire type 5 (fixed 32-bit), because (2 << 3) | 5 = 21.
      output.WriteRawTag(21);
      output.WriteFloat(Modulus);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must skip exactly the fields that WriteTo skips, so that the byte count matches what is
  /// actually written.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (OreId != 0) {
      // One tag byte plus the varint length. A value of 300 takes 2 bytes, and any negative id
      // takes 10 because it is sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OreId);
    }
    if (Modulus != 0F) {
      // One tag byte plus four fixed bytes for the float, whatever its value.
      size += 1 + 4;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Follows proto3 merge rules. A null argument does nothing, and a zero field in other never
  /// overwrites a value already set here.
  /// </summary>
  public void MergeFrom(OreModulusConfig other) {
    if (other == null) {
      return;
    }
    if (other.OreId != 0) {
      OreId = other.OreId;
    }
    if (other.Modulus != 0F) {
      Modulus = other.Modulus;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at the end of input. Fields may come in any order, and when
  /// a field repeats, the last value wins.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any other tag, including a known field number sent with a different wire type, goes into
        // the unknown-field set rather than being dropped.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          OreId = input.ReadInt32();
          break;
        }
        case 21: {
          Modulus = input.ReadFloat();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Reward config for one user level, mapping an integer key to an OreModulusConfig.
/// </summary>
public sealed class OreRewardModulusConfig : pb::IMessage<OreRewardModulusConfig> {
  private static readonly pb::MessageParser<OreRewardModulusConfig> _parser = new pb::MessageParser<OreRewardModulusConfig>(() => new OreRewardModulusConfig());
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<OreRewardModulusConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    get { return global::OrderSectionConfigReflection.Descriptor.MessageTypes[6]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public OreRewardModulusConfig() {
  }

  public OreRewardModulusConfig(OreRewardModulusConfig other) : this() {
    userLevel_ = other.userLevel_;
    // The map is taken through Clone rather than by reference, so inserting or removing keys on
    // the copy leaves the source's map untouched.
    oreModulus_ = other.oreModulus_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public OreRewardModulusConfig Clone() {
    return new OreRewardModulusConfig(this);
  }

  /// <summary>Field number for the "user_level" field.</summary>
  public const int UserLevelFieldNumber = 1;
  private int userLevel_;
  public int UserLevel {
    get { return userLevel_; }
    set {
      userLevel_ = value;
    }
  }

  /// <summary>Field number for the "ore_modulus" field.</summary>
  public const int OreModulusFieldNumber = 2;
  /// <summary>
  /// In each map entry the key is entry field 1 (tag 8, varint) and the value is entry field 2 (tag
  /// 18, length-delimited). The entry itself is written under tag 18, field 2 of this message.
  /// </summary>
  private static readonly pbc::MapField<int, global::OreModulusConfig>.Codec _map_oreModulus_codec
      = new pbc::MapField<int, global::OreModulusConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::OreModulusConfig.Parser), 18);
  private readonly pbc::MapField<int, global::OreModulusConfig> oreModulus_ = new pbc::MapField<int, global::OreModulusConfig>();
  public pbc::MapField<int, global::OreModulusConfig> OreModulus {
    get { return oreModulus_; }
  }

  public override bool Equals(object other) {
    return Equals(other as OreRewardModulusConfig);
  }

  public bool Equals(OreRewardModulusConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (UserLevel != other.UserLevel) return false;
    // MapField equality compares the entries by key and value, not by insertion order.
    if (!OreModulus.Equals(other.OreModulus)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (UserLevel != 0) hash ^= UserLevel.GetHashCode();
    // The map is always hashed, even when it is empty, unlike the scalar field above it.
    hash ^= OreModulus.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (UserLevel != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(UserLevel);
    }
    // Writes each map entry as its own tag-18 record; an empty map writes nothing.
    oreModulus_.WriteTo(output, _map_oreModulus_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (UserLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserLevel);
    }
    // Uses the same codec as WriteTo, so each entry's tag, length prefix and key/value bytes are
    // counted the same way.
    size += oreModulus_.CalculateSize(_map_oreModulus_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(OreRewardModulusConfig other) {
    if (other == null) {
      return;
    }
    if (other.UserLevel != 0) {
      UserLevel = other.UserLevel;
    }
    // Entries from other are added here, and a key present in both ends up with other's entry.
    oreModulus_.MergeFrom(other.oreModulus_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UserLevel = input.ReadInt32();
          break;
        }
        case 18: {
          // Each tag-18 occurrence carries one entry. A key that repeats in the stream keeps the
          // value read last.
          oreModulus_.AddEntriesFrom(input, _map_oreModulus_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Same layout as OreModulusConfig, with the integer id named ComplexId instead.
/// </summary>
public sealed class ComplexModulusConfig : pb::IMessage<ComplexModulusConfig> {
  private static readonly pb::MessageParser<ComplexModulusConfig> _parser = new pb::MessageParser<ComplexModulusConfig>(() => new ComplexModulusConfig());
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<ComplexModulusConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 7 into the reflection descriptor's message list, right after the ore reward config at
    // index 6.
    get { return global::OrderSectionConfigReflection.Descriptor.MessageTypes[7]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ComplexModulusConfig() {
  }

  public ComplexModulusConfig(ComplexModulusConfig other) : this() {
    complexId_ = other.complexId_;
    modulus_ = other.modulus_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ComplexModulusConfig Clone() {
    return new ComplexModulusConfig(this);
  }

  /// <summary>Field number for the "complex_id" field.</summary>
  public const int ComplexIdFieldNumber = 1;
  private int complexId_;
  public int ComplexId {
    get { return complexId_; }
    set {
      complexId_ = value;
    }
  }

  /// <summary>Field number for the "modulus" field.</summary>
  public const int ModulusFieldNumber = 2;
  private float modulus_;
  public float Modulus {
    get { return modulus_; }
    set {
      modulus_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as ComplexModulusConfig);
  }

  public bool Equals(ComplexModulusConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ComplexId != other.ComplexId) return false;
    // Bitwise float comparison, so NaN and signed-zero cases behave as they do in
    // OreModulusConfig.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Modulus, other.Modulus)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (ComplexId != 0) hash ^= ComplexId.GetHashCode();
    if (Modulus != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Modulus);
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Tags 8 and 21 hold the same fields and wire types as in OreModulusConfig, and defaults are
  /// left out the same way.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (ComplexId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ComplexId);
    }
    if (Modulus != 0F) {
      output.WriteRawTag(21);
      output.WriteFloat(Modulus);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (ComplexId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ComplexId);
    }
    // A float always costs the tag byte plus four bytes.
    if (Modulus != 0F) {
      size += 1 + 4;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Zero values in other are ignored, so merging never clears a ComplexId or Modulus that is
  /// already set.
  /// </summary>
  public void MergeFrom(ComplexModulusConfig other) {
    if (other == null) {
      return;
    }
    if (other.ComplexId != 0) {
      ComplexId = other.ComplexId;
    }
    if (other.Modulus != 0F) {
      Modulus = other.Modulus;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Unrecognised tags are kept in the unknown-field set so they survive a decode and re-encode.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          ComplexId = input.ReadInt32();
          break;
        }
        case 21: {
          Modulus = input.ReadFloat();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Same shape as OreRewardModulusConfig, with ComplexModulusConfig records as the map values.
/// </summary>
public sealed class ComplexRewardModulusConfig : pb::IMessage<ComplexRewardModulusConfig> {
  private static readonly pb::MessageParser<ComplexRewardModulusConfig> _parser = new pb::MessageParser<ComplexRewardModulusConfig>(() => new ComplexRewardModulusConfig());
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<ComplexRewardModulusConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 8, the last of the four message types this file reads from the reflection descriptor.
    get { return global::OrderSectionConfigReflection.Descriptor.MessageTypes[8]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ComplexRewardModulusConfig() {
  }

  public ComplexRewardModulusConfig(ComplexRewardModulusConfig other) : this() {
    userLevel_ = other.userLevel_;
    // Takes the map through Clone so the copy and the source do not share one map instance.
    complexModulus_ = other.complexModulus_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ComplexRewardModulusConfig Clone() {
    return new ComplexRewardModulusConfig(this);
  }

  /// <summary>Field number for the "user_level" field.</summary>
  public const int UserLevelFieldNumber = 1;
  private int userLevel_;
  public int UserLevel {
    get { return userLevel_; }
    set {
      userLevel_ = value;
    }
  }

  /// <summary>Field number for the "complex_modulus" field.</summary>
  public const int ComplexModulusFieldNumber = 2;
  /// <summary>
  /// Same entry layout as the ore map: key tag 8, value tag 18, entry tag 18. Values are parsed
  /// with ComplexModulusConfig.Parser.
  /// </summary>
  private static readonly pbc::MapField<int, global::ComplexModulusConfig>.Codec _map_complexModulus_codec
      = new pbc::MapField<int, global::ComplexModulusConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ComplexModulusConfig.Parser), 18);
  private readonly pbc::MapField<int, global::ComplexModulusConfig> complexModulus_ = new pbc::MapField<int, global::ComplexModulusConfig>();
  public pbc::MapField<int, global::ComplexModulusConfig> ComplexModulus {
    get { return complexModulus_; }
  }

  public override bool Equals(object other) {
    return Equals(other as ComplexRewardModulusConfig);
  }

  public bool Equals(ComplexRewardModulusConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (UserLevel != other.UserLevel) return false;
    if (!ComplexModulus.Equals(other.ComplexModulus)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (UserLevel != 0) hash ^= UserLevel.GetHashCode();
    // Always XORed in, so two configs that differ only in map contents usually hash differently.
    hash ^= ComplexModulus.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (UserLevel != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(UserLevel);
    }
    // Writes the map after UserLevel and before any unknown fields, keeping field-number order.
    complexModulus_.WriteTo(output, _map_complexModulus_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (UserLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserLevel);
    }
    // Must match what WriteTo emits for the map, or callers that presize buffers will see a
    // mismatch.
    size += complexModulus_.CalculateSize(_map_complexModulus_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(ComplexRewardModulusConfig other) {
    if (other == null) {
      return;
    }
    if (other.UserLevel != 0) {
      UserLevel = other.UserLevel;
    }
    // Keys from other take precedence over matching keys here; keys found only here are kept.
    complexModulus_.MergeFrom(other.complexModulus_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          UserLevel = input.ReadInt32();
          break;
        }
        case 18: {
          // Adds or replaces one entry per occurrence of tag 18, so a map split across several
          // records in the input is put back together.
          complexModulus_.AddEntriesFrom(input, _map_complexModulus_codec);
          break;
        }
      }
    }
  }

}

#endregion

#endregion Designer generated code
