/*
 * Defines protobuf message classes for an order-section configuration, plus a static holder that
 * builds the one file descriptor they all share. The static class decodes an embedded Base64
 * descriptor once and binds each listed message class, by position, to a message type in it, and
 * each message's static Descriptor then reads that shared descriptor by index. Each message class
 * keeps plain scalar fields, writes only non-default ones to a CodedOutputStream, reads them back
 * by wire tag, and keeps fields it does not recognise so they survive a read-then-write round
 * trip. The copy constructor, Equals, GetHashCode, WriteTo, CalculateSize and both MergeFrom
 * overloads each walk the same field set, so a new field has to be added to every one of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
/// <summary>
/// Holds the single file descriptor for every message in this file; nothing here can be
/// instantiated, and the descriptor is built once, on first use of the class.
/// </summary>
public static class OrderSectionConfigReflection {

  #region Descriptor
  /// <summary>
  /// Read by each message class's static Descriptor, so touching any message's descriptor first
  /// runs the static constructor below.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Runs once, before the first access to a member of this class, which keeps descriptor non-null
  /// whenever the Descriptor getter is reached.
  /// </summary>
  static OrderSectionConfigReflection() {
    // The concatenated string pieces form a single Base64 text; splitting it across lines has no
    // effect on the decoded bytes, but changing any character alters the descriptor and can make
    // parsing it throw during type initialisation.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChhPcmRlclNlY3Rpb25Db25maWcucHJvdG8ioAEKFE9yZGVyR3JvdXBUeXBl",
          "Q29uZmlnEgoKAmlkGAEgASgFEhgKEGJhc2VDb21wbGV4TGV2ZWwYAiABKAUS",
          "GwoTcmVxdWlyZUNvbXBsZXhMZXZlbBgDIAEoBRIXCg9yYW5kU3VwcGx5Q291",
          "bnQYBCABKAUSFgoOaXNDb3ZlcmFnZVR5cGUYBSABKAgSFAoMb3JlVHlwZUNv",
          "dW50GAYgASgFIkYKFU1hbnRvT3JlUHJvZHVjdENvbmZpZxIPCgdtYW50b0lk",
          "GAEgASgFEg0KBW9yZUlkGAIgASgFEg0KBWNvdW50GAMgASgFIvsEChhPcmRl",
          "clNlY3Rpb25Db21tb25Db25maWcSGwoTdW5pdEdyb3VwVHJhZGVDb3VudBgB",
          "IAEoBRIQCghjb29sZG93bhgCIAEoBRIVCg1yZWZyZXNoQ29zdElkGAMgASgF",
          "Ej8KC3NldEZpbmlzaENkGAQgAygLMiouT3JkZXJTZWN0aW9uQ29tbW9uQ29u",
          "ZmlnLlNldEZpbmlzaENkRW50cnkSSwoRdW5pdFRyYWRlUmV3YXJkSWQYBSAD",
          "KAsyMC5PcmRlclNlY3Rpb25Db21tb25Db25maWcuVW5pdFRyYWRlUmV3YXJk",
          "SWRFbnRyeRI7Cglncm91cFR5cGUYBiADKAsyKC5PcmRlclNlY3Rpb25Db21t",
          "b25Db25maWcuR3JvdXBUeXBlRW50cnkSRwoPbWFudG9PcmVQcm9kdWN0GAcg",
          "AygLMi4uT3JkZXJTZWN0aW9uQ29tbW9uQ29uZmlnLk1hbnRvT3JlUHJvZHVj",
          "dEVudHJ5GjIKEFNldEZpbmlzaENkRW50cnkSCwoDa2V5GAEgASgFEg0KBXZh",
          "bHVlGAIgASgFOgI4ARo4ChZVbml0VHJhZGVSZXdhcmRJZEVudHJ5EgsKA2tl",
          "eRgBIAEoCRINCgV2YWx1ZRgCIAEoBToCOAEaRwoOR3JvdXBUeXBlRW50cnkS",
          "CwoDa2V5GAEgASgFEiQKBXZhbHVlGAIgASgLMhUuT3JkZXJHcm91cFR5cGVD",
          "b25maWc6AjgBGk4KFE1hbnRvT3JlUHJvZHVjdEVudHJ5EgsKA2tleRgBIAEo",
          "BRIlCgV2YWx1ZRgCIAEoCzIWLk1hbnRvT3JlUHJvZHVjdENvbmZpZzoCOAEi",
          "OwoYT3JkZXJHcm91cFNlcXVlbmNlQ29uZmlnEgoKAmlkGAEgASgFEhMKC2dy",
          "b3VwVHlwZUlkGAIgASgFIq0DCg5PcmRlclNldENvbmZpZxIKCgJpZBgBIAEo",
          "BRIWCg5maW5pc2hSZXdhcmRJZBgCIAEoBRIfChdzdXBlclRyYWRlSW50ZXJ2",
          "YWxDb3VudBgDIAEoERIaChJzdXBlclRyYWRlRHVyYXRpb24YBCABKAUSGgoS",
          "c3VwZXJUcmFkZU11bHRpcGxlGAUgASgFEhUKDW9yZVRvdGFsQ291bnQYBiAB",
          "KAUSOQoNZ3JvdXBTZXF1ZW5jZRgHIAMoCzIiLk9yZGVyU2V0Q29uZmlnLkdy",
          "b3VwU2VxdWVuY2VFbnRyeRJBChFjb21wbGV4VG90YWxDb3VudBgIIAMoCzIm",
          "Lk9yZGVyU2V0Q29uZmlnLkNvbXBsZXhUb3RhbENvdW50RW50cnkaTwoSR3Jv",
          "dXBTZXF1ZW5jZUVudHJ5EgsKA2tleRgBIAEoBRIoCgV2YWx1ZRgCIAEoCzIZ",
          "Lk9yZGVyR3JvdXBTZXF1ZW5jZUNvbmZpZzoCOAEaOAoWQ29tcGxleFRvdGFs",
          "Q291bnRFbnRyeRILCgNrZXkYASABKAUSDQoFdmFsdWUYAiABKAU6AjgBIjIK",
          "EE9yZU1vZHVsdXNDb25maWcSDQoFb3JlSWQYASABKAUSDwoHbW9kdWx1cxgC",
          "IAEoAiKuAQoWT3JlUmV3YXJkTW9kdWx1c0NvbmZpZxIRCgl1c2VyTGV2ZWwY",
          "ASABKAUSOwoKb3JlTW9kdWx1cxgCIAMoCzInLk9yZVJld2FyZE1vZHVsdXND",
          "b25maWcuT3JlTW9kdWx1c0VudHJ5GkQKD09yZU1vZHVsdXNFbnRyeRILCgNr",
          "ZXkYASABKAUSIAoFdmFsdWUYAiABKAsyES5PcmVNb2R1bHVzQ29uZmlnOgI4",
          "ASI6ChRDb21wbGV4TW9kdWx1c0NvbmZpZxIRCgljb21wbGV4SWQYASABKAUS",
          "DwoHbW9kdWx1cxgCIAEoAiLGAQoaQ29tcGxleFJld2FyZE1vZHVsdXNDb25m",
          "aWcSEQoJdXNlckxldmVsGAEgASgFEkcKDmNvbXBsZXhNb2R1bHVzGAIgAygL",
          "Mi8uQ29tcGxleFJld2FyZE1vZHVsdXNDb25maWcuQ29tcGxleE1vZHVsdXNF",
          "bnRyeRpMChNDb21wbGV4TW9kdWx1c0VudHJ5EgsKA2tleRgBIAEoBRIkCgV2",
          "YWx1ZRgCIAEoCzIVLkNvbXBsZXhNb2R1bHVzQ29uZmlnOgI4ASL4AQoST3Jk",
          "ZXJTZWN0aW9uQ29uZmlnEgoKAmlkGAEgASgFEhoKEm9uTWFudG9Db3dib3lH",
          "cmFkZRgCIAEoBRIaChJvbk1hbnRvQ293Ym95TGV2ZWwYAyABKAUSGAoQb3Jl",
          "UmV3YXJkTW9kdWx1cxgEIAEoAhIcChRjb21wbGV4UmV3YXJkTW9kdWx1cxgF",
          "IAEoAhIpCgNzZXQYBiADKAsyHC5PcmRlclNlY3Rpb25Db25maWcuU2V0RW50",
          "cnkaOwoIU2V0RW50cnkSCwoDa2V5GAEgASgFEh4KBXZhbHVlGAIgASgLMg8u",
          "T3JkZXJTZXRDb25maWc6AjgBIpUFChZPcmRlclNlY3Rpb25Db25maWdSb290",
          "EjIKCGluaXREYXRhGAEgASgLMiAuT3JkZXJTZWN0aW9uQ29uZmlnUm9vdC5J",
          "bml0RGF0YRIuCgZjb25maWcYAiABKAsyHi5PcmRlclNlY3Rpb25Db25maWdS",
          "b290LkNvbmZpZxoKCghJbml0RGF0YRqKBAoGQ29uZmlnEikKBmNvbW1vbhgB",
          "IAEoCzIZLk9yZGVyU2VjdGlvbkNvbW1vbkNvbmZpZxI8CgdzZWN0aW9uGAIg",
          "AygLMisuT3JkZXJTZWN0aW9uQ29uZmlnUm9vdC5Db25maWcuU2VjdGlvbkVu",
          "dHJ5Ek4KEG9yZVJld2FyZE1vZHVsdXMYAyADKAsyNC5PcmRlclNlY3Rpb25D",
          "b25maWdSb290LkNvbmZpZy5PcmVSZXdhcmRNb2R1bHVzRW50cnkSVgoUY29t",
          "cGxleFJld2FyZE1vZHVsdXMYBCADKAsyOC5PcmRlclNlY3Rpb25Db25maWdS",
          "b290LkNvbmZpZy5Db21wbGV4UmV3YXJkTW9kdWx1c0VudHJ5GkMKDFNlY3Rp",
          "b25FbnRyeRILCgNrZXkYASABKAUSIgoFdmFsdWUYAiABKAsyEy5PcmRlclNl",
          "Y3Rpb25Db25maWc6AjgBGlAKFU9yZVJld2FyZE1vZHVsdXNFbnRyeRILCgNr",
          "ZXkYASABKAUSJgoFdmFsdWUYAiABKAsyFy5PcmVSZXdhcmRNb2R1bHVzQ29u",
          "ZmlnOgI4ARpYChlDb21wbGV4UmV3YXJkTW9kdWx1c0VudHJ5EgsKA2tleRgB",
          "IAEoBRIqCgV2YWx1ZRgCIAEoCzIbLkNvbXBsZXhSZXdhcmRNb2R1bHVzQ29u",
          "ZmlnOgI4AWIGcHJvdG8z"));
    // Empty dependency array means the descriptor resolves every type from within itself; the
    // type-info list must follow the descriptor's message order, because MessageTypes[i] is later
    // matched to the i-th entry, and each name array must follow that message's field order so
    // reflection maps properties to fields correctly. A trailing array holds one slot per nested
    // type, with null where no class is bound to it.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::OrderGroupTypeConfig), global::OrderGroupTypeConfig.Parser, new[]{ "Id", "BaseComplexLevel", "RequireComplexLevel", "RandSupplyCount", "IsCoverageType", "OreTypeCount" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::MantoOreProductConfig), global::MantoOreProductConfig.Parser, new[]{ "MantoId", "OreId", "Count" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::OrderSectionCommonConfig), global::OrderSectionCommonConfig.Parser, new[]{ "UnitGroupTradeCount", "Cooldown", "RefreshCostId", "SetFinishCd", "UnitTradeRewardId", "GroupType", "MantoOreProduct" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, null, null, null }),
          new pbr::GeneratedClrTypeInfo(typeof(global::OrderGroupSequenceConfig), global::OrderGroupSequenceConfig.Parser, new[]{ "Id", "GroupTypeId" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::OrderSetConfig), global::OrderSetConfig.Parser, new[]{ "Id", "FinishRewardId", "SuperTradeIntervalCount", "SuperTradeDuration", "SuperTradeMultiple", "OreTotalCount", "GroupSequence", "ComplexTotalCount" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, null }),
          new pbr::GeneratedClrTypeInfo(typeof(global::OreModulusConfig), global::OreModulusConfig.Parser, new[]{ "OreId", "Modulus" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::OreRewardModulusConfig), global::OreRewardModulusConfig.Parser, new[]{ "UserLevel", "OreModulus" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
          new pbr::GeneratedClrTypeInfo(typeof(global::ComplexModulusConfig), global::ComplexModulusConfig.Parser, new[]{ "ComplexId", "Modulus" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::ComplexRewardModulusConfig), global::ComplexRewardModulusConfig.Parser, new[]{ "UserLevel", "ComplexModulus" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
          new pbr::GeneratedClrTypeInfo(typeof(global::OrderSectionConfig), global::OrderSectionConfig.Parser, new[]{ "Id", "OnMantoCowboyGrade", "OnMantoCowboyLevel", "OreRewardModulus", "ComplexRewardModulus", "Set" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
          new pbr::GeneratedClrTypeInfo(typeof(global::OrderSectionConfigRoot), global::OrderSectionConfigRoot.Parser, new[]{ "InitData", "Config" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::OrderSectionConfigRoot.Types.InitData), global::OrderSectionConfigRoot.Types.InitData.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OrderSectionConfigRoot.Types.Config), global::OrderSectionConfigRoot.Types.Config.Parser, new[]{ "Common", "Section", "OreRewardModulus", "ComplexRewardModulus" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, null, null })})
        }));
  }
  #endregion

}
#region Messages
/// <summary>
/// Six scalar fields, all defaulting to zero or false; a default value is never written to the
/// stream, so it cannot be told apart from an absent one.
/// </summary>
public sealed class OrderGroupTypeConfig : pb::IMessage<OrderGroupTypeConfig>
{
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged; every use below checks for null or
  /// goes through UnknownFieldSet helpers that accept it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OrderGroupTypeConfig() {
  }

  /// <summary>
  /// Scalars are copied by value and the unknown-field set is cloned, so later merges into the copy
  /// do not change the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OrderGroupTypeConfig(OrderGroupTypeConfig other) : this() {
    id_ = other.id_;
    baseComplexLevel_ = other.baseComplexLevel_;
    requireComplexLevel_ = other.requireComplexLevel_;
    randSupplyCount_ = other.randSupplyCount_;
    isCoverageType_ = other.isCoverageType_;
    oreTypeCount_ = other.oreTypeCount_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// The shared parser creates an empty instance through the factory at the end of the class and
  /// fills it from the input.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<OrderGroupTypeConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 matches the first entry in the reflection type-info list; reordering that list
    // without changing this index would bind the class to the wrong message type.
    get { return global::OrderSectionConfigReflection.Descriptor.MessageTypes[0]; }
  }

  /// <summary>
  /// Explicit IMessage implementation so code typed as the interface gets the same static
  /// descriptor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Deep enough for this message, since every field is a value type and unknown fields are cloned
  /// by the copy constructor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public OrderGroupTypeConfig Clone() {
    return new OrderGroupTypeConfig(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  /// <summary>
  /// Wire field 1; zero means both unset and sent-as-zero.
  /// </summary>
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "baseComplexLevel" field.</summary>
  public const int BaseComplexLevelFieldNumber = 2;
  private int baseComplexLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BaseComplexLevel {
    get { return baseComplexLevel_; }
    set {
      baseComplexLevel_ = value;
    }
  }

  /// <summary>Field number for the "requireComplexLevel" field.</summary>
  public const int RequireComplexLevelFieldNumber = 3;
  private int requireComplexLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RequireComplexLevel {
    get { return requireComplexLevel_; }
    set {
      requireComplexLevel_ = value;
    }
  }

  /// <summary>Field number for the "randSupplyCount" field.</summary>
  public const int RandSupplyCountFieldNumber = 4;
  private int randSupplyCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int RandSupplyCount {
    get { return randSupplyCount_; }
    set {
      randSupplyCount_ = value;
    }
  }

  /// <summary>Field number for the "isCoverageType" field.</summary>
  public const int IsCoverageTypeFieldNumber = 5;
  /// <summary>
  /// A bool field costs one payload byte when true and nothing when false.
  /// </summary>
  private bool isCoverageType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsCoverageType {
    get { return isCoverageType_; }
    set {
      isCoverageType_ = value;
    }
  }

  /// <summary>Field number for the "oreTypeCount" field.</summary>
  public const int OreTypeCountFieldNumber = 6;
  private int oreTypeCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OreTypeCount {
    get { return oreTypeCount_; }
    set {
      oreTypeCount_ = value;
    }
  }

  /// <summary>
  /// A non-matching type makes the cast yield null, and the typed overload then returns false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as OrderGroupTypeConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(OrderGroupTypeConfig other) {
    // Null is never equal, even when every field of this instance is at its default.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Field-by-field comparison in declaration order; the first mismatch returns false.
    if (Id != other.Id) return false;
    if (BaseComplexLevel != other.BaseComplexLevel) return false;
    if (RequireComplexLevel != other.RequireComplexLevel) return false;
    if (RandSupplyCount != other.RandSupplyCount) return false;
    if (IsCoverageType != other.IsCoverageType) return false;
    if (OreTypeCount != other.OreTypeCount) return false;
    // Unknown fields take part in equality, so two messages with identical known values but
    // different unrecognised tags compare unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in each non-default field, for example only Id = 5 set gives 1 ^ 5 = 4;
  /// skipping defaults keeps the hash consistent with Equals, since equal messages skip the same
  /// fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (BaseComplexLevel != 0) hash ^= BaseComplexLevel.GetHashCode();
    if (RequireComplexLevel != 0) hash ^= RequireComplexLevel.GetHashCode();
    if (RandSupplyCount != 0) hash ^= RandSupplyCount.GetHashCode();
    if (IsCoverageType != false) hash ^= IsCoverageType.GetHashCode();
    if (OreTypeCount != 0) hash ^= OreTypeCount.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Produces a JSON-style text for logging and debugging, not a format meant for parsing back.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Each raw tag is (field number &lt;&lt; 3) | wire type, with wire type 0 for varints, so field
  /// 1 gives 8 and field 6 gives 48; fields are written in ascending number order and defaults are
  /// omitted.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (BaseComplexLevel != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(BaseComplexLevel);
    }
    if (RequireComplexLevel != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(RequireComplexLevel);
    }
    if (RandSupplyCount != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(RandSupplyCount);
    }
    if (IsCoverageType != false) {
      output.WriteRawTag(40);
      output.WriteBool(IsCoverageType);
    }
    if (OreTypeCount != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(OreTypeCount);
    }
    // Unrecognised fields captured while reading are written back unchanged, after the known ones.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must agree byte-for-byte with WriteTo, because callers size buffers from it; each tag here
  /// fits in one byte because every field number is below 16.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // A varint takes 1 to 5 bytes for non-negative values and 10 for negatives, for example Id =
      // 300 adds 1 + 2 = 3 and Id = -1 adds 1 + 10 = 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (BaseComplexLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BaseComplexLevel);
    }
    if (RequireComplexLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RequireComplexLevel);
    }
    if (RandSupplyCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandSupplyCount);
    }
    if (IsCoverageType != false) {
      // One tag byte plus one byte for the encoded true value.
      size += 1 + 1;
    }
    if (OreTypeCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OreTypeCount);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Copies only non-default fields of other, so with this.Id = 7 and other.Id = 0 the result keeps
  /// 7; merging cannot reset a field back to zero or false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(OrderGroupTypeConfig other) {
    // A null source is ignored rather than treated as an error.
    if (other == null) {
      return;
    }
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.BaseComplexLevel != 0) {
      BaseComplexLevel = other.BaseComplexLevel;
    }
    if (other.RequireComplexLevel != 0) {
      RequireComplexLevel = other.RequireComplexLevel;
    }
    if (other.RandSupplyCount != 0) {
      RandSupplyCount = other.RandSupplyCount;
    }
    if (other.IsCoverageType != false) {
      IsCoverageType = other.IsCoverageType;
    }
    if (other.OreTypeCount != 0) {
      OreTypeCount = other.OreTypeCount;
    }
    // Unknown fields from both sides are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0, which marks the end of the input; a field that appears
  /// twice keeps the last value read.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
    default:
      // Any tag not matched below, including a known field number sent with an unexpected wire
      // type, is stored as an unknown field so it is not lost on re-serialisation.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      break;
    // Tag 8 is field 1 as a varint.
    case 8: {
      Id = input.ReadInt32();
      break;
    }
    case 16: {
      BaseComplexLevel = input.ReadInt32();
      break;
    }
    case 24: {
      RequireComplexLevel = input.ReadInt32();
      break;
    }
    case 32: {
      RandSupplyCount = input.ReadInt32();
      break;
    }
    // Tag 40 is field 5; any non-zero varint reads as true.
    case 40: {
      IsCoverageType = input.ReadBool();
      break;
    }
    case 48: {
      OreTypeCount = input.ReadInt32();
      break;
    }
    }
    }
  }

  /// <summary>
  /// The factory gives each parse a fresh, empty instance, so parsed values never leak between
  /// calls.
  /// </summary>
  private static readonly pb::MessageParser<OrderGroupTypeConfig> _parser = new pb::MessageParser<OrderGroupTypeConfig>(() => new OrderGroupTypeConfig());
}

/// <summary>
/// Three int fields, sharing the same serialisation, equality and merge rules as the message above.
/// </summary>
public sealed class MantoOreProductConfig : pb::IMessage<MantoOreProductConfig>
{
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MantoOreProductConfig() {
  }

  /// <summary>
  /// Values are copied and unknown fields cloned, so the new instance can be merged into without
  /// changing other.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MantoOreProductConfig(MantoOreProductConfig other) : this() {
    mantoId_ = other.mantoId_;
    oreId_ = other.oreId_;
    count_ = other.count_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<MantoOreProductConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 ties this class to the second entry of the reflection type-info list; the two
    // positions have to stay in step.
    get { return global::OrderSectionConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  /// <summary>
  /// Returns an independent copy built by the copy constructor.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public MantoOreProductConfig Clone() {
    return new MantoOreProductConfig(this);
  }

  /// <summary>Field number for the "mantoId" field.</summary>
  public const int MantoIdFieldNumber = 1;
  /// <summary>
  /// Wire field 1, written with tag 8 when non-zero.
  /// </summary>
  private int mantoId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MantoId {
    get { return mantoId_; }
    set {
      mantoId_ = value;
    }
  }

  /// <summary>Field number for the "oreId" field.</summary>
  public const int OreIdFieldNumber = 2;
  private int oreId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OreId {
    get { return oreId_; }
    set {
      oreId_ = value;
    }
  }

  /// <summary>Field number for the "count" field.</summary>
  public const int CountFieldNumber = 3;
  /// <summary>
  /// Wire field 3, tag 24; a zero count is never serialised.
  /// </summary>
  private int count_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Count {
    get { return count_; }
    set {
      count_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as MantoOreProductConfig);
  }

  /// <summary>
  /// Reference checks come first, then the three fields, then unknown fields, any of which can make
  /// the result false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(MantoOreProductConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MantoId != other.MantoId) return false;
    if (OreId != other.OreId) return false;
    if (Count != other.Count) return false;
    // Unknown fields count too, so differing unrecognised data breaks equality even when all three
    // known fields match.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// A message with all three fields zero and no unknown fields hashes to 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (MantoId != 0) hash ^= MantoId.GetHashCode();
    if (OreId != 0) hash ^= OreId.GetHashCode();
    if (Count != 0) hash ^= Count.GetHashCode();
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
  /// Writes at most three tagged varints, for fields 1, 2 and 3, then any stored unknown fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (MantoId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(MantoId);
    }
    if (OreId != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(OreId);
    }
    // Tag 24 is (3 << 3) | 0 for field 3.
    if (Count != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Count);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Each present field adds one tag byte plus its varint length; an all-default message with no
  /// unknown fields sizes to 0.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (MantoId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MantoId);
    }
    if (OreId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OreId);
    }
    if (Count != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Non-zero fields of other overwrite this instance's; zero ones leave the current values in
  /// place.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(MantoOreProductConfig other) {
    if (other == null) {
      return;
    }
    if (other.MantoId != 0) {
      MantoId = other.MantoId;
    }
    if (other.OreId != 0) {
      OreId = other.OreId;
    }
    if (other.Count != 0) {
      Count = other.Count;
    }
    // Combines both unknown-field sets, leaving this one null when both inputs are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Called by Parser to fill a fresh instance; it can also be called on a populated one, where
  /// values read from the stream replace earlier ones.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
    default:
      // Preserves unrecognised fields for WriteTo to emit again.
      _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
      break;
    case 8: {
      MantoId = input.ReadInt32();
      break;
    }
    case 16: {
      OreId = input.ReadInt32();
      break;
    }
    case 24: {
      Count = input.ReadInt32();
      break;
    }
    }
    }
  }

  /// <summary>
  /// Supplies new, empty MantoOreProductConfig objects for the static Parser.
  /// </summary>
  private static readonly pb::MessageParser<MantoOreProductConfig> _parser = new pb::MessageParser<MantoOreProductConfig>(() => new MantoOreProductConfig());
}

#endregion


#endregion Designer generated code
