#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// 联盟权限配置表对应数值
/// </summary>
public sealed partial class AllianceAuthorityIdsConfig : pb::IMessage<AllianceAuthorityIdsConfig> {
  /// <summary>
  /// Each parse through Parser starts from a fresh empty instance built by this lambda, so parsed
  /// objects never share state.
  /// </summary>
  private static readonly pb::MessageParser<AllianceAuthorityIdsConfig> _parser = new pb::MessageParser<AllianceAuthorityIdsConfig>(() => new AllianceAuthorityIdsConfig());
  /// <summary>
  /// Holds fields whose tags this class does not recognise. It stays null until MergeFrom meets
  /// one, which is why every use below either checks for null or passes it to UnknownFieldSet
  /// helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceAuthorityIdsConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceAuthorityIdsConfig(AllianceAuthorityIdsConfig other) : this() {
    // All fourteen fields are int32 values, so plain assignment makes the copy fully independent
    // of the source; only the unknown-field set needs an explicit Clone.
    settings_ = other.settings_;
    email_ = other.email_;
    chat_ = other.chat_;
    promoteToLeader_ = other.promoteToLeader_;
    demoteToMember_ = other.demoteToMember_;
    startTrade_ = other.startTrade_;
    demoteToMayor_ = other.demoteToMayor_;
    processApplication_ = other.processApplication_;
    kickCoLeader_ = other.kickCoLeader_;
    promoteToCoLeader_ = other.promoteToCoLeader_;
    kickMember_ = other.kickMember_;
    kickMayer_ = other.kickMayer_;
    promoteToMayor_ = other.promoteToMayor_;
    viewApplication_ = other.viewApplication_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AllianceAuthorityIdsConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 1 selects this message by its position in AllianceConfigReflection's message list, so
    // it has to match the order there.
    get { return global::AllianceConfigReflection.Descriptor.MessageTypes[1]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceAuthorityIdsConfig Clone() {
    // Clone goes through the copy constructor, so the unknown fields are cloned as well.
    return new AllianceAuthorityIdsConfig(this);
  }

  /// <summary>Field number for the "Settings" field.</summary>
  public const int SettingsFieldNumber = 1;
  private int settings_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Settings {
    get { return settings_; }
    set {
      // The setter stores any value, negatives included, with no range check. Zero doubles as "not
      // set": WriteTo skips it and MergeFrom(other) never copies it.
      settings_ = value;
    }
  }

  /// <summary>Field number for the "Email" field.</summary>
  public const int EmailFieldNumber = 2;
  private int email_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Email {
    get { return email_; }
    set {
      email_ = value;
    }
  }

  /// <summary>Field number for the "Chat" field.</summary>
  public const int ChatFieldNumber = 3;
  private int chat_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Chat {
    get { return chat_; }
    set {
      chat_ = value;
    }
  }

  /// <summary>Field number for the "PromoteToLeader" field.</summary>
  public const int PromoteToLeaderFieldNumber = 4;
  private int promoteToLeader_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PromoteToLeader {
    get { return promoteToLeader_; }
    set {
      promoteToLeader_ = value;
    }
  }

  /// <summary>Field number for the "DemoteToMember" field.</summary>
  public const int DemoteToMemberFieldNumber = 5;
  private int demoteToMember_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DemoteToMember {
    get { return demoteToMember_; }
    set {
      demoteToMember_ = value;
    }
  }

  /// <summary>Field number for the "StartTrade" field.</summary>
  public const int StartTradeFieldNumber = 6;
  private int startTrade_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int StartTrade {
    get { return startTrade_; }
    set {
      startTrade_ = value;
    }
  }

  /// <summary>Field number for the "DemoteToMayor" field.</summary>
  public const int DemoteToMayorFieldNumber = 7;
  private int demoteToMayor_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int DemoteToMayor {
    get { return demoteToMayor_; }
    set {
      demoteToMayor_ = value;
    }
  }

  /// <summary>Field number for the "ProcessApplication" field.</summary>
  public const int ProcessApplicationFieldNumber = 8;
  private int processApplication_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ProcessApplication {
    get { return processApplication_; }
    set {
      processApplication_ = value;
    }
  }

  /// <summary>Field number for the "KickCoLeader" field.</summary>
  public const int KickCoLeaderFieldNumber = 9;
  private int kickCoLeader_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int KickCoLeader {
    get { return kickCoLeader_; }
    set {
      kickCoLeader_ = value;
    }
  }

  /// <summary>Field number for the "PromoteToCoLeader" field.</summary>
  public const int PromoteToCoLeaderFieldNumber = 10;
  private int promoteToCoLeader_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PromoteToCoLeader {
    get { return promoteToCoLeader_; }
    set {
      promoteToCoLeader_ = value;
    }
  }

  /// <summary>Field number for the "KickMember" field.</summary>
  public const int KickMemberFieldNumber = 11;
  private int kickMember_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int KickMember {
    get { return kickMember_; }
    set {
      kickMember_ = value;
    }
  }

  /// <summary>Field number for the "KickMayer" field.</summary>
  public const int KickMayerFieldNumber = 12;
  private int kickMayer_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int KickMayer {
    get { return kickMayer_; }
    set {
      kickMayer_ = value;
    }
  }

  /// <summary>Field number for the "PromoteToMayor" field.</summary>
  public const int PromoteToMayorFieldNumber = 13;
  private int promoteToMayor_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PromoteToMayor {
    get { return promoteToMayor_; }
    set {
      promoteToMayor_ = value;
    }
  }

  /// <summary>Field number for the "ViewApplication" field.</summary>
  public const int ViewApplicationFieldNumber = 14;
  private int viewApplication_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ViewApplication {
    get { return viewApplication_; }
    set {
      viewApplication_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The "as" cast yields null for any other type, and the typed Equals returns false for null,
    // so comparing against a different message type simply gives false.
    return Equals(other as AllianceAuthorityIdsConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AllianceAuthorityIdsConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in field-number order and the first mismatch ends the check. Two
    // messages that differ only in unknown fields are still unequal because of the final step.
    if (Settings != other.Settings) return false;
    if (Email != other.Email) return false;
    if (Chat != other.Chat) return false;
    if (PromoteToLeader != other.PromoteToLeader) return false;
    if (DemoteToMember != other.DemoteToMember) return false;
    if (StartTrade != other.StartTrade) return false;
    if (DemoteToMayor != other.DemoteToMayor) return false;
    if (ProcessApplication != other.ProcessApplication) return false;
    if (KickCoLeader != other.KickCoLeader) return false;
    if (PromoteToCoLeader != other.PromoteToCoLeader) return false;
    if (KickMember != other.KickMember) return false;
    if (KickMayer != other.KickMayer) return false;
    if (PromoteToMayor != other.PromoteToMayor) return false;
    if (ViewApplication != other.ViewApplication) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts from 1 and XORs in each nonzero field, skipping zeros just as the wire format does.
    // XOR cancels equal values: Settings=5 with Email=5 leaves the hash at 1, the same as an empty
    // message, and only Equals tells the two apart.
    int hash = 1;
    if (Settings != 0) hash ^= Settings.GetHashCode();
    if (Email != 0) hash ^= Email.GetHashCode();
    if (Chat != 0) hash ^= Chat.GetHashCode();
    if (PromoteToLeader != 0) hash ^= PromoteToLeader.GetHashCode();
    if (DemoteToMember != 0) hash ^= DemoteToMember.GetHashCode();
    if (StartTrade != 0) hash ^= StartTrade.GetHashCode();
    if (DemoteToMayor != 0) hash ^= DemoteToMayor.GetHashCode();
    if (ProcessApplication != 0) hash ^= ProcessApplication.GetHashCode();
    if (KickCoLeader != 0) hash ^= KickCoLeader.GetHashCode();
    if (PromoteToCoLeader != 0) hash ^= PromoteToCoLeader.GetHashCode();
    if (KickMember != 0) hash ^= KickMember.GetHashCode();
    if (KickMayer != 0) hash ^= KickMayer.GetHashCode();
    if (PromoteToMayor != 0) hash ^= PromoteToMayor.GetHashCode();
    if (ViewApplication != 0) hash ^= ViewApplication.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON text for logs and debugging; this is not the binary wire form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Each tag is (field number << 3) | wire type 0 for a varint. Settings, field 1, gives 8, and
    // ViewApplication, field 14, gives 14 * 8 = 112. Fields go out in ascending field-number
    // order, and zero values are skipped entirely.
    if (Settings != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Settings);
    }
    if (Email != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Email);
    }
    if (Chat != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Chat);
    }
    if (PromoteToLeader != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(PromoteToLeader);
    }
    if (DemoteToMember != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(DemoteToMember);
    }
    if (StartTrade != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(StartTrade);
    }
    if (DemoteToMayor != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(DemoteToMayor);
    }
    if (ProcessApplication != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(ProcessApplication);
    }
    if (KickCoLeader != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(KickCoLeader);
    }
    if (PromoteToCoLeader != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(PromoteToCoLeader);
    }
    if (KickMember != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(KickMember);
    }
    if (KickMayer != 0) {
      output.WriteRawTag(96);
      output.WriteInt32(KickMayer);
    }
    if (PromoteToMayor != 0) {
      output.WriteRawTag(104);
      output.WriteInt32(PromoteToMayor);
    }
    if (ViewApplication != 0) {
      output.WriteRawTag(112);
      output.WriteInt32(ViewApplication);
    }
    // Unknown fields are appended after the known ones, so data this class could not interpret
    // survives a read-then-write round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Every tag in this class is below 128 and so takes one byte, hence the "1 +". For example,
    // Settings=300 adds 1 + 2 = 3 bytes, while Settings=-1 adds 1 + 10 = 11 because a negative
    // int32 is sign-extended to a ten-byte varint. Keep this method in step with WriteTo, since
    // length-prefixed output depends on the two agreeing.
    int size = 0;
    if (Settings != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Settings);
    }
    if (Email != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Email);
    }
    if (Chat != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Chat);
    }
    if (PromoteToLeader != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PromoteToLeader);
    }
    if (DemoteToMember != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DemoteToMember);
    }
    if (StartTrade != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(StartTrade);
    }
    if (DemoteToMayor != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DemoteToMayor);
    }
    if (ProcessApplication != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProcessApplication);
    }
    if (KickCoLeader != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(KickCoLeader);
    }
    if (PromoteToCoLeader != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PromoteToCoLeader);
    }
    if (KickMember != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(KickMember);
    }
    if (KickMayer != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(KickMayer);
    }
    if (PromoteToMayor != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PromoteToMayor);
    }
    if (ViewApplication != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ViewApplication);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AllianceAuthorityIdsConfig other) {
    // Merging null does nothing.
    if (other == null) {
      return;
    }
    // Only nonzero values overwrite, so a merge can never reset a field to zero: merging {Chat=0}
    // into {Chat=7} leaves 7. To clear a field, assign the property directly.
    if (other.Settings != 0) {
      Settings = other.Settings;
    }
    if (other.Email != 0) {
      Email = other.Email;
    }
    if (other.Chat != 0) {
      Chat = other.Chat;
    }
    if (other.PromoteToLeader != 0) {
      PromoteToLeader = other.PromoteToLeader;
    }
    if (other.DemoteToMember != 0) {
      DemoteToMember = other.DemoteToMember;
    }
    if (other.StartTrade != 0) {
      StartTrade = other.StartTrade;
    }
    if (other.DemoteToMayor != 0) {
      DemoteToMayor = other.DemoteToMayor;
    }
    if (other.ProcessApplication != 0) {
      ProcessApplication = other.ProcessApplication;
    }
    if (other.KickCoLeader != 0) {
      KickCoLeader = other.KickCoLeader;
    }
    if (other.PromoteToCoLeader != 0) {
      PromoteToCoLeader = other.PromoteToCoLeader;
    }
    if (other.KickMember != 0) {
      KickMember = other.KickMember;
    }
    if (other.KickMayer != 0) {
      KickMayer = other.KickMayer;
    }
    if (other.PromoteToMayor != 0) {
      PromoteToMayor = other.PromoteToMayor;
    }
    if (other.ViewApplication != 0) {
      ViewApplication = other.ViewApplication;
    }
    // Unknown fields from other are added to this instance's set rather than replacing it.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Reading fills the existing
    // instance, so values already set stay unless the stream carries that field.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any unlisted tag is stored in _unknownFields rather than dropped. This includes a known
        // field number with an unexpected wire type, such as 10 for field 1.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // If the same field appears more than once, each read overwrites the previous one, so
          // the last occurrence wins.
          Settings = input.ReadInt32();
          break;
        }
        case 16: {
          Email = input.ReadInt32();
          break;
        }
        case 24: {
          Chat = input.ReadInt32();
          break;
        }
        case 32: {
          PromoteToLeader = input.ReadInt32();
          break;
        }
        case 40: {
          DemoteToMember = input.ReadInt32();
          break;
        }
        case 48: {
          StartTrade = input.ReadInt32();
          break;
        }
        case 56: {
          DemoteToMayor = input.ReadInt32();
          break;
        }
        case 64: {
          ProcessApplication = input.ReadInt32();
          break;
        }
        case 72: {
          KickCoLeader = input.ReadInt32();
          break;
        }
        case 80: {
          PromoteToCoLeader = input.ReadInt32();
          break;
        }
        case 88: {
          KickMember = input.ReadInt32();
          break;
        }
        case 96: {
          KickMayer = input.ReadInt32();
          break;
        }
        case 104: {
          PromoteToMayor = input.ReadInt32();
          break;
        }
        case 112: {
          ViewApplication = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// 联盟职位权限配置表
/// </summary>
public sealed partial class AllianceAuthorityConfig : pb::IMessage<AllianceAuthorityConfig> {
  /// <summary>
  /// Same factory pattern as the other messages: every parse begins from a new empty
  /// AllianceAuthorityConfig.
  /// </summary>
  private static readonly pb::MessageParser<AllianceAuthorityConfig> _parser = new pb::MessageParser<AllianceAuthorityConfig>(() => new AllianceAuthorityConfig());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceAuthorityConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceAuthorityConfig(AllianceAuthorityConfig other) : this() {
    // The four role values are copied by plain assignment; only the unknown-field set needs
    // cloning.
    mayor_ = other.mayor_;
    leader_ = other.leader_;
    member_ = other.member_;
    coLeader_ = other.coLeader_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AllianceAuthorityConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 2 selects this message by its position in AllianceConfigReflection's message list.
    get { return global::AllianceConfigReflection.Descriptor.MessageTypes[2]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceAuthorityConfig Clone() {
    return new AllianceAuthorityConfig(this);
  }

  /// <summary>Field number for the "Mayor" field.</summary>
  public const int MayorFieldNumber = 1;
  private int mayor_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Mayor {
    get { return mayor_; }
    set {
      // Any int is accepted. Zero is again indistinguishable from absent for writing and merging.
      mayor_ = value;
    }
  }

  /// <summary>Field number for the "Leader" field.</summary>
  public const int LeaderFieldNumber = 2;
  private int leader_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Leader {
    get { return leader_; }
    set {
      leader_ = value;
    }
  }

  /// <summary>Field number for the "Member" field.</summary>
  public const int MemberFieldNumber = 3;
  private int member_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Member {
    get { return member_; }
    set {
      member_ = value;
    }
  }

  /// <summary>Field number for the "CoLeader" field.</summary>
  public const int CoLeaderFieldNumber = 4;
  private int coLeader_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CoLeader {
    get { return coLeader_; }
    set {
      coLeader_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AllianceAuthorityConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AllianceAuthorityConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Same rule as the permission message: all four roles in field order, then the unknown fields.
    if (Mayor != other.Mayor) return false;
    if (Leader != other.Leader) return false;
    if (Member != other.Member) return false;
    if (CoLeader != other.CoLeader) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XOR of the nonzero values, starting from 1. Mayor=3 with Leader=3 cancel back to 1, just
    // like an empty message, so equal hashes alone never prove equality.
    int hash = 1;
    if (Mayor != 0) hash ^= Mayor.GetHashCode();
    if (Leader != 0) hash ^= Leader.GetHashCode();
    if (Member != 0) hash ^= Member.GetHashCode();
    if (CoLeader != 0) hash ^= CoLeader.GetHashCode();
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
    // Tags 8, 16, 24 and 32 are field numbers 1 to 4 shifted left by three, with varint wire type
    // 0. Roles holding zero are not written.
    if (Mayor != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Mayor);
    }
    if (Leader != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Leader);
    }
    if (Member != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Member);
    }
    if (CoLeader != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(CoLeader);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each role that is present costs one tag byte plus its varint length. For example, Mayor=1
    // and Leader=200 give (1 + 1) + (1 + 2) = 5 bytes.
    int size = 0;
    if (Mayor != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Mayor);
    }
    if (Leader != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Leader);
    }
    if (Member != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Member);
    }
    if (CoLeader != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CoLeader);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AllianceAuthorityConfig other) {
    if (other == null) {
      return;
    }
    // A zero in other counts as absent, so it never overwrites a value here.
    if (other.Mayor != 0) {
      Mayor = other.Mayor;
    }
    if (other.Leader != 0) {
      Leader = other.Leader;
    }
    if (other.Member != 0) {
      Member = other.Member;
    }
    if (other.CoLeader != 0) {
      CoLeader = other.CoLeader;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads until ReadTag returns 0. A repeated tag overwrites the earlier value, and unrecognised
    // tags go to _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Mayor = input.ReadInt32();
          break;
        }
        case 16: {
          Leader = input.ReadInt32();
          break;
        }
        case 24: {
          Member = input.ReadInt32();
          break;
        }
        case 32: {
          CoLeader = input.ReadInt32();
          break;
        }
      }
    }
  }

}

