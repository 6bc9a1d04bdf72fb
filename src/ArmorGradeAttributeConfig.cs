/*
 * Holds two integers, Grade and SkillLevel, and serves as the map value in ArmorAttributeConfig's
 * Grades. Each field is written as a varint only when it is non-zero, and CalculateSize uses the
 * same conditions so the two stay equal. Parsing reads tags until ReadTag returns 0, assigning the
 * last value seen for each field and keeping any other tag in _unknownFields. Equality covers both
 * integers and the unknown fields, and copies get cloned unknown fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class ArmorGradeAttributeConfig : pb::IMessage<ArmorGradeAttributeConfig>
{
    private pb::UnknownFieldSet _unknownFields;

    public const int GradeFieldNumber = 1;

    private int grade_;

    public const int SkillLevelFieldNumber = 2;

    /// <summary>
    /// Carried as field 2 with varint encoding. 0 means unset and is not serialized.
    /// </summary>
    private int skillLevel_;
    public ArmorGradeAttributeConfig()
    {

    }
    public ArmorGradeAttributeConfig(ArmorGradeAttributeConfig other) : this()
    {
        grade_ = other.grade_;
        skillLevel_ = other.skillLevel_;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    private static readonly pb::MessageParser<ArmorGradeAttributeConfig> _parser = new pb::MessageParser<ArmorGradeAttributeConfig>(() => new ArmorGradeAttributeConfig());

    public static pb::MessageParser<ArmorGradeAttributeConfig> Parser
    {
        get
        {
            return _parser;
        }
    }
    public static pbr::MessageDescriptor Descriptor
    {
        get
        {
            // Looks up the descriptor by position in ArmorConfigReflection's message list, so the
            // index must stay in step with the message order there.
            return ArmorConfigReflection.Descriptor.MessageTypes[6];
        }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }
    public ArmorGradeAttributeConfig Clone()
    {
        return new ArmorGradeAttributeConfig(this);
    }
    public int Grade
    {
        get
        {
            return grade_;
        }
        set
        {
            grade_ = value;
        }
    }
    public int SkillLevel
    {
        get
        {
            return skillLevel_;
        }
        set
        {
            skillLevel_ = value;
        }
    }

    public override bool Equals(object other)
    {
        return Equals(other as ArmorGradeAttributeConfig);
    }
    public bool Equals(ArmorGradeAttributeConfig other)
    {
        if (object.ReferenceEquals(other, null))
        {
            return false;
        }
        if (object.ReferenceEquals(other, this))
        {
            return true;
        }
        if (Grade != other.Grade)
            return false;
        if (SkillLevel != other.SkillLevel)
            return false;
        // Unknown fields take part in equality, so two messages with the same Grade and SkillLevel
        // but different unrecognized data are unequal.
        return Equals(_unknownFields, other._unknownFields);
    }
    public override int GetHashCode()
    {
        int hash = 1;
        // Zero values are skipped, keeping the hash consistent with their absence on the wire.
        if (Grade != 0)
            hash ^= Grade.GetHashCode();
        if (SkillLevel != 0)
            hash ^= SkillLevel.GetHashCode();
        if (_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }
    public override string ToString()
    {
        return pb::JsonFormatter.ToDiagnosticString(this);
    }
    public void WriteTo(pb::CodedOutputStream output)
    {
        // Grade 0 is omitted. For Grade 3 and SkillLevel 0, WriteTo emits only 08 03, which
        // decodes back to the same state.
        if (Grade != 0)
        {
            output.WriteRawTag(8);
            output.WriteInt32(Grade);
        }
        if (SkillLevel != 0)
        {
            // Tag 16 is field 2 with varint wire type.
            output.WriteRawTag(16);
            output.WriteInt32(SkillLevel);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }
    public int CalculateSize()
    {
        int size = 0;
        if (Grade != 0)
        {
            // Each present field costs one tag byte plus its varint. Grade 3 and SkillLevel 200
            // give (1 + 1) + (1 + 2) = 5.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Grade);
        }
        if (SkillLevel != 0)
        {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(SkillLevel);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }
    public void MergeFrom(ArmorGradeAttributeConfig other)
    {
        if (other == null)
        {
            return;
        }
        // Zero values in other never overwrite. As a result, merging cannot reset a field to 0;
        // only direct assignment can.
        if (other.Grade != 0)
        {
            Grade = other.Grade;
        }
        if (other.SkillLevel != 0)
        {
            SkillLevel = other.SkillLevel;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    public void MergeFrom(pb::CodedInputStream input)
    {
        uint tag;
        // ReadTag returns 0 at end of input, so an empty stream leaves both fields at 0.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    // Any tag other than 8 or 16 is stored here instead of being discarded, and
                    // WriteTo emits it after the known fields.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8:
                    {
                        Grade = input.ReadInt32();
                        break;
                    }
                case 16:
                    {
                        // If field 2 repeats on the wire, the last value read is kept.
                        SkillLevel = input.ReadInt32();
                        break;
                    }
            }
        }
    }
}
