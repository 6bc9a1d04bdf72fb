/*
 * Holds an integer Id and a map from int keys to ArmorBaseAttributeGradeConfig messages, each of
 * which holds its own Grade and Levels map, and serializes them in protobuf binary form. The
 * static codec frames every map entry the same way for writing, sizing and parsing, so
 * CalculateSize matches the bytes WriteTo produces. Parsing loops over wire tags and keeps
 * unrecognized fields in _unknownFields for later output. Copies made by Clone or the copy
 * constructor get a cloned Grades map and cloned unknown fields instead of references to the
 * source's.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class ArmorBaseAttributeConfig : pb::IMessage<ArmorBaseAttributeConfig>
{
    private pb::UnknownFieldSet _unknownFields;

    public const int IdFieldNumber = 1;

    private int id_;

    public const int GradesFieldNumber = 2;
    /// <summary>
    /// Frames each map entry as a nested record: tag 8 is the key (field 1, varint) and tag 18 is
    /// the value (field 2, length-delimited). The trailing 18 tags the whole entry as field 2 of
    /// this message. The key and value tags must stay 8 and 18 for entries to parse.
    /// </summary>
    static readonly pbc::MapField<int, ArmorBaseAttributeGradeConfig>.Codec _map_grades_codec
        = new pbc::MapField<int, ArmorBaseAttributeGradeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ArmorBaseAttributeGradeConfig.Parser), 18);
    /// <summary>
    /// Not null after construction, because the copy constructor swaps in a clone rather than null.
    /// Callers fill it through Grades, since the field itself is readonly.
    /// </summary>
    private readonly pbc::MapField<int, ArmorBaseAttributeGradeConfig> grades_ = new pbc::MapField<int, ArmorBaseAttributeGradeConfig>();
    public ArmorBaseAttributeConfig()
    {

    }
    public ArmorBaseAttributeConfig(ArmorBaseAttributeConfig other) : this()
    {
        id_ = other.id_;
        grades_ = other.grades_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    private static readonly pb::MessageParser<ArmorBaseAttributeConfig> _parser = new pb::MessageParser<ArmorBaseAttributeConfig>(() => new ArmorBaseAttributeConfig());

    public static pb::MessageParser<ArmorBaseAttributeConfig> Parser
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
            // Finds the descriptor by index into ArmorConfigReflection's message types, so the
            // index must stay aligned with the declaration order there.
            return ArmorConfigReflection.Descriptor.MessageTypes[5];
        }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }
    public ArmorBaseAttributeConfig Clone()
    {
        return new ArmorBaseAttributeConfig(this);
    }
    public int Id
    {
        get
        {
            return id_;
        }
        set
        {
            id_ = value;
        }
    }
    public pbc::MapField<int, ArmorBaseAttributeGradeConfig> Grades
    {
        get
        {
            return grades_;
        }
    }

    public override bool Equals(object other)
    {
        return Equals(other as ArmorBaseAttributeConfig);
    }
    public bool Equals(ArmorBaseAttributeConfig other)
    {
        if (object.ReferenceEquals(other, null))
        {
            return false;
        }
        if (object.ReferenceEquals(other, this))
        {
            return true;
        }
        if (Id != other.Id)
            return false;
        // Map equality compares keys and values entry by entry, so two configs with the same
        // grades in a different insertion order are equal.
        if (!Grades.Equals(other.Grades))
            return false;
        return Equals(_unknownFields, other._unknownFields);
    }
    public override int GetHashCode()
    {
        int hash = 1;
        // Skipping a zero Id keeps default-valued messages hashing alike.
        if (Id != 0)
            hash ^= Id.GetHashCode();
        hash ^= Grades.GetHashCode();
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
        // Proto3 default: Id 0 is omitted on the wire and reads back as 0. For Id 5 the bytes are
        // 08 05.
        if (Id != 0)
        {
            output.WriteRawTag(8);
            output.WriteInt32(Id);
        }
        grades_.WriteTo(output, _map_grades_codec);
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }
    public int CalculateSize()
    {
        int size = 0;
        if (Id != 0)
        {
            // One byte covers tag 8, and the rest is the varint size of Id. Id 5 gives 1 + 1 = 2,
            // which matches the two bytes WriteTo emits.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
        }
        size += grades_.CalculateSize(_map_grades_codec);
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }
    public void MergeFrom(ArmorBaseAttributeConfig other)
    {
        if (other == null)
        {
            return;
        }
        // Non-zero scalars overwrite, but 0 is treated as unset and left alone. Map entries from
        // other overwrite entries with the same key.
        if (other.Id != 0)
        {
            Id = other.Id;
        }
        grades_.MergeFrom(other.grades_);
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    public void MergeFrom(pb::CodedInputStream input)
    {
        uint tag;
        // A zero tag marks the end of the stream or of the enclosing length-limited message.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    // Unknown tags are kept, so a round trip through this type does not lose
                    // fields it does not model.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8:
                    {
                        Id = input.ReadInt32();
                        break;
                    }
                case 18:
                    {
                        // Each tag-18 record is one key/value entry. Repeated keys resolve to the
                        // last one read.
                        grades_.AddEntriesFrom(input, _map_grades_codec);
                        break;
                    }
            }
        }
    }
}
