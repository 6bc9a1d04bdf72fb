/*
 * Builds, once per process, the protobuf file descriptor that describes every foreman
 * configuration message, and exposes it through one static property. The static constructor turns
 * an embedded base64 payload into bytes. It passes those bytes to FileDescriptor.FromGeneratedCode
 * along with a table that pairs each CLR message class with its parser and property names. Each
 * message class finds its own descriptor by position in this shared one: ForemanInitData reads
 * MessageTypes[0], and its nested SkillLevel reads NestedTypes[0] of that. The runtime runs the
 * static constructor before any static member is used, so the first access to any of these
 * descriptors builds the whole file.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
using System;

public static partial class ForemanConfigReflection {
    #region Descriptor
    /// <summary>
    /// Holds the single descriptor instance. It is assigned only in the static constructor and
    /// never replaced, so every message class that reaches it shares the same object.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Read-only entry point for the descriptor. Message classes index into its MessageTypes and
    /// NestedTypes lists by position, and those positions follow the order of entries in the type
    /// table below. If either side is reordered, a class receives another message's descriptor.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field with no null check because the static constructor has already set it. If
      // that constructor threw, every access here raises a TypeInitializationException instead.
      get { return descriptor; }
    }

    /// <summary>
    /// Runs once, before the first use of any static member, in two steps: decode the payload, then
    /// register it with its CLR types. A failure in either step, such as a malformed payload or a
    /// mismatch between the table and the descriptor, surfaces as a TypeInitializationException on
    /// every later use. That makes all message types that depend on this descriptor unusable.
    /// </summary>
    static ForemanConfigReflection() {
      // The string pieces are joined before decoding, so they form one base64 text, and the split
      // points between pieces have no effect as long as no characters are added or lost.
      // Convert.FromBase64String throws a FormatException if the length or characters are not
      // valid base64. The resulting bytes are a serialized protobuf file description and are
      // passed on unchanged.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(  "ChNGb3JlbWFuQ29uZmlnLnByb3RvIu8CCg9Gb3JlbWFuSW5pdERhdGESCgoC",
          "aWQYASABKAUSEAoIY29uZmlnSWQYAiABKAUSDwoHbWFudG9JZBgDIAEoBRIN",
          "CgVncmFkZRgEIAEoBRIMCgR0aWVyGAUgASgFEg0KBWxldmVsGAYgASgFEgsK",
          "A2V4cBgHIAEoBRISCgplZmZlY3RUaW1lGAggASgFEhAKCGNvb2xkb3duGAkg",
          "ASgFEhgKEHdlYXBvbkluc3RhbmNlSWQYCiABKAUSFwoPYXJtb3JJbnN0YW5j",
          "ZUlkGAsgASgFEjAKCHNraWxsSWRzGAwgAygLMh4uRm9yZW1hbkluaXREYXRh",
          "LlNraWxsSWRzRW50cnkaGwoKU2tpbGxMZXZlbBINCgVsZXZlbBgBIAEoBRpM",
          "Cg1Ta2lsbElkc0VudHJ5EgsKA2tleRgBIAEoBRIqCgV2YWx1ZRgCIAEoCzIb",
          "LkZvcmVtYW5Jbml0RGF0YS5Ta2lsbExldmVsOgI4ASI8ChJGb3JlbWFuU2tp",
          "bGxDb25maWcSFAoMZGVmYXVsdExldmVsGAEgASgFEhAKCG1heExldmVsGAIg",
          "ASgFIvcBCg1Gb3JlbWFuQ29uZmlnEgoKAmlkGAEgASgFEhQKDGRlZmF1bHRH",
          "cmFkZRgCIAEoBRIVCg1hY3RpdmVBYmlsaXR5GAMgASgFEhYKDnBhc3NpdmVB",
          "YmlsaXR5GAQgASgFEg8KB2hlYWRVcmwYBSABKAkSFAoMc2lwaG9uV2VpZ2h0",
          "GAYgASgFEioKBnNraWxscxgHIAMoCzIaLkZvcmVtYW5Db25maWcuU2tpbGxz",
          "RW50cnkaQgoLU2tpbGxzRW50cnkSCwoDa2V5GAEgASgFEiIKBXZhbHVlGAIg",
          "ASgLMhMuRm9yZW1hblNraWxsQ29uZmlnOgI4ASKpAQoZRm9yZW1hblNraWxs",
          "UmVmcmVzaENvbmZpZxIRCglmcmVlQ291bnQYASABKAUSFAoMaW5jcmVhc2VS",
          "YXRlGAIgASgCEjUKCHRpbWVDb3N0GAMgASgLMiMuRm9yZW1hblNraWxsUmVm",
          "cmVzaENvbmZpZy5UaW1lQ29zdBosCghUaW1lQ29zdBIMCgR0aW1lGAEgASgF",
          "EhIKCnRpbWVDb3N0SWQYAiABKAUiJQoRRm9yZW1hblRpZXJDb25maWcSEAoI",
          "bWF4TGV2ZWwYASABKAUitwEKEkZvcmVtYW5HcmFkZUNvbmZpZxINCgVncmFk",
          "ZRgBIAEoBRIQCghtYXhMZXZlbBgCIAEoBRIPCgdtYXhUaWVyGAMgASgFEi0K",
          "BXRpZXJzGAQgAygLMh4uRm9yZW1hbkdyYWRlQ29uZmlnLlRpZXJzRW50cnka",
          "QAoKVGllcnNFbnRyeRILCgNrZXkYASABKAUSIQoFdmFsdWUYAiABKAsyEi5G",
          "b3JlbWFuVGllckNvbmZpZzoCOAEiVgoZRm9yZW1hblVwZ3JhZGVHcmFkZUNv",
          "bmZpZxINCgVncmFkZRgBIAEoBRIaChJjb25zdW1lQ293Ym95Q291bnQYAiAB",
          "KAUSDgoGY29zdElkGAMgASgFIi4KHEZvcmVtYW5VcGdyYWRlVGllckNvc3RD",
          "b25maWcSDgoGY29zdElkGAEgASgFIsMBCiRGb3JlbWFuRGVmYXVsdEdyYWRl",
          "VXBncmFkZVRpZXJDb25maWcSDQoFZ3JhZGUYASABKAUSPwoFdGllcnMYAiAD",
          "KAsyMC5Gb3JlbWFuRGVmYXVsdEdyYWRlVXBncmFkZVRpZXJDb25maWcuVGll",
          "cnNFbnRyeRpLCgpUaWVyc0VudHJ5EgsKA2tleRgBIAEoBRIsCgV2YWx1ZRgC",
          "IAEoCzIdLkZvcmVtYW5VcGdyYWRlVGllckNvc3RDb25maWc6AjgBIr0BChhG",
          "b3JlbWFuVXBncmFkZVRpZXJDb25maWcSFAoMZGVmYXVsdEdyYWRlGAEgASgF",
          "EjUKBmdyYWRlcxgCIAMoCzIlLkZvcmVtYW5VcGdyYWRlVGllckNvbmZpZy5H",
          "cmFkZXNFbnRyeRpUCgtHcmFkZXNFbnRyeRILCgNrZXkYASABKAUSNAoFdmFs",
          "dWUYAiABKAsyJS5Gb3JlbWFuRGVmYXVsdEdyYWRlVXBncmFkZVRpZXJDb25m",
          "aWc6AjgBIi8KHUZvcmVtYW5VcGdyYWRlTGV2ZWxDb3N0Q29uZmlnEg4KBmNv",
          "c3RJZBgBIAEoBSKxAQoZRm9yZW1hblVwZ3JhZGVMZXZlbENvbmZpZxINCgVn",
          "cmFkZRgBIAEoBRI2CgZsZXZlbHMYAiADKAsyJi5Gb3JlbWFuVXBncmFkZUxl",
          "dmVsQ29uZmlnLkxldmVsc0VudHJ5Gk0KC0xldmVsc0VudHJ5EgsKA2tleRgB",
          "IAEoBRItCgV2YWx1ZRgCIAEoCzIeLkZvcmVtYW5VcGdyYWRlTGV2ZWxDb3N0",
          "Q29uZmlnOgI4ASJMCh5Gb3JlbWFuQ29uc3VtZUNvd2JveUNvc3RDb25maWcS",
          "GgoSY29uc3VtZUNvd2JveUdyYWRlGAEgASgFEg4KBmNvc3RJZBgCIAEoBSLM",
          "AQoaRm9yZW1hbkNvbnN1bWVDb3dib3lDb25maWcSDQoFZ3JhZGUYASABKAUS",
          "RwoOY29uc3VtZUNvd2JveXMYAiADKAsyLy5Gb3JlbWFuQ29uc3VtZUNvd2Jv",
          "eUNvbmZpZy5Db25zdW1lQ293Ym95c0VudHJ5GlYKE0NvbnN1bWVDb3dib3lz",
          "RW50cnkSCwoDa2V5GAEgASgFEi4KBXZhbHVlGAIgASgLMh8uRm9yZW1hbkNv",
          "bnN1bWVDb3dib3lDb3N0Q29uZmlnOgI4ASIuChxGb3JlbWFuQ29uc3VtZUZv",
          "b2RDb3N0Q29uZmlnEg4KBmNvc3RJZBgBIAEoBSKrAQoYRm9yZW1hbkNvbnN1",
          "bWVGb29kQ29uZmlnEg0KBWdyYWRlGAEgASgFEjMKBWZvb2RzGAIgAygLMiQu",
          "Rm9yZW1hbkNvbnN1bWVGb29kQ29uZmlnLkZvb2RzRW50cnkaSwoKRm9vZHNF",
          "bnRyeRILCgNrZXkYASABKAUSLAoFdmFsdWUYAiABKAsyHS5Gb3JlbWFuQ29u",
          "c3VtZUZvb2RDb3N0Q29uZmlnOgI4ASIrChxGb3JlbWFuVXBncmFkZUV4cExl",
          "dmVsQ29uZmlnEgsKA2V4cBgBIAEoBSKsAQoXRm9yZW1hblVwZ3JhZGVFeHBD",
          "b25maWcSDQoFZ3JhZGUYASABKAUSNAoGbGV2ZWxzGAIgAygLMiQuRm9yZW1h",
          "blVwZ3JhZGVFeHBDb25maWcuTGV2ZWxzRW50cnkaTAoLTGV2ZWxzRW50cnkS",
          "CwoDa2V5GAEgASgFEiwKBXZhbHVlGAIgASgLMh0uRm9yZW1hblVwZ3JhZGVF",
          "eHBMZXZlbENvbmZpZzoCOAEiKwocRm9yZW1hblByb3ZpZGVFeHBMZXZlbENv",
          "bmZpZxILCgNleHAYASABKAUirAEKF0ZvcmVtYW5Qcm92aWRlRXhwQ29uZmln",
          "Eg0KBWdyYWRlGAEgASgFEjQKBmxldmVscxgCIAMoCzIkLkZvcmVtYW5Qcm92",
          "aWRlRXhwQ29uZmlnLkxldmVsc0VudHJ5GkwKC0xldmVsc0VudHJ5EgsKA2tl",
          "eRgBIAEoBRIsCgV2YWx1ZRgCIAEoCzIdLkZvcmVtYW5Qcm92aWRlRXhwTGV2",
          "ZWxDb25maWc6AjgBIj8KG0ZvcmVtYW5TcGVlZFJhdGVMZXZlbENvbmZpZxIN",
          "CgVzcGVlZBgBIAEoAhIRCglnb2xkU3BlZWQYAiABKAIiqQEKFkZvcmVtYW5T",
          "cGVlZFJhdGVDb25maWcSDQoFZ3JhZGUYASABKAUSMwoGbGV2ZWxzGAIgAygL",
          "MiMuRm9yZW1hblNwZWVkUmF0ZUNvbmZpZy5MZXZlbHNFbnRyeRpLCgtMZXZl",
          "bHNFbnRyeRILCgNrZXkYASABKAUSKwoFdmFsdWUYAiABKAsyHC5Gb3JlbWFu",
          "U3BlZWRSYXRlTGV2ZWxDb25maWc6AjgBIj0KGUJvcm5HcmFkZVByb2R1Y3Rp",
          "b25Db25maWcSDQoFZ3JhZGUYASABKAUSEQoJZ29sZFNwZWVkGAIgASgCIkIK",
          "G0ZvcmVtYW5CYXNlUHJvZHVjdGlvbkNvbmZpZxIQCghjb25maWdJZBgBIAEo",
          "BRIRCglnb2xkU3BlZWQYAiABKAIiZAobRm9yZW1hbkF0dHJpYnV0ZUxldmVs",
          "Q29uZmlnEg4KBmRhbWFnZRgBIAEoBRIOCgZoZWFsdGgYAiABKAUSEwoLYnVs",
          "bGV0Q291bnQYAyABKAUSEAoIZmlsbFRpbWUYBCABKAIisAEKGkZvcmVtYW5B",
          "dHRyaWJ1dGVUaWVyQ29uZmlnEgwKBHRpZXIYASABKAUSNwoGbGV2ZWxzGAIg",
          "AygLMicuRm9yZW1hbkF0dHJpYnV0ZVRpZXJDb25maWcuTGV2ZWxzRW50cnka",
          "SwoLTGV2ZWxzRW50cnkSCwoDa2V5GAEgASgFEisKBXZhbHVlGAIgASgLMhwu",
          "Rm9yZW1hbkF0dHJpYnV0ZUxldmVsQ29uZmlnOgI4ASKvAQobRm9yZW1hbkF0",
          "dHJpYnV0ZUdyYWRlQ29uZmlnEg0KBWdyYWRlGAEgASgFEjYKBXRpZXJzGAIg",
          "AygLMicuRm9yZW1hbkF0dHJpYnV0ZUdyYWRlQ29uZmlnLlRpZXJzRW50cnka",
          "SQoKVGllcnNFbnRyeRILCgNrZXkYASABKAUSKgoFdmFsdWUYAiABKAsyGy5G",
          "b3JlbWFuQXR0cmlidXRlVGllckNvbmZpZzoCOAEirAEKFkZvcmVtYW5BdHRy",
          "aWJ1dGVDb25maWcSEAoIY29uZmlnSWQYASABKAUSMwoGZ3JhZGVzGAIgAygL",
          "MiMuRm9yZW1hbkF0dHJpYnV0ZUNvbmZpZy5HcmFkZXNFbnRyeRpLCgtHcmFk",
          "ZXNFbnRyeRILCgNrZXkYASABKAUSKwoFdmFsdWUYAiABKAsyHC5Gb3JlbWFu",
          "QXR0cmlidXRlR3JhZGVDb25maWc6AjgBInAKGEJvcm5HcmFkZUF0dHJpYnV0",
          "ZUNvbmZpZxINCgVncmFkZRgBIAEoBRIOCgZkYW1hZ2UYAiABKAISDgoGaGVh",
          "bHRoGAMgASgCEhMKC2J1bGxldENvdW50GAQgASgCEhAKCGZpbGxUaW1lGAUg",
          "ASgCInUKGkZvcmVtYW5CYXNlQXR0cmlidXRlQ29uZmlnEhAKCGNvbmZpZ0lk",
          "GAEgASgFEg4KBmRhbWFnZRgCIAEoAhIOCgZoZWFsdGgYAyABKAISEwoLYnVs",
          "bGV0Q291bnQYBCABKAISEAoIZmlsbFRpbWUYBSABKAIiuhIKE0ZvcmVtYW5H",
          "cm93dGhDb25maWcSFQoNb3B0aW9uYWxDb3VudBgBIAEoBRIQCghtYXhHcmFk",
          "ZRgCIAEoBRIXCg9wb3dlckRhbWFnZVJhdGUYAyABKAISFwoPcG93ZXJIZWFs",
          "dGhSYXRlGAQgASgCEjoKC2dyYWRlQ29uZmlnGAUgAygLMiUuRm9yZW1hbkdy",
          "b3d0aENvbmZpZy5HcmFkZUNvbmZpZ0VudHJ5EkgKEnVwZ3JhZGVHcmFkZUNv",
          "bmZpZxgGIAMoCzIsLkZvcmVtYW5Hcm93dGhDb25maWcuVXBncmFkZUdyYWRl",
          "Q29uZmlnRW50cnkSRgoRdXBncmFkZVRpZXJDb25maWcYByADKAsyKy5Gb3Jl",
          "bWFuR3Jvd3RoQ29uZmlnLlVwZ3JhZGVUaWVyQ29uZmlnRW50cnkSSAoSdXBn",
          "cmFkZUxldmVsQ29uZmlnGAggAygLMiwuRm9yZW1hbkdyb3d0aENvbmZpZy5V",
          "cGdyYWRlTGV2ZWxDb25maWdFbnRyeRJKChNjb25zdW1lQ293Ym95Q29uZmln",
          "GAkgAygLMi0uRm9yZW1hbkdyb3d0aENvbmZpZy5Db25zdW1lQ293Ym95Q29u",
          "ZmlnRW50cnkSRgoRY29uc3VtZUZvb2RDb25maWcYCiADKAsyKy5Gb3JlbWFu",
          "R3Jvd3RoQ29uZmlnLkNvbnN1bWVGb29kQ29uZmlnRW50cnkSRAoQdXBncmFk",
          "ZUV4cENvbmZpZxgLIAMoCzIqLkZvcmVtYW5Hcm93dGhDb25maWcuVXBncmFk",
          "ZUV4cENvbmZpZ0VudHJ5EkQKEHByb3ZpZGVFeHBDb25maWcYDCADKAsyKi5G",
          "b3JlbWFuR3Jvd3RoQ29uZmlnLlByb3ZpZGVFeHBDb25maWdFbnRyeRJCCg9z",
          "cGVlZFJhdGVDb25maWcYDSADKAsyKS5Gb3JlbWFuR3Jvd3RoQ29uZmlnLlNw",
          "ZWVkUmF0ZUNvbmZpZ0VudHJ5ElYKGWJvcm5HcmFkZVByb2R1Y3Rpb25Db25m",
          "aWcYDiADKAsyMy5Gb3JlbWFuR3Jvd3RoQ29uZmlnLkJvcm5HcmFkZVByb2R1",
          "Y3Rpb25Db25maWdFbnRyeRJSChdmb3JlbWFuUHJvZHVjdGlvbkNvbmZpZxgP",
          "IAMoCzIxLkZvcmVtYW5Hcm93dGhDb25maWcuRm9yZW1hblByb2R1Y3Rpb25D",
          "b25maWdFbnRyeRJCCg9hdHRyaWJ1dGVDb25maWcYECADKAsyKS5Gb3JlbWFu",
          "R3Jvd3RoQ29uZmlnLkF0dHJpYnV0ZUNvbmZpZ0VudHJ5ElQKGGJvcm5HcmFk",
          "ZUF0dHJpYnV0ZUNvbmZpZxgRIAMoCzIyLkZvcmVtYW5Hcm93dGhDb25maWcu",
          "Qm9ybkdyYWRlQXR0cmlidXRlQ29uZmlnRW50cnkSUAoWZm9yZW1hbkF0dHJp",
          "YnV0ZUNvbmZpZxgSIAMoCzIwLkZvcmVtYW5Hcm93dGhDb25maWcuRm9yZW1h",
          "bkF0dHJpYnV0ZUNvbmZpZ0VudHJ5GkcKEEdyYWRlQ29uZmlnRW50cnkSCwoD",
          "a2V5GAEgASgFEiIKBXZhbHVlGAIgASgLMhMuRm9yZW1hbkdyYWRlQ29uZmln",
          "OgI4ARpVChdVcGdyYWRlR3JhZGVDb25maWdFbnRyeRILCgNrZXkYASABKAUS",
          "KQoFdmFsdWUYAiABKAsyGi5Gb3JlbWFuVXBncmFkZUdyYWRlQ29uZmlnOgI4",
          "ARpTChZVcGdyYWRlVGllckNvbmZpZ0VudHJ5EgsKA2tleRgBIAEoBRIoCgV2",
          "YWx1ZRgCIAEoCzIZLkZvcmVtYW5VcGdyYWRlVGllckNvbmZpZzoCOAEaVQoX",
          "VXBncmFkZUxldmVsQ29uZmlnRW50cnkSCwoDa2V5GAEgASgFEikKBXZhbHVl",
          "GAIgASgLMhouRm9yZW1hblVwZ3JhZGVMZXZlbENvbmZpZzoCOAEaVwoYQ29u",
          "c3VtZUNvd2JveUNvbmZpZ0VudHJ5EgsKA2tleRgBIAEoBRIqCgV2YWx1ZRgC",
          "IAEoCzIbLkZvcmVtYW5Db25zdW1lQ293Ym95Q29uZmlnOgI4ARpTChZDb25z",
          "dW1lRm9vZENvbmZpZ0VudHJ5EgsKA2tleRgBIAEoBRIoCgV2YWx1ZRgCIAEo",
          "CzIZLkZvcmVtYW5Db25zdW1lRm9vZENvbmZpZzoCOAEaUQoVVXBncmFkZUV4",
          "cENvbmZpZ0VudHJ5EgsKA2tleRgBIAEoBRInCgV2YWx1ZRgCIAEoCzIYLkZv",
          "cmVtYW5VcGdyYWRlRXhwQ29uZmlnOgI4ARpRChVQcm92aWRlRXhwQ29uZmln",
          "RW50cnkSCwoDa2V5GAEgASgFEicKBXZhbHVlGAIgASgLMhguRm9yZW1hblBy",
          "b3ZpZGVFeHBDb25maWc6AjgBGk8KFFNwZWVkUmF0ZUNvbmZpZ0VudHJ5EgsK",
          "A2tleRgBIAEoBRImCgV2YWx1ZRgCIAEoCzIXLkZvcmVtYW5TcGVlZFJhdGVD",
          "b25maWc6AjgBGlwKHkJvcm5HcmFkZVByb2R1Y3Rpb25Db25maWdFbnRyeRIL",
          "CgNrZXkYASABKAUSKQoFdmFsdWUYAiABKAsyGi5Cb3JuR3JhZGVQcm9kdWN0",
          "aW9uQ29uZmlnOgI4ARpcChxGb3JlbWFuUHJvZHVjdGlvbkNvbmZpZ0VudHJ5",
          "EgsKA2tleRgBIAEoBRIrCgV2YWx1ZRgCIAEoCzIcLkZvcmVtYW5CYXNlUHJv",
          "ZHVjdGlvbkNvbmZpZzoCOAEaTwoUQXR0cmlidXRlQ29uZmlnRW50cnkSCwoD",
          "a2V5GAEgASgFEiYKBXZhbHVlGAIgASgLMhcuRm9yZW1hbkF0dHJpYnV0ZUNv",
          "bmZpZzoCOAEaWgodQm9ybkdyYWRlQXR0cmlidXRlQ29uZmlnRW50cnkSCwoD",
          "a2V5GAEgASgFEigKBXZhbHVlGAIgASgLMhkuQm9ybkdyYWRlQXR0cmlidXRl",
          "Q29uZmlnOgI4ARpaChtGb3JlbWFuQXR0cmlidXRlQ29uZmlnRW50cnkSCwoD",
          "a2V5GAEgASgFEioKBXZhbHVlGAIgASgLMhsuRm9yZW1hbkJhc2VBdHRyaWJ1",
          "dGVDb25maWc6AjgBIsADChFGb3JlbWFuQ29uZmlnUm9vdBItCghpbml0RGF0",
          "YRgBIAEoCzIbLkZvcmVtYW5Db25maWdSb290LkluaXREYXRhEi4KBmNvbmZp",
          "ZxgCIAMoCzIeLkZvcmVtYW5Db25maWdSb290LkNvbmZpZ0VudHJ5EjYKEnNr",
          "aWxsUmVmcmVzaENvbmZpZxgDIAEoCzIaLkZvcmVtYW5Ta2lsbFJlZnJlc2hD",
          "b25maWcSKgoMZ3Jvd3RoQ29uZmlnGAQgASgLMhQuRm9yZW1hbkdyb3d0aENv",
          "bmZpZxqoAQoISW5pdERhdGESDQoFbWF4SWQYASABKAUSGQoRc2tpbGxSZWZy",
          "ZXNoQ291bnQYAiABKAUSMwoEbWFpbhgDIAMoCzIlLkZvcmVtYW5Db25maWdS",
          "b290LkluaXREYXRhLk1haW5FbnRyeRo9CglNYWluRW50cnkSCwoDa2V5GAEg",
          "ASgFEh8KBXZhbHVlGAIgASgLMhAuRm9yZW1hbkluaXREYXRhOgI4ARo9CgtD",
          "b25maWdFbnRyeRILCgNrZXkYASABKAUSHQoFdmFsdWUYAiABKAsyDi5Gb3Jl",
          "bWFuQ29uZmlnOgI4AWIGcHJvdG8z"));
      // FromGeneratedCode parses the bytes and resolves them against the dependency array, which
      // is empty, so the schema imports nothing. It then links each message to a
      // GeneratedClrTypeInfo entry by position. Each entry gives the CLR type, its static Parser
      // and property names in field order; for example, ForemanInitData lists twelve names, Id
      // through SkillIds, matching fields 1 to 12. The two nulls after the names mean no oneofs
      // and no nested enums. In the trailing nested-type arrays, null marks a nested type with no
      // class of its own, such as the entry after SkillLevel.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanInitData), global::ForemanInitData.Parser, new[]{ "Id", "ConfigId", "MantoId", "Grade", "Tier", "Level", "Exp", "EffectTime", "Cooldown", "WeaponInstanceId", "ArmorInstanceId", "SkillIds" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::ForemanInitData.Types.SkillLevel), global::ForemanInitData.Types.SkillLevel.Parser, new[]{ "Level" }, null, null, null), null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanSkillConfig), global::ForemanSkillConfig.Parser, new[]{ "DefaultLevel", "MaxLevel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConfig), global::ForemanConfig.Parser, new[]{ "Id", "DefaultGrade", "ActiveAbility", "PassiveAbility", "HeadUrl", "SiphonWeight", "Skills" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanSkillRefreshConfig), global::ForemanSkillRefreshConfig.Parser, new[]{ "FreeCount", "IncreaseRate", "TimeCost" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::ForemanSkillRefreshConfig.Types.TimeCost), global::ForemanSkillRefreshConfig.Types.TimeCost.Parser, new[]{ "Time", "TimeCostId" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanTierConfig), global::ForemanTierConfig.Parser, new[]{ "MaxLevel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanGradeConfig), global::ForemanGradeConfig.Parser, new[]{ "Grade", "MaxLevel", "MaxTier", "Tiers" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeGradeConfig), global::ForemanUpgradeGradeConfig.Parser, new[]{ "Grade", "ConsumeCowboyCount", "CostId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeTierCostConfig), global::ForemanUpgradeTierCostConfig.Parser, new[]{ "CostId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanDefaultGradeUpgradeTierConfig), global::ForemanDefaultGradeUpgradeTierConfig.Parser, new[]{ "Grade", "Tiers" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeTierConfig), global::ForemanUpgradeTierConfig.Parser, new[]{ "DefaultGrade", "Grades" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeLevelCostConfig), global::ForemanUpgradeLevelCostConfig.Parser, new[]{ "CostId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeLevelConfig), global::ForemanUpgradeLevelConfig.Parser, new[]{ "Grade", "Levels" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConsumeCowboyCostConfig), global::ForemanConsumeCowboyCostConfig.Parser, new[]{ "ConsumeCowboyGrade", "CostId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConsumeCowboyConfig), global::ForemanConsumeCowboyConfig.Parser, new[]{ "Grade", "ConsumeCowboys" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConsumeFoodCostConfig), global::ForemanConsumeFoodCostConfig.Parser, new[]{ "CostId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConsumeFoodConfig), global::ForemanConsumeFoodConfig.Parser, new[]{ "Grade", "Foods" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeExpLevelConfig), global::ForemanUpgradeExpLevelConfig.Parser, new[]{ "Exp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanUpgradeExpConfig), global::ForemanUpgradeExpConfig.Parser, new[]{ "Grade", "Levels" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanProvideExpLevelConfig), global::ForemanProvideExpLevelConfig.Parser, new[]{ "Exp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanProvideExpConfig), global::ForemanProvideExpConfig.Parser, new[]{ "Grade", "Levels" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanSpeedRateLevelConfig), global::ForemanSpeedRateLevelConfig.Parser, new[]{ "Speed", "GoldSpeed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanSpeedRateConfig), global::ForemanSpeedRateConfig.Parser, new[]{ "Grade", "Levels" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::BornGradeProductionConfig), global::BornGradeProductionConfig.Parser, new[]{ "Grade", "GoldSpeed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanBaseProductionConfig), global::ForemanBaseProductionConfig.Parser, new[]{ "ConfigId", "GoldSpeed" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanAttributeLevelConfig), global::ForemanAttributeLevelConfig.Parser, new[]{ "Damage", "Health", "BulletCount", "FillTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanAttributeTierConfig), global::ForemanAttributeTierConfig.Parser, new[]{ "Tier", "Levels" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanAttributeGradeConfig), global::ForemanAttributeGradeConfig.Parser, new[]{ "Grade", "Tiers" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanAttributeConfig), global::ForemanAttributeConfig.Parser, new[]{ "ConfigId", "Grades" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::BornGradeAttributeConfig), global::BornGradeAttributeConfig.Parser, new[]{ "Grade", "Damage", "Health", "BulletCount", "FillTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanBaseAttributeConfig), global::ForemanBaseAttributeConfig.Parser, new[]{ "ConfigId", "Damage", "Health", "BulletCount", "FillTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanGrowthConfig), global::ForemanGrowthConfig.Parser, new[]{ "OptionalCount", "MaxGrade", "PowerDamageRate", "PowerHealthRate", "GradeConfig", "UpgradeGradeConfig", "UpgradeTierConfig", "UpgradeLevelConfig", "ConsumeCowboyConfig", "ConsumeFoodConfig", "UpgradeExpConfig", "ProvideExpConfig", "SpeedRateConfig", "BornGradeProductionConfig", "ForemanProductionConfig", "AttributeConfig", "BornGradeAttributeConfig", "ForemanAttributeConfig" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, null, null, null, null, null, null, null, null, null, null, null, null, null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConfigRoot), global::ForemanConfigRoot.Parser, new[]{ "InitData", "Config", "SkillRefreshConfig", "GrowthConfig" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::ForemanConfigRoot.Types.InitData), global::ForemanConfigRoot.Types.InitData.Parser, new[]{ "MaxId", "SkillRefreshCount", "Main" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }), null, })
          }));
    }
    #endregion
}
#endregion Designer generated code
