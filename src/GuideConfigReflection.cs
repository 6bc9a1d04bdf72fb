/*
 * Builds the protobuf file descriptor for the guide configuration messages once and exposes it
 * through Descriptor. The static constructor decodes a base64 string into the serialized
 * descriptor bytes. FromGeneratedCode then links that description to the CLR types
 * GuideTextConfig, GuideStepConfig, GuideConditionConfig, GuideTriggerConfig, GuideConfig and
 * GuideConfigRoot, along with their parsers and property names. Reflection-based features of the
 * protobuf library, such as JsonFormatter, read field information from the descriptor built here.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
/// <summary>Holder for reflection information generated from GuideConfig.proto</summary>
public static class GuideConfigReflection {

  #region Descriptor
  /// <summary>
  /// The runtime runs the static constructor before the first access, so callers always see the
  /// built descriptor.
  /// </summary>
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Assigned only in the static constructor.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// If decoding or building fails here, the type initializer throws, and every later use of this
  /// class fails too.
  /// </summary>
  static GuideConfigReflection() {
    // The concatenated base64 text is the serialized descriptor; FromBase64String throws
    // FormatException if the text is not valid base64.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChFHdWlkZUNvbmZpZy5wcm90byJdCg9HdWlkZVRleHRDb25maWcSEAoIbG9j",
          "YXRpb24YASABKAkSDAoEdGV4dBgCIAEoCRIUCgxzZWxlY3RlZFBhZ2UYAyAB",
          "KAkSFAoMYXV0b1NlbGVjdGVkGAQgASgIIokECg9HdWlkZVN0ZXBDb25maWcS",
          "CgoCaWQYASABKAUSFAoMaW5zdGFuY2VOYW1lGAIgASgJEhEKCWd1aWRlRGVz",
          "YxgDIAEoCRIbChNjdXJyZW50UmVzb3VyY2VOYW1lGAQgASgJEhgKEGdvdG9S",
          "ZXNvdXJjZU5hbWUYBSABKAkSEAoIdGV4dFR5cGUYBiABKAkSGgoSZ2VzdHVy",
          "ZXNUeXBlU3RyaW5nGAcgASgJEhMKC2hhZEdlc3R1cmVzGAggASgIEhEKCWhh",
          "ZEVmZmVjdBgJIAEoCBIgChhzdGVwQ29tcGxldGVOb3RpZmljYXRpb24YCiAB",
          "KAkSFQoNbm90Q2hlY2tQb3B1cBgLIAEoCBIUCgxuZWVkR3VpZGVFbmQYDCAB",
          "KAgSDAoEdGltZRgNIAEoAhITCgt0YWJOb2RlTmFtZRgOIAEoCRIiCgh0ZXh0",
          "TGlzdBgPIAMoCzIQLkd1aWRlVGV4dENvbmZpZxIRCglzaG93R3VpZGUYECAB",
          "KAgSEAoIcGFnZU5hbWUYESABKAkSDwoHdGFiTmFtZRgSIAEoCRIPCgdzdGFn",
          "ZUlkGBMgASgFEhAKCG5vdFRvdWNoGBQgASgIEhgKEGNvbnN1bWVGb29kQ291",
          "bnQYFSABKAUSEQoJaGlkZUFycm93GBYgASgIEhgKEGF1dG9Db2xsZWN0Q291",
          "bnQYFyABKAUiMgoUR3VpZGVDb25kaXRpb25Db25maWcSDAoEdHlwZRgBIAEo",
          "CRIMCgRsaXN0GAIgAygJIogEChJHdWlkZVRyaWdnZXJDb25maWcSDQoFbGlt",
          "aXQYASABKAUSKAoJY29uZGl0aW9uGAIgASgLMhUuR3VpZGVDb25kaXRpb25D",
          "b25maWcSDwoHdGFiTmFtZRgDIAEoCRIPCgdtYW50b0lkGAQgASgFEg0KBWxl",
          "dmVsGAUgASgFEgsKA2V4cBgGIAEoBRIPCgd0cmFkZUlkGAcgASgFEhAKCGd1",
          "aWRlSWRzGAggAygFEg8KB2d1aWRlSWQYCSABKAUSFwoPY293Ym95UGFja2Fn",
          "ZUlkGAogASgFEhEKCXVzZXJMZXZlbBgLIAEoBRIRCgljb21wbGV4SWQYDCAB",
          "KAUSDgoGZm9vZElkGA0gASgFEhQKDHJlc291cmNlTmFtZRgOIAEoCRIXCg9p",
          "ZGxlQ293Ym95Q291bnQYDyABKAUSDwoHc3RhZ2VJZBgQIAEoBRIRCgljaGFw",
          "dGVySWQYESABKAUSEAoIb3JlQ291bnQYEiABKAUSEQoJc2xvdEluZGV4GBMg",
          "ASgFEg4KBmlzRnJlZRgUIAEoCBIRCglmb29kQ291bnQYFSABKAUSFAoMY29s",
          "bGVjdENvaW5zGBYgASgFEhAKCHRhcmdldElkGBcgASgFEhMKC3NhdmVNYW50",
          "b0lkGBggASgFEiAKGG5ld2JpZUNvbXBsZXRlVHJhZGVDb3VudBgZIAEoBSKj",
          "AgoLR3VpZGVDb25maWcSCgoCaWQYASABKAUSDQoFb3JkZXIYAiABKAUSEQoJ",
          "Z3VpZGVOYW1lGAMgASgJEhkKEXRyaWdnZXJUb1NhdmVEYXRhGAQgASgIEhUK",
          "DWNvbXBsZXRlTGltaXQYBSABKAUSJAoHdHJpZ2dlchgGIAEoCzITLkd1aWRl",
          "VHJpZ2dlckNvbmZpZxIeCgRzdGVwGAcgAygLMhAuR3VpZGVTdGVwQ29uZmln",
          "Eg8KB2Rpc2NhcmQYCCABKAgSFAoMcmVsZXZhbmNlSWRzGAkgAygFEg8KB25v",
          "dFNhdmUYCiABKAgSHwoXY2hlY2tMYXN0U3RlcFRvU2F2ZURhdGEYCyABKAgS",
          "FQoNbm90Q29uc3RyYWludBgMIAEoCCKOAQoPR3VpZGVDb25maWdSb290EiwK",
          "BmNvbmZpZxgBIAMoCzIcLkd1aWRlQ29uZmlnUm9vdC5Db25maWdFbnRyeRIQ",
          "Cghpbml0RGF0YRgCIAMoCRo7CgtDb25maWdFbnRyeRILCgNrZXkYASABKAUS",
          "GwoFdmFsdWUYAiABKAsyDC5HdWlkZUNvbmZpZzoCOAFiBnByb3RvMw=="));
    // The empty array means this file imports no other descriptors. The outer type info stands for
    // the file and lists one entry per top-level message. The entries and their property-name
    // arrays are matched to the serialized messages and fields by position, so their order and
    // count must agree with that data. Only GuideConfigRoot passes a nested-type array, whose
    // single null slot marks a nested type that has no CLR class of its own.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::GuideTextConfig), global::GuideTextConfig.Parser, new[]{ "Location", "Text", "SelectedPage", "AutoSelected" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GuideStepConfig), global::GuideStepConfig.Parser, new[]{ "Id", "InstanceName", "GuideDesc", "CurrentResourceName", "GotoResourceName", "TextType", "GesturesTypeString", "HadGestures", "HadEffect", "StepCompleteNotification", "NotCheckPopup", "NeedGuideEnd", "Time", "TabNodeName", "TextList", "ShowGuide", "PageName", "TabName", "StageId", "NotTouch", "ConsumeFoodCount", "HideArrow", "AutoCollectCount" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GuideConditionConfig), global::GuideConditionConfig.Parser, new[]{ "Type", "List" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GuideTriggerConfig), global::GuideTriggerConfig.Parser, new[]{ "Limit", "Condition", "TabName", "MantoId", "Level", "Exp", "TradeId", "GuideIds", "GuideId", "CowboyPackageId", "UserLevel", "ComplexId", "FoodId", "ResourceName", "IdleCowboyCount", "StageId", "ChapterId", "OreCount", "SlotIndex", "IsFree", "FoodCount", "CollectCoins", "TargetId", "SaveMantoId", "NewbieCompleteTradeCount" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GuideConfig), global::GuideConfig.Parser, new[]{ "Id", "Order", "GuideName", "TriggerToSaveData", "CompleteLimit", "Trigger", "Step", "Discard", "RelevanceIds", "NotSave", "CheckLastStepToSaveData", "NotConstraint" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::GuideConfigRoot), global::GuideConfigRoot.Parser, new[]{ "Config", "InitData" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, })
        }));
  }
  #endregion

}
#endregion Designer generated code