public sealed partial class AllianceConfigRoot : pb::IMessage<AllianceConfigRoot> {
  /// <summary>
  /// Parser for the root message; a parse creates the nested messages only when their tags appear
  /// in the input.
  /// </summary>
  private static readonly pb::MessageParser<AllianceConfigRoot> _parser = new pb::MessageParser<AllianceConfigRoot>(() => new AllianceConfigRoot());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceConfigRoot() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceConfigRoot(AllianceConfigRoot other) : this() {
    // Nested messages are deep-copied through their own Clone, so editing the copy's Config or
    // InitData leaves the source untouched; a null stays null.
    config_ = other.config_ != null ? other.config_.Clone() : null;
    initData_ = other.initData_ != null ? other.initData_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AllianceConfigRoot> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 selects this message by its position in AllianceConfigReflection's message list.
    get { return global::AllianceConfigReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceConfigRoot Clone() {
    return new AllianceConfigRoot(this);
  }

  /// <summary>Field number for the "Config" field.</summary>
  public const int ConfigFieldNumber = 1;
  private global::AllianceConfig config_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AllianceConfig Config {
    get { return config_; }
    set {
      // A null here means the field is absent. The setter keeps the given reference without
      // copying it, so a caller still holding that object can change this message's contents
      // through it.
      config_ = value;
    }
  }

  /// <summary>Field number for the "InitData" field.</summary>
  public const int InitDataFieldNumber = 2;
  private global::AllianceInitData initData_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AllianceInitData InitData {
    get { return initData_; }
    set {
      initData_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AllianceConfigRoot);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AllianceConfigRoot other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles null on either side and otherwise defers to the nested message's own
    // Equals, so the nested contents decide, not the references.
    if (!object.Equals(Config, other.Config)) return false;
    if (!object.Equals(InitData, other.InitData)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // A null nested message adds nothing to the hash, matching its absence on the wire.
    if (config_ != null) hash ^= Config.GetHashCode();
    if (initData_ != null) hash ^= InitData.GetHashCode();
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
    if (config_ != null) {
      // Tag 10 is field 1 with wire type 2 (length-delimited), and 18 is field 2 with the same
      // type. WriteMessage writes the nested message's length before its bytes.
      output.WriteRawTag(10);
      output.WriteMessage(Config);
    }
    if (initData_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(InitData);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (config_ != null) {
      // ComputeMessageSize counts both the length prefix and the nested body, and the "1 +" is the
      // single tag byte. A Config whose own CalculateSize is 5 adds 1 + 1 + 5 = 7 bytes.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Config);
    }
    if (initData_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitData);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AllianceConfigRoot other) {
    if (other == null) {
      return;
    }
    // A nested message in other is merged field by field into this one, after creating an empty
    // instance here if needed. Values present here but absent in other are kept.
    if (other.config_ != null) {
      if (config_ == null) {
        config_ = new global::AllianceConfig();
      }
      Config.MergeFrom(other.Config);
    }
    if (other.initData_ != null) {
      if (initData_ == null) {
        initData_ = new global::AllianceInitData();
      }
      InitData.MergeFrom(other.InitData);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads until end of input; tags other than 10 and 18 are kept in _unknownFields.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // ReadMessage merges into the existing nested instance rather than replacing it. If tag
          // 10 appears twice, the two Config payloads are combined, and fields present in the
          // later payload win.
          if (config_ == null) {
            config_ = new global::AllianceConfig();
          }
          input.ReadMessage(config_);
          break;
        }
        case 18: {
          // InitData is created the same lazy way for tag 18, so it stays null when the stream
          // never carries it.
          if (initData_ == null) {
            initData_ = new global::AllianceInitData();
          }
          input.ReadMessage(initData_);
          break;
        }
      }
    }
  }

}
#endregion


#endregion Designer generated code
