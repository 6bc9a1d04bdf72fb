/*
 * Makes ForemanConfig a Google.Protobuf message with seven fields: five int32 values, a head URL
 * string and a map from int32 keys to ForemanSkillConfig. Parser builds instances and fills them
 * through MergeFrom(CodedInputStream); WriteTo and CalculateSize must agree, since the library
 * sizes output from CalculateSize before writing. Fields equal to their defaults, 0 or empty
 * string, are skipped when writing, hashing and merging, and unrecognised wire fields are kept in
 * _unknownFields so they survive a read, copy and write.
 */
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

public sealed partial class ForemanConfig : IMessage<ForemanConfig>
{
    private static readonly MessageParser<ForemanConfig> _parser = new MessageParser<ForemanConfig>(() => new ForemanConfig());

    /// <summary>
    /// Map entries go out as embedded messages under tag 58 (field 7, wire type 2: 7&lt;&lt;3|2);
    /// inside each entry the key uses tag 8 (field 1, varint) and the ForemanSkillConfig value tag
    /// 18 (field 2, length-delimited).
    /// </summary>
    private static readonly MapField<int, ForemanSkillConfig>.Codec _map_skills_codec =
        new MapField<int, ForemanSkillConfig>.Codec(FieldCodec.ForInt32(8), FieldCodec.ForMessage(18, ForemanSkillConfig.Parser), 58);

    /// <summary>
    /// Holds wire fields with tags this class does not recognise; stays null until the first one is
    /// read or merged.
    /// </summary>
    private UnknownFieldSet _unknownFields;

    [DebuggerNonUserCode]
    public static MessageParser<ForemanConfig> Parser
    {
        get { return _parser; }
    }

    [DebuggerNonUserCode]
    public static MessageDescriptor Descriptor
    {
        // Looks this message up by its position in the reflection descriptor's message list, so
        // the index has to follow the schema's message order.
        get { return ForemanConfigReflection.Descriptor.MessageTypes[2]; }
    }

    [DebuggerNonUserCode]
    MessageDescriptor IMessage.Descriptor
    {
        get { return Descriptor; }
    }

    [DebuggerNonUserCode]
    public ForemanConfig()
    {
    }

