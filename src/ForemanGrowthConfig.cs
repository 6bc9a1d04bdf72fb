/*
 * Holds one protobuf message of growth settings: two int32 values, two float rates and fourteen
 * maps from int32 keys to nested config messages, with the encode, decode, merge, copy and compare
 * logic that Google.Protobuf expects of an IMessage. Parsing goes through Parser, which builds an
 * empty instance and feeds the wire bytes to MergeFrom(CodedInputStream). Encoding calls
 * CalculateSize to learn the length and WriteTo to emit the bytes, so those two methods must stay
 * in step. Each map has a static codec holding its wire tags, shared by WriteTo, CalculateSize and
 * MergeFrom. Fields the reader does not recognise are kept in _unknownFields and written back out
 * after the known ones.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

/// <summary>
/// Sealed, so the equality, hashing and serialization below cover the whole object and no subclass
/// can add state they would miss.
/// </summary>
public sealed class ForemanGrowthConfig : pb::IMessage<ForemanGrowthConfig> {
  /// <summary>
  /// The factory gives the parser a fresh, all-default instance. Parsing then fills it by calling
  /// MergeFrom on the input, so a parsed message starts from zeros and empty maps.
  /// </summary>
  private static readonly pb::MessageParser<ForemanGrowthConfig> _parser = new pb::MessageParser<ForemanGrowthConfig>(() => new ForemanGrowthConfig());
  /// <summary>
  /// Holds wire fields whose tags match no case in MergeFrom(CodedInputStream). It stays null until
  /// the first such field arrives, which is why every use below checks it or goes through
  /// UnknownFieldSet helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ForemanGrowthConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 30 picks this message out of the descriptor list built by ForemanConfigReflection, so
    // it must match this type's position in that list. A wrong index would hand reflection and
    // JSON formatting the layout of another message.
    get { return global::ForemanConfigReflection.Descriptor.MessageTypes[30]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanGrowthConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanGrowthConfig(ForemanGrowthConfig other) : this() {
    optionalCount_ = other.optionalCount_;
    maxGrade_ = other.maxGrade_;
    powerDamageRate_ = other.powerDamageRate_;
    powerHealthRate_ = other.powerHealthRate_;
    // Cloning matters here because the map fields are readonly and shared by reference otherwise.
    // Without Clone, adding a key to the copy's GradeConfig would also change the source.
    gradeConfig_ = other.gradeConfig_.Clone();
    upgradeGradeConfig_ = other.upgradeGradeConfig_.Clone();
    upgradeTierConfig_ = other.upgradeTierConfig_.Clone();
    upgradeLevelConfig_ = other.upgradeLevelConfig_.Clone();
    consumeCowboyConfig_ = other.consumeCowboyConfig_.Clone();
    consumeFoodConfig_ = other.consumeFoodConfig_.Clone();
    upgradeExpConfig_ = other.upgradeExpConfig_.Clone();
    provideExpConfig_ = other.provideExpConfig_.Clone();
    speedRateConfig_ = other.speedRateConfig_.Clone();
    bornGradeProductionConfig_ = other.bornGradeProductionConfig_.Clone();
    foremanProductionConfig_ = other.foremanProductionConfig_.Clone();
    attributeConfig_ = other.attributeConfig_.Clone();
    bornGradeAttributeConfig_ = other.bornGradeAttributeConfig_.Clone();
    foremanAttributeConfig_ = other.foremanAttributeConfig_.Clone();
    // The unknown fields are cloned as well, so a copy re-serializes to the same bytes as the
    // source, including fields this type does not model.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ForemanGrowthConfig Clone() {
    // Returns an independent copy through the copy constructor above.
    return new ForemanGrowthConfig(this);
  }

  /// <summary>
  /// A wire tag is the field number shifted left by three bits plus the wire type. Field 1 as a
  /// varint (type 0) gives 1&lt;&lt;3|0 = 8, the value used in WriteTo and MergeFrom.
  /// </summary>
  public const int OptionalCountFieldNumber = 1;
  private int optionalCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OptionalCount {
    get { return optionalCount_; }
    // The setter takes any int, negative included, without checks. A value of 0 is the default and
    // is never written to the wire.
    set {
      optionalCount_ = value;
    }
  }

  /// <summary>
  /// Field 2 as a varint gives tag 2&lt;&lt;3|0 = 16.
  /// </summary>
  public const int MaxGradeFieldNumber = 2;
  private int maxGrade_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MaxGrade {
    get { return maxGrade_; }
    set {
      maxGrade_ = value;
    }
  }

  /// <summary>
  /// Floats travel as fixed 32-bit values (wire type 5), so field 3 has tag 3&lt;&lt;3|5 = 29 and
  /// always takes four bytes after the tag.
  /// </summary>
  public const int PowerDamageRateFieldNumber = 3;
  private float powerDamageRate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float PowerDamageRate {
    get { return powerDamageRate_; }
    set {
      powerDamageRate_ = value;
    }
  }

  /// <summary>
  /// Field 4, fixed 32-bit, gives tag 4&lt;&lt;3|5 = 37.
  /// </summary>
  public const int PowerHealthRateFieldNumber = 4;
  private float powerHealthRate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public float PowerHealthRate {
    get { return powerHealthRate_; }
    set {
      powerHealthRate_ = value;
    }
  }

  public const int GradeConfigFieldNumber = 5;
  /// <summary>
  /// Each map entry is encoded as a small nested message. The key is field 1 varint (tag 8) and the
  /// value is field 2 length-delimited (tag 18). The entry itself is field 5 length-delimited,
  /// 5&lt;&lt;3|2 = 42, and the tag repeats once per key.
  /// </summary>
  private static readonly pbc::MapField<int, global::ForemanGradeConfig>.Codec _map_gradeConfig_codec
      = new pbc::MapField<int, global::ForemanGradeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanGradeConfig.Parser), 42);
  /// <summary>
  /// The field is readonly and the property has only a getter, so the map instance is never
  /// replaced or null. Callers change contents in place, and Equals, WriteTo and MergeFrom can use
  /// it without null checks.
  /// </summary>
  private readonly pbc::MapField<int, global::ForemanGradeConfig> gradeConfig_ = new pbc::MapField<int, global::ForemanGradeConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanGradeConfig> GradeConfig {
    get { return gradeConfig_; }
  }

  public const int UpgradeGradeConfigFieldNumber = 6;
  /// <summary>
  /// The same entry layout applies to the other map fields, and only the outer tag changes: field 6
  /// gives 6&lt;&lt;3|2 = 50.
  /// </summary>
  private static readonly pbc::MapField<int, global::ForemanUpgradeGradeConfig>.Codec _map_upgradeGradeConfig_codec
      = new pbc::MapField<int, global::ForemanUpgradeGradeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanUpgradeGradeConfig.Parser), 50);
  private readonly pbc::MapField<int, global::ForemanUpgradeGradeConfig> upgradeGradeConfig_ = new pbc::MapField<int, global::ForemanUpgradeGradeConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanUpgradeGradeConfig> UpgradeGradeConfig {
    get { return upgradeGradeConfig_; }
  }

  public const int UpgradeTierConfigFieldNumber = 7;
  private static readonly pbc::MapField<int, global::ForemanUpgradeTierConfig>.Codec _map_upgradeTierConfig_codec
      = new pbc::MapField<int, global::ForemanUpgradeTierConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanUpgradeTierConfig.Parser), 58);
  private readonly pbc::MapField<int, global::ForemanUpgradeTierConfig> upgradeTierConfig_ = new pbc::MapField<int, global::ForemanUpgradeTierConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanUpgradeTierConfig> UpgradeTierConfig {
    get { return upgradeTierConfig_; }
  }

  public const int UpgradeLevelConfigFieldNumber = 8;
  private static readonly pbc::MapField<int, global::ForemanUpgradeLevelConfig>.Codec _map_upgradeLevelConfig_codec
      = new pbc::MapField<int, global::ForemanUpgradeLevelConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanUpgradeLevelConfig.Parser), 66);
  private readonly pbc::MapField<int, global::ForemanUpgradeLevelConfig> upgradeLevelConfig_ = new pbc::MapField<int, global::ForemanUpgradeLevelConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanUpgradeLevelConfig> UpgradeLevelConfig {
    get { return upgradeLevelConfig_; }
  }

  public const int ConsumeCowboyConfigFieldNumber = 9;
  /// <summary>
  /// Field 9 gives 9&lt;&lt;3|2 = 74. Each later map adds 8 to the tag, which is why the MergeFrom
  /// cases step 82, 90, 98 and so on.
  /// </summary>
  private static readonly pbc::MapField<int, global::ForemanConsumeCowboyConfig>.Codec _map_consumeCowboyConfig_codec
      = new pbc::MapField<int, global::ForemanConsumeCowboyConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanConsumeCowboyConfig.Parser), 74);
  private readonly pbc::MapField<int, global::ForemanConsumeCowboyConfig> consumeCowboyConfig_ = new pbc::MapField<int, global::ForemanConsumeCowboyConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanConsumeCowboyConfig> ConsumeCowboyConfig {
    get { return consumeCowboyConfig_; }
  }

  public const int ConsumeFoodConfigFieldNumber = 10;
  private static readonly pbc::MapField<int, global::ForemanConsumeFoodConfig>.Codec _map_consumeFoodConfig_codec
      = new pbc::MapField<int, global::ForemanConsumeFoodConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanConsumeFoodConfig.Parser), 82);
  private readonly pbc::MapField<int, global::ForemanConsumeFoodConfig> consumeFoodConfig_ = new pbc::MapField<int, global::ForemanConsumeFoodConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanConsumeFoodConfig> ConsumeFoodConfig {
    get { return consumeFoodConfig_; }
  }

  public const int UpgradeExpConfigFieldNumber = 11;
  private static readonly pbc::MapField<int, global::ForemanUpgradeExpConfig>.Codec _map_upgradeExpConfig_codec
      = new pbc::MapField<int, global::ForemanUpgradeExpConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanUpgradeExpConfig.Parser), 90);
  private readonly pbc::MapField<int, global::ForemanUpgradeExpConfig> upgradeExpConfig_ = new pbc::MapField<int, global::ForemanUpgradeExpConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanUpgradeExpConfig> UpgradeExpConfig {
    get { return upgradeExpConfig_; }
  }

  public const int ProvideExpConfigFieldNumber = 12;
  private static readonly pbc::MapField<int, global::ForemanProvideExpConfig>.Codec _map_provideExpConfig_codec
      = new pbc::MapField<int, global::ForemanProvideExpConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanProvideExpConfig.Parser), 98);
  private readonly pbc::MapField<int, global::ForemanProvideExpConfig> provideExpConfig_ = new pbc::MapField<int, global::ForemanProvideExpConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanProvideExpConfig> ProvideExpConfig {
    get { return provideExpConfig_; }
  }

  public const int SpeedRateConfigFieldNumber = 13;
  private static readonly pbc::MapField<int, global::ForemanSpeedRateConfig>.Codec _map_speedRateConfig_codec
      = new pbc::MapField<int, global::ForemanSpeedRateConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanSpeedRateConfig.Parser), 106);
  private readonly pbc::MapField<int, global::ForemanSpeedRateConfig> speedRateConfig_ = new pbc::MapField<int, global::ForemanSpeedRateConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanSpeedRateConfig> SpeedRateConfig {
    get { return speedRateConfig_; }
  }

  public const int BornGradeProductionConfigFieldNumber = 14;
  private static readonly pbc::MapField<int, global::BornGradeProductionConfig>.Codec _map_bornGradeProductionConfig_codec
      = new pbc::MapField<int, global::BornGradeProductionConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::BornGradeProductionConfig.Parser), 114);
  private readonly pbc::MapField<int, global::BornGradeProductionConfig> bornGradeProductionConfig_ = new pbc::MapField<int, global::BornGradeProductionConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::BornGradeProductionConfig> BornGradeProductionConfig {
    get { return bornGradeProductionConfig_; }
  }

  public const int ForemanProductionConfigFieldNumber = 15;
  private static readonly pbc::MapField<int, global::ForemanBaseProductionConfig>.Codec _map_foremanProductionConfig_codec
      = new pbc::MapField<int, global::ForemanBaseProductionConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanBaseProductionConfig.Parser), 122);
  private readonly pbc::MapField<int, global::ForemanBaseProductionConfig> foremanProductionConfig_ = new pbc::MapField<int, global::ForemanBaseProductionConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanBaseProductionConfig> ForemanProductionConfig {
    get { return foremanProductionConfig_; }
  }

  public const int AttributeConfigFieldNumber = 16;
  /// <summary>
  /// Field 16 gives 16&lt;&lt;3|2 = 130. That is above 127, so this tag and the two after it take
  /// two bytes as varints, unlike the one-byte tags of fields 1 to 15.
  /// </summary>
  private static readonly pbc::MapField<int, global::ForemanAttributeConfig>.Codec _map_attributeConfig_codec
      = new pbc::MapField<int, global::ForemanAttributeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanAttributeConfig.Parser), 130);
  private readonly pbc::MapField<int, global::ForemanAttributeConfig> attributeConfig_ = new pbc::MapField<int, global::ForemanAttributeConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanAttributeConfig> AttributeConfig {
    get { return attributeConfig_; }
  }

  public const int BornGradeAttributeConfigFieldNumber = 17;
  private static readonly pbc::MapField<int, global::BornGradeAttributeConfig>.Codec _map_bornGradeAttributeConfig_codec
      = new pbc::MapField<int, global::BornGradeAttributeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::BornGradeAttributeConfig.Parser), 138);
  private readonly pbc::MapField<int, global::BornGradeAttributeConfig> bornGradeAttributeConfig_ = new pbc::MapField<int, global::BornGradeAttributeConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::BornGradeAttributeConfig> BornGradeAttributeConfig {
    get { return bornGradeAttributeConfig_; }
  }

  public const int ForemanAttributeConfigFieldNumber = 18;
  private static readonly pbc::MapField<int, global::ForemanBaseAttributeConfig>.Codec _map_foremanAttributeConfig_codec
      = new pbc::MapField<int, global::ForemanBaseAttributeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ForemanBaseAttributeConfig.Parser), 146);
  private readonly pbc::MapField<int, global::ForemanBaseAttributeConfig> foremanAttributeConfig_ = new pbc::MapField<int, global::ForemanBaseAttributeConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, global::ForemanBaseAttributeConfig> ForemanAttributeConfig {
    get { return foremanAttributeConfig_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The "as" cast turns any object that is not a ForemanGrowthConfig into null, which the typed
    // overload reports as not equal.
    return Equals(other as ForemanGrowthConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ForemanGrowthConfig other) {
    // A null argument is never equal. The same reference is equal without comparing fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in field-number order, and the first difference returns false.
    if (OptionalCount != other.OptionalCount) return false;
    if (MaxGrade != other.MaxGrade) return false;
    // The float rates are compared by bit pattern, not with ==. So two NaN values with the same
    // bits count as equal, and 0.0 and -0.0 count as different.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PowerDamageRate, other.PowerDamageRate)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PowerHealthRate, other.PowerHealthRate)) return false;
    // Maps compare by contents, key by key, not by reference.
    if (!GradeConfig.Equals(other.GradeConfig)) return false;
    if (!UpgradeGradeConfig.Equals(other.UpgradeGradeConfig)) return false;
    if (!UpgradeTierConfig.Equals(other.UpgradeTierConfig)) return false;
    if (!UpgradeLevelConfig.Equals(other.UpgradeLevelConfig)) return false;
    if (!ConsumeCowboyConfig.Equals(other.ConsumeCowboyConfig)) return false;
    if (!ConsumeFoodConfig.Equals(other.ConsumeFoodConfig)) return false;
    if (!UpgradeExpConfig.Equals(other.UpgradeExpConfig)) return false;
    if (!ProvideExpConfig.Equals(other.ProvideExpConfig)) return false;
    if (!SpeedRateConfig.Equals(other.SpeedRateConfig)) return false;
    if (!BornGradeProductionConfig.Equals(other.BornGradeProductionConfig)) return false;
    if (!ForemanProductionConfig.Equals(other.ForemanProductionConfig)) return false;
    if (!AttributeConfig.Equals(other.AttributeConfig)) return false;
    if (!BornGradeAttributeConfig.Equals(other.BornGradeAttributeConfig)) return false;
    if (!ForemanAttributeConfig.Equals(other.ForemanAttributeConfig)) return false;
    // The static object.Equals returns true when both sets are null, so two messages with no
    // unknown fields still match here.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in each part, so the order of parts does not change the
    // result.
    int hash = 1;
    // Zero scalars are skipped, matching how they are skipped on the wire. A value left at 0 adds
    // nothing to the hash.
    if (OptionalCount != 0) hash ^= OptionalCount.GetHashCode();
    if (MaxGrade != 0) hash ^= MaxGrade.GetHashCode();
    // -0.0F == 0F in C#, so a negative-zero rate is skipped here even though Equals tells it apart
    // from 0.0. Equal objects still get equal hashes, which is all the hash contract needs.
    if (PowerDamageRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PowerDamageRate);
    if (PowerHealthRate != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PowerHealthRate);
    // Maps are XORed in even when empty, using their own content-based hashes.
    hash ^= GradeConfig.GetHashCode();
    hash ^= UpgradeGradeConfig.GetHashCode();
    hash ^= UpgradeTierConfig.GetHashCode();
    hash ^= UpgradeLevelConfig.GetHashCode();
    hash ^= ConsumeCowboyConfig.GetHashCode();
    hash ^= ConsumeFoodConfig.GetHashCode();
    hash ^= UpgradeExpConfig.GetHashCode();
    hash ^= ProvideExpConfig.GetHashCode();
    hash ^= SpeedRateConfig.GetHashCode();
    hash ^= BornGradeProductionConfig.GetHashCode();
    hash ^= ForemanProductionConfig.GetHashCode();
    hash ^= AttributeConfig.GetHashCode();
    hash ^= BornGradeAttributeConfig.GetHashCode();
    hash ^= ForemanAttributeConfig.GetHashCode();
    // _unknownFields is null until an unknown field is read, so it is checked before use.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for logs and debugging, through the formatter's diagnostic mode.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Zero scalars are left off the wire. A reader then sees the field missing and keeps its own
    // default of 0, so the round trip still gives 0.
    if (OptionalCount != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(OptionalCount);
    }
    if (MaxGrade != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(MaxGrade);
    }
    // -0.0F compares equal to 0F, so a negative-zero rate is not written. A NaN rate is not equal
    // to 0F, so it is written.
    if (PowerDamageRate != 0F) {
      output.WriteRawTag(29);
      output.WriteFloat(PowerDamageRate);
    }
    if (PowerHealthRate != 0F) {
      output.WriteRawTag(37);
      output.WriteFloat(PowerHealthRate);
    }
    // Maps are written in field-number order, one tagged entry per key. An empty map writes
    // nothing.
    gradeConfig_.WriteTo(output, _map_gradeConfig_codec);
    upgradeGradeConfig_.WriteTo(output, _map_upgradeGradeConfig_codec);
    upgradeTierConfig_.WriteTo(output, _map_upgradeTierConfig_codec);
    upgradeLevelConfig_.WriteTo(output, _map_upgradeLevelConfig_codec);
    consumeCowboyConfig_.WriteTo(output, _map_consumeCowboyConfig_codec);
    consumeFoodConfig_.WriteTo(output, _map_consumeFoodConfig_codec);
    upgradeExpConfig_.WriteTo(output, _map_upgradeExpConfig_codec);
    provideExpConfig_.WriteTo(output, _map_provideExpConfig_codec);
    speedRateConfig_.WriteTo(output, _map_speedRateConfig_codec);
    bornGradeProductionConfig_.WriteTo(output, _map_bornGradeProductionConfig_codec);
    foremanProductionConfig_.WriteTo(output, _map_foremanProductionConfig_codec);
    attributeConfig_.WriteTo(output, _map_attributeConfig_codec);
    bornGradeAttributeConfig_.WriteTo(output, _map_bornGradeAttributeConfig_codec);
    foremanAttributeConfig_.WriteTo(output, _map_foremanAttributeConfig_codec);
    // Unknown fields go last, so bytes this type could not interpret are passed through after the
    // known ones.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must count exactly the bytes WriteTo emits, checked in the same order under the same
    // conditions. Callers size buffers and length prefixes from this total, so any drift breaks
    // the encoding.
    int size = 0;
    if (OptionalCount != 0) {
      // One byte for tag 8 plus the varint body. For OptionalCount = 300 that is 1 + 2 = 3 bytes.
      // A negative int32 is sign-extended to ten varint bytes, giving 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OptionalCount);
    }
    if (MaxGrade != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxGrade);
    }
    if (PowerDamageRate != 0F) {
      // One tag byte plus four fixed bytes, whatever the float value.
      size += 1 + 4;
    }
    if (PowerHealthRate != 0F) {
      size += 1 + 4;
    }
    // Each map totals its own entries, including the outer tag and length prefix per key, using
    // the same codecs WriteTo uses.
    size += gradeConfig_.CalculateSize(_map_gradeConfig_codec);
    size += upgradeGradeConfig_.CalculateSize(_map_upgradeGradeConfig_codec);
    size += upgradeTierConfig_.CalculateSize(_map_upgradeTierConfig_codec);
    size += upgradeLevelConfig_.CalculateSize(_map_upgradeLevelConfig_codec);
    size += consumeCowboyConfig_.CalculateSize(_map_consumeCowboyConfig_codec);
    size += consumeFoodConfig_.CalculateSize(_map_consumeFoodConfig_codec);
    size += upgradeExpConfig_.CalculateSize(_map_upgradeExpConfig_codec);
    size += provideExpConfig_.CalculateSize(_map_provideExpConfig_codec);
    size += speedRateConfig_.CalculateSize(_map_speedRateConfig_codec);
    size += bornGradeProductionConfig_.CalculateSize(_map_bornGradeProductionConfig_codec);
    size += foremanProductionConfig_.CalculateSize(_map_foremanProductionConfig_codec);
    size += attributeConfig_.CalculateSize(_map_attributeConfig_codec);
    size += bornGradeAttributeConfig_.CalculateSize(_map_bornGradeAttributeConfig_codec);
    size += foremanAttributeConfig_.CalculateSize(_map_foremanAttributeConfig_codec);
    if (_unknownFields != null) {
      // Adds the bytes of preserved unknown fields, which WriteTo emits last.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ForemanGrowthConfig other) {
    // Merging from null changes nothing.
    if (other == null) {
      return;
    }
    // Only non-zero scalars from other overwrite this message. So a merge can never reset a field
    // back to 0, and merging an empty message is a no-op for the scalars.
    if (other.OptionalCount != 0) {
      OptionalCount = other.OptionalCount;
    }
    if (other.MaxGrade != 0) {
      MaxGrade = other.MaxGrade;
    }
    if (other.PowerDamageRate != 0F) {
      PowerDamageRate = other.PowerDamageRate;
    }
    if (other.PowerHealthRate != 0F) {
      PowerHealthRate = other.PowerHealthRate;
    }
    // Map merges add other's keys. Where both maps hold a key, the entry from other replaces the
    // existing one.
    gradeConfig_.MergeFrom(other.gradeConfig_);
    upgradeGradeConfig_.MergeFrom(other.upgradeGradeConfig_);
    upgradeTierConfig_.MergeFrom(other.upgradeTierConfig_);
    upgradeLevelConfig_.MergeFrom(other.upgradeLevelConfig_);
    consumeCowboyConfig_.MergeFrom(other.consumeCowboyConfig_);
    consumeFoodConfig_.MergeFrom(other.consumeFoodConfig_);
    upgradeExpConfig_.MergeFrom(other.upgradeExpConfig_);
    provideExpConfig_.MergeFrom(other.provideExpConfig_);
    speedRateConfig_.MergeFrom(other.speedRateConfig_);
    bornGradeProductionConfig_.MergeFrom(other.bornGradeProductionConfig_);
    foremanProductionConfig_.MergeFrom(other.foremanProductionConfig_);
    attributeConfig_.MergeFrom(other.attributeConfig_);
    bornGradeAttributeConfig_.MergeFrom(other.bornGradeAttributeConfig_);
    foremanAttributeConfig_.MergeFrom(other.foremanAttributeConfig_);
    // Unknown fields from both sides are combined, not replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. The loop reads fields in
    // whatever order they arrive.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any unmatched tag is stored, not dropped. This includes a known field number sent with
          // another wire type, such as field 1 as fixed32 (tag 13). WriteTo then emits it again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // When a scalar field appears more than once in the input, the last value read wins.
          OptionalCount = input.ReadInt32();
          break;
        }
        case 16: {
          MaxGrade = input.ReadInt32();
          break;
        }
        case 29: {
          // Tag 29 holds a fixed four-byte float, matching the encoding in WriteTo.
          PowerDamageRate = input.ReadFloat();
          break;
        }
        case 37: {
          PowerHealthRate = input.ReadFloat();
          break;
        }
        case 42: {
          // Each tag 42 holds one map entry, so a map with n keys arrives as n separate entries.
          // If a key repeats, the entry read later replaces the earlier one.
          gradeConfig_.AddEntriesFrom(input, _map_gradeConfig_codec);
          break;
        }
        case 50: {
          upgradeGradeConfig_.AddEntriesFrom(input, _map_upgradeGradeConfig_codec);
          break;
        }
        case 58: {
          upgradeTierConfig_.AddEntriesFrom(input, _map_upgradeTierConfig_codec);
          break;
        }
        case 66: {
          upgradeLevelConfig_.AddEntriesFrom(input, _map_upgradeLevelConfig_codec);
          break;
        }
        case 74: {
          consumeCowboyConfig_.AddEntriesFrom(input, _map_consumeCowboyConfig_codec);
          break;
        }
        case 82: {
          consumeFoodConfig_.AddEntriesFrom(input, _map_consumeFoodConfig_codec);
          break;
        }
        case 90: {
          upgradeExpConfig_.AddEntriesFrom(input, _map_upgradeExpConfig_codec);
          break;
        }
        case 98: {
          provideExpConfig_.AddEntriesFrom(input, _map_provideExpConfig_codec);
          break;
        }
        case 106: {
          speedRateConfig_.AddEntriesFrom(input, _map_speedRateConfig_codec);
          break;
        }
        case 114: {
          bornGradeProductionConfig_.AddEntriesFrom(input, _map_bornGradeProductionConfig_codec);
          break;
        }
        case 122: {
          foremanProductionConfig_.AddEntriesFrom(input, _map_foremanProductionConfig_codec);
          break;
        }
        case 130: {
          // Tag 130 is read as a single two-byte varint tag, so it matches here like any other
          // case.
          attributeConfig_.AddEntriesFrom(input, _map_attributeConfig_codec);
          break;
        }
        case 138: {
          bornGradeAttributeConfig_.AddEntriesFrom(input, _map_bornGradeAttributeConfig_codec);
          break;
        }
        case 146: {
          // The last map field, field 18, tag 18<<3|2 = 146. A new map field would need a new case
          // here and matching lines in WriteTo, CalculateSize, MergeFrom, Equals, GetHashCode and
          // the copy constructor.
          foremanAttributeConfig_.AddEntriesFrom(input, _map_foremanAttributeConfig_codec);
          break;
        }
      }
    }
  }

}
