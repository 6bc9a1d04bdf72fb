/*
 * Holds the alliance settings message, with two nested authority tables, a member limit, an email
 * interval, a symbol count and a create cost id, and reads and writes them in the protobuf binary
 * format through WriteTo, CalculateSize and the two MergeFrom overloads. Parser builds an empty
 * instance and merges stream data into it, and the copy constructor backs Clone. On top of the
 * message, GetAuthorityId and GetAuthority turn permission and role keys into AllianceAuthority
 * values from the nested tables, which the alliance data code tests against each other with a
 * bitwise AND. SymbolList is local state outside the wire format that only ReloadSymbolList fills.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
public sealed class AllianceConfig : pb::IMessage<AllianceConfig> {
  private pb::UnknownFieldSet _unknownFields;
  /// <summary>
  /// Not part of the message: the copy constructor, Equals, GetHashCode and serialization all
  /// ignore it, so a clone or a freshly parsed instance starts with an empty list until
  /// ReloadSymbolList runs.
  /// </summary>
  public System.Collections.Generic.List<int> SymbolList = new System.Collections.Generic.List<int>();


  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceConfig(AllianceConfig other) : this() {
    // Nested messages are passed through their own Clone instead of having their reference
    // assigned, and a null field stays null.
    authorityIds_ = other.authorityIds_ != null ? other.authorityIds_.Clone() : null;
    memberLimit_ = other.memberLimit_;
    emailInterval_ = other.emailInterval_;
    symbolCount_ = other.symbolCount_;
    createCostId_ = other.createCostId_;
    authority_ = other.authority_ != null ? other.authority_.Clone() : null;
    // Unknown fields read from the wire are carried over, so a copy writes them out as well.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }
  /// <summary>
  /// Rebuilds the list as the indices 0 through SymbolCount - 1. SymbolCount 3 gives 0, 1, 2, and a
  /// count of zero or less leaves it empty.
  /// </summary>
  public void ReloadSymbolList()
  {
      SymbolList.Clear();
      for (int i = 0; i < SymbolCount; i++)
      {
          SymbolList.Add(i);
      }
  }


  /// <summary>
  /// Maps a permission key to the value stored for it in AuthorityIds, which must be set when a
  /// listed key is passed. A key not in the switch leaves num at 0, so the result is the enum value
  /// cast from 0. Keys must match exactly, including the spelling kickMayer that the kick check
  /// passes in.
  /// </summary>
  public AllianceAuthority GetAuthorityId(string key)
  {
      int num = 0;
      switch (key)
      {
          case "settings":
              num = AuthorityIds.Settings;
              break;
          case "email":
              num = AuthorityIds.Email;
              break;
          case "chat":
              num = AuthorityIds.Chat;
              break;
          case "promoteToLeader":
              num = AuthorityIds.PromoteToLeader;
              break;
          case "demoteToMember":
              num = AuthorityIds.DemoteToMember;
              break;
          case "startTrade":
              num = AuthorityIds.StartTrade;
              break;
          case "demoteToMayor":
              num = AuthorityIds.DemoteToMayor;
              break;
          case "processApplication":
              num = AuthorityIds.ProcessApplication;
              break;
          case "kickCoLeader":
              num = AuthorityIds.KickCoLeader;
              break;
          case "promoteToCoLeader":
              num = AuthorityIds.PromoteToCoLeader;
              break;
          case "kickMember":
              num = AuthorityIds.KickMember;
              break;
          case "kickMayer":
              num = AuthorityIds.KickMayer;
              break;
          case "promoteToMayor":
              num = AuthorityIds.PromoteToMayor;
              break;
          case "viewApplication":
              num = AuthorityIds.ViewApplication;
              break;
      }
      return (AllianceAuthority)num;
  }

  /// <summary>
  /// Maps a role key to the value stored for that role in Authority, and any other key returns the
  /// enum value cast from 0. Callers AND this result with a value from GetAuthorityId, so each role
  /// value acts as a set of permission bits.
  /// </summary>
  public AllianceAuthority GetAuthority(string key)
  {
      int leader = 0;
      switch (key)
      {
          case "leader":
              leader = Authority.Leader;
              break;
          case "coLeader":
              leader = Authority.CoLeader;
              break;
          case "mayor":
              leader = Authority.Mayor;
              break;
          case "member":
              leader = Authority.Member;
              break;
      }
      return (AllianceAuthority)leader;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AllianceConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::AllianceConfigReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AllianceConfig Clone() {
    return new AllianceConfig(this);
  }

  /// <summary>Field number for the "authorityIds" field.</summary>
  public const int AuthorityIdsFieldNumber = 1;
  private global::AllianceAuthorityIdsConfig authorityIds_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AllianceAuthorityIdsConfig AuthorityIds {
    get { return authorityIds_; }
    set {
      authorityIds_ = value;
    }
  }

  /// <summary>Field number for the "memberLimit" field.</summary>
  public const int MemberLimitFieldNumber = 2;
  private int memberLimit_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MemberLimit {
    get { return memberLimit_; }
    set {
      memberLimit_ = value;
    }
  }

  /// <summary>Field number for the "emailInterval" field.</summary>
  public const int EmailIntervalFieldNumber = 3;
  private int emailInterval_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int EmailInterval {
    get { return emailInterval_; }
    set {
      emailInterval_ = value;
    }
  }

  /// <summary>Field number for the "symbolCount" field.</summary>
  public const int SymbolCountFieldNumber = 4;
  private int symbolCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SymbolCount {
    get { return symbolCount_; }
    set {
      symbolCount_ = value;
    }
  }

  /// <summary>Field number for the "createCostId" field.</summary>
  public const int CreateCostIdFieldNumber = 5;
  private int createCostId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CreateCostId {
    get { return createCostId_; }
    set {
      createCostId_ = value;
    }
  }

  /// <summary>Field number for the "authority" field.</summary>
  public const int AuthorityFieldNumber = 6;
  private global::AllianceAuthorityConfig authority_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::AllianceAuthorityConfig Authority {
    get { return authority_; }
    set {
      authority_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A non-AllianceConfig argument becomes null through the as cast and so compares unequal.
    return Equals(other as AllianceConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AllianceConfig other) {
    if (object.ReferenceEquals(other, null)) {
      return false;
    }
    if (object.ReferenceEquals(other, this)) {
      return true;
    }
    // Nested messages are compared with object.Equals, which counts two nulls as equal and a null
    // against a set message as unequal. Unknown fields also take part in equality.
    if (!object.Equals(AuthorityIds, other.AuthorityIds)) return false;
    if (MemberLimit != other.MemberLimit) return false;
    if (EmailInterval != other.EmailInterval) return false;
    if (SymbolCount != other.SymbolCount) return false;
    if (CreateCostId != other.CreateCostId) return false;
    if (!object.Equals(Authority, other.Authority)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // XORs the hashes of the fields that differ from their defaults, so instances that compare
    // equal hash alike, and an all-default message hashes to the starting value 1.
    int hash = 1;
    if (authorityIds_ != null) hash ^= AuthorityIds.GetHashCode();
    if (MemberLimit != 0) hash ^= MemberLimit.GetHashCode();
    if (EmailInterval != 0) hash ^= EmailInterval.GetHashCode();
    if (SymbolCount != 0) hash ^= SymbolCount.GetHashCode();
    if (CreateCostId != 0) hash ^= CreateCostId.GetHashCode();
    if (authority_ != null) hash ^= Authority.GetHashCode();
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
  /// Writes only fields that differ from their defaults (zero or null), in field-number order. Each
  /// field is preceded by its protobuf tag, which is the field number shifted left three bits plus
  /// the wire type. Field 1, a length-delimited message, gives 1 &lt;&lt; 3 | 2 = 10, and field 2,
  /// a varint, gives 16.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (authorityIds_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(AuthorityIds);
    }
    if (MemberLimit != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(MemberLimit);
    }
    if (EmailInterval != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(EmailInterval);
    }
    if (SymbolCount != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(SymbolCount);
    }
    if (CreateCostId != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(CreateCostId);
    }
    if (authority_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Authority);
    }
    // Unknown fields kept from parsing are written after the known ones, so they survive a read
    // and write round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must mirror WriteTo field for field. Each present field costs one tag byte, since every tag
  /// here is below 128 and fits in one varint byte. To that it adds the encoded value or, for a
  /// nested message, its length prefix and body.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (authorityIds_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AuthorityIds);
    }
    if (MemberLimit != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MemberLimit);
    }
    if (EmailInterval != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(EmailInterval);
    }
    if (SymbolCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SymbolCount);
    }
    if (CreateCostId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CreateCostId);
    }
    if (authority_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Authority);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AllianceConfig other) {
    if (other == null) {
      return;
    }
    // A set nested message is merged into the existing one, after creating an empty instance if
    // needed, rather than replacing it.
    if (other.authorityIds_ != null) {
      if (authorityIds_ == null) {
        authorityIds_ = new global::AllianceAuthorityIdsConfig();
      }
      AuthorityIds.MergeFrom(other.AuthorityIds);
    }
    if (other.MemberLimit != 0) {
      MemberLimit = other.MemberLimit;
    }
    if (other.EmailInterval != 0) {
      EmailInterval = other.EmailInterval;
    }
    if (other.SymbolCount != 0) {
      SymbolCount = other.SymbolCount;
    }
    if (other.CreateCostId != 0) {
      CreateCostId = other.CreateCostId;
    }
    if (other.authority_ != null) {
      if (authority_ == null) {
        authority_ = new global::AllianceAuthorityConfig();
      }
      Authority.MergeFrom(other.Authority);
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
        // A repeated occurrence of field 1 merges into the message already read, as protobuf
        // requires for embedded messages.
        case 10: {
          if (authorityIds_ == null) {
            authorityIds_ = new global::AllianceAuthorityIdsConfig();
          }
          input.ReadMessage(authorityIds_);
          break;
        }
        case 16: {
          MemberLimit = input.ReadInt32();
          break;
        }
        case 24: {
          EmailInterval = input.ReadInt32();
          break;
        }
        case 32: {
          SymbolCount = input.ReadInt32();
          break;
        }
        case 40: {
          CreateCostId = input.ReadInt32();
          break;
        }
        case 50: {
          if (authority_ == null) {
            authority_ = new global::AllianceAuthorityConfig();
          }
          input.ReadMessage(authority_);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Parser creates each result through this factory, then merges the input into it.
  /// </summary>
  private static readonly pb::MessageParser<AllianceConfig> _parser = new pb::MessageParser<AllianceConfig>(() => new AllianceConfig());
}

#endregion


#endregion Designer generated code