    [DebuggerNonUserCode]
    public ForemanConfig(ForemanConfig other) : this()
    {
        // Scalars and the immutable string are copied directly, while the skills map and unknown
        // fields are cloned so the copy can change without touching the source.
        id_ = other.id_;
        defaultGrade_ = other.defaultGrade_;
        activeAbility_ = other.activeAbility_;
        passiveAbility_ = other.passiveAbility_;
        headUrl_ = other.headUrl_;
        siphonWeight_ = other.siphonWeight_;
        skills_ = other.skills_.Clone();
        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [DebuggerNonUserCode]
    public ForemanConfig Clone()
    {
        return new ForemanConfig(this);
    }

    public const int IdFieldNumber = 1;
    private int id_;

    [DebuggerNonUserCode]
    public int Id
    {
        get { return id_; }
        set { id_ = value; }
    }

    public const int DefaultGradeFieldNumber = 2;
    private int defaultGrade_;

    [DebuggerNonUserCode]
    public int DefaultGrade
    {
        get { return defaultGrade_; }
        set { defaultGrade_ = value; }
    }

    public const int ActiveAbilityFieldNumber = 3;
    private int activeAbility_;

    [DebuggerNonUserCode]
    public int ActiveAbility
    {
        get { return activeAbility_; }
        set { activeAbility_ = value; }
    }

    public const int PassiveAbilityFieldNumber = 4;
    private int passiveAbility_;

    [DebuggerNonUserCode]
    public int PassiveAbility
    {
        get { return passiveAbility_; }
        set { passiveAbility_ = value; }
    }

    public const int HeadUrlFieldNumber = 5;
    private string headUrl_ = "";

    [DebuggerNonUserCode]
    public string HeadUrl
    {
        get { return headUrl_; }
        // Null is rejected with an exception, which is why HeadUrl.Length is read elsewhere
        // without a null check.
        set { headUrl_ = ProtoPreconditions.CheckNotNull(value, "value"); }
    }

    public const int SiphonWeightFieldNumber = 6;
    private int siphonWeight_;

    [DebuggerNonUserCode]
    public int SiphonWeight
    {
        get { return siphonWeight_; }
        set { siphonWeight_ = value; }
    }

    public const int SkillsFieldNumber = 7;
    /// <summary>
    /// Readonly with no setter: callers change the map in place, and it can never be replaced or
    /// become null.
    /// </summary>
    private readonly MapField<int, ForemanSkillConfig> skills_ = new MapField<int, ForemanSkillConfig>();

    [DebuggerNonUserCode]
    public MapField<int, ForemanSkillConfig> Skills
    {
        get { return skills_; }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other)
    {
        return Equals(other as ForemanConfig);
    }

    [DebuggerNonUserCode]
    public bool Equals(ForemanConfig other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }

        if (ReferenceEquals(other, this))
        {
            return true;
        }

        if (Id != other.Id) return false;
        if (DefaultGrade != other.DefaultGrade) return false;
        if (ActiveAbility != other.ActiveAbility) return false;
        if (PassiveAbility != other.PassiveAbility) return false;
        if (HeadUrl != other.HeadUrl) return false;
        if (SiphonWeight != other.SiphonWeight) return false;
        if (!Skills.Equals(other.Skills)) return false;
        // Unknown fields take part in equality, so equal known values with different extra wire
        // data are not equal.
        return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public override int GetHashCode()
    {
        // XORs in only non-zero fields, matching the default-skipping elsewhere; the map is always
        // mixed in.
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        if (DefaultGrade != 0) hash ^= DefaultGrade.GetHashCode();
        if (ActiveAbility != 0) hash ^= ActiveAbility.GetHashCode();
        if (PassiveAbility != 0) hash ^= PassiveAbility.GetHashCode();
        if (HeadUrl.Length != 0) hash ^= HeadUrl.GetHashCode();
        if (SiphonWeight != 0) hash ^= SiphonWeight.GetHashCode();
        hash ^= Skills.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }

        return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString()
    {
        return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output)
    {
        // Each field is a one-byte tag, field number << 3 | wire type, then its value: ints use
        // type 0, so Id gives 8, and HeadUrl is field 5 with length-delimited type 2, giving 42.
        if (Id != 0)
        {
            output.WriteRawTag(8);
            output.WriteInt32(Id);
        }

        if (DefaultGrade != 0)
        {
            output.WriteRawTag(16);
            output.WriteInt32(DefaultGrade);
        }

        if (ActiveAbility != 0)
        {
            output.WriteRawTag(24);
            output.WriteInt32(ActiveAbility);
        }

        if (PassiveAbility != 0)
        {
            output.WriteRawTag(32);
            output.WriteInt32(PassiveAbility);
        }

        if (HeadUrl.Length != 0)
        {
            output.WriteRawTag(42);
            output.WriteString(HeadUrl);
        }

        if (SiphonWeight != 0)
        {
            output.WriteRawTag(48);
            output.WriteInt32(SiphonWeight);
        }

        // The map writes one tagged entry per key; unknown fields follow so data read earlier but
        // not recognised is emitted again.
        skills_.WriteTo(output, _map_skills_codec);
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }

    [DebuggerNonUserCode]
    public int CalculateSize()
    {
        int size = 0;
        if (Id != 0)
        {
            // The leading 1 is the tag byte, as every tag here is below 128; ComputeInt32Size adds
            // the varint length, e.g. 1 for 5 and 10 for any negative value.
            size += 1 + CodedOutputStream.ComputeInt32Size(Id);
        }

        if (DefaultGrade != 0)
        {
            size += 1 + CodedOutputStream.ComputeInt32Size(DefaultGrade);
        }

        if (ActiveAbility != 0)
        {
            size += 1 + CodedOutputStream.ComputeInt32Size(ActiveAbility);
        }

        if (PassiveAbility != 0)
        {
            size += 1 + CodedOutputStream.ComputeInt32Size(PassiveAbility);
        }

        if (HeadUrl.Length != 0)
        {
            size += 1 + CodedOutputStream.ComputeStringSize(HeadUrl);
        }

        if (SiphonWeight != 0)
        {
            size += 1 + CodedOutputStream.ComputeInt32Size(SiphonWeight);
        }

        size += skills_.CalculateSize(_map_skills_codec);
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }

        return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(ForemanConfig other)
    {
        if (other == null)
        {
            return;
        }

        // A zero or empty value in other cannot be told from unset, so it never overwrites a value
        // here; to clear a field, assign it directly.
        if (other.Id != 0)
        {
            Id = other.Id;
        }

        if (other.DefaultGrade != 0)
        {
            DefaultGrade = other.DefaultGrade;
        }

        if (other.ActiveAbility != 0)
        {
            ActiveAbility = other.ActiveAbility;
        }

        if (other.PassiveAbility != 0)
        {
            PassiveAbility = other.PassiveAbility;
        }

        if (other.HeadUrl.Length != 0)
        {
            HeadUrl = other.HeadUrl;
        }

        if (other.SiphonWeight != 0)
        {
            SiphonWeight = other.SiphonWeight;
        }

        // Map merge adds other's entries, with other's value winning for a key present in both.
        skills_.MergeFrom(other.skills_);
        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 at end of input, which ends the loop; a field seen twice keeps its
        // last value, since each case only assigns.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                // Tags not listed below, including known fields sent with an unexpected wire type,
                // are kept as unknown fields.
                default:
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8:
                    Id = input.ReadInt32();
                    break;
                case 16:
                    DefaultGrade = input.ReadInt32();
                    break;
                case 24:
                    ActiveAbility = input.ReadInt32();
                    break;
                case 32:
                    PassiveAbility = input.ReadInt32();
                    break;
                case 42:
                    HeadUrl = input.ReadString();
                    break;
                case 48:
                    SiphonWeight = input.ReadInt32();
                    break;
                case 58:
                    skills_.AddEntriesFrom(input, _map_skills_codec);
                    break;
            }
        }
    }
}
