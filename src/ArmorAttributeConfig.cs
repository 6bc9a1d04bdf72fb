/*
 * Holds an integer Id and a map from int keys to ArmorGradeAttributeConfig messages, and converts
 * them to and from protobuf binary form. WriteTo and CalculateSize must agree byte for byte: both
 * skip Id when it is 0, and both hand the map to the same static codec.
 * MergeFrom(CodedInputStream) reverses WriteTo by dispatching on each wire tag, and it keeps
 * unrecognized fields in _unknownFields so WriteTo can emit them again. The copy constructor and
 * Clone give the copy its own cloned map rather than sharing the source's.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class ArmorAttributeConfig : pb::IMessage<ArmorAttributeConfig>
{
    private pb::UnknownFieldSet _unknownFields;

    public const int IdFieldNumber = 1;

    private int id_;

    public const int GradesFieldNumber = 2;
    /// <summary>
    /// Sets how each Grades entry is framed. Key tag 8 is field 1 as a varint, value tag 18 is
    /// field 2 as a length-delimited message, and the outer 18 marks each whole entry as field 2 of
    /// this message. WriteTo, CalculateSize and MergeFrom share this one codec, so changing a tag
    /// here changes all three paths.
    /// </summary>
    static readonly pbc::MapField<int, ArmorGradeAttributeConfig>.Codec _map_grades_codec
        = new pbc::MapField<int, ArmorGradeAttributeConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ArmorGradeAttributeConfig.Parser), 18);
    /// <summary>
    /// Initialized here and only ever replaced by a clone in the copy constructor, so it is not
    /// null; that is why Equals, GetHashCode, WriteTo and CalculateSize use it without null checks.
    /// </summary>
    private readonly pbc::MapField<int, ArmorGradeAttributeConfig> grades_ = new pbc::MapField<int, ArmorGradeAttributeConfig>();
    public ArmorAttributeConfig()
    {

    }
    public ArmorAttributeConfig(ArmorAttributeConfig other) : this()
    {
        id_ = other.id_;
        grades_ = other.grades_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    private static readonly pb::MessageParser<ArmorAttributeConfig> _parser = new pb::MessageParser<ArmorAttributeConfig>(() => new ArmorAttributeConfig());

    public static pb::MessageParser<ArmorAttributeConfig> Parser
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
            // Picks this type's descriptor by its position in the ArmorConfigReflection message
            // list, so the index must follow the order of messages there.
            return ArmorConfigReflection.Descriptor.MessageTypes[7];
        }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }
    public ArmorAttributeConfig Clone()
    {
        return new ArmorAttributeConfig(this);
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
    public pbc::MapField<int, ArmorGradeAttributeConfig> Grades
    {
        get
        {
            return grades_;
        }
    }

    public override bool Equals(object other)
    {
        return Equals(other as ArmorAttributeConfig);
    }
    public bool Equals(ArmorAttributeConfig other)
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
        if (!Grades.Equals(other.Grades))
            return false;
        return Equals(_unknownFields, other._unknownFields);
    }
    public override int GetHashCode()
    {
        int hash = 1;
        // A zero Id is left out of the hash, matching WriteTo, which does not emit a zero Id.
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
        // Zero is the default value and is omitted, so a message parsed with no Id field reads
        // back as 0. Tag 8 is field 1 with varint wire type.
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
            // One tag byte plus the varint length. Id 300 costs 1 + 2 = 3 bytes, and any negative
            // Id costs 1 + 10 = 11.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
        }
        size += grades_.CalculateSize(_map_grades_codec);
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }
    public void MergeFrom(ArmorAttributeConfig other)
    {
        if (other == null)
        {
            return;
        }
        // A zero Id in other cannot clear an Id already set here. Grades entries from other
        // replace existing entries that have the same key.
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
        // ReadTag returns 0 at the end of the input, which ends the loop. If Id appears more than
        // once, the last value read wins.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    // Unrecognized tags are preserved rather than dropped, so re-serializing keeps
                    // them.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8:
                    {
                        Id = input.ReadInt32();
                        break;
                    }
                case 18:
                    {
                        // Each tag-18 record carries one entry. A later entry whose key already
                        // exists replaces the earlier one.
                        grades_.AddEntriesFrom(input, _map_grades_codec);
                        break;
                    }
            }
        }
    }
}
