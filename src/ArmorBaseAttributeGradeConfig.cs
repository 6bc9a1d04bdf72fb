/*
 * Holds an integer Grade and a map from int keys to ArmorBaseAttributeLevelConfig messages, and it
 * serves as the map value inside ArmorBaseAttributeConfig. WriteTo writes Grade unless it is 0,
 * then each Levels entry through the shared codec, then any unknown fields. CalculateSize follows
 * the same order and the same conditions, so its result equals the byte count of WriteTo.
 * MergeFrom(CodedInputStream) reads tags until the stream or nested message ends, routing
 * unmatched tags into _unknownFields. Cloning copies Grade and clones both the Levels map and the
 * unknown fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class ArmorBaseAttributeGradeConfig : pb::IMessage<ArmorBaseAttributeGradeConfig>
{
    private pb::UnknownFieldSet _unknownFields;

    public const int GradeFieldNumber = 1;

    private int grade_;

    public const int LevelsFieldNumber = 2;
    /// <summary>
    /// Each Levels entry is written as its own record: key with tag 8 (field 1, varint) and value
    /// with tag 18 (field 2, length-delimited message), wrapped under tag 18 as field 2 of this
    /// message. ArmorBaseAttributeLevelConfig.Parser builds the values while parsing.
    /// </summary>
    static readonly pbc::MapField<int, ArmorBaseAttributeLevelConfig>.Codec _map_levels_codec
        = new pbc::MapField<int, ArmorBaseAttributeLevelConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::ArmorBaseAttributeLevelConfig.Parser), 18);
    /// <summary>
    /// Not null: it is initialized here and replaced only by a clone in the copy constructor, so
    /// the serialization methods need no null checks on it.
    /// </summary>
    private readonly pbc::MapField<int, ArmorBaseAttributeLevelConfig> levels_ = new pbc::MapField<int, ArmorBaseAttributeLevelConfig>();
    public ArmorBaseAttributeGradeConfig()
    {

    }
    public ArmorBaseAttributeGradeConfig(ArmorBaseAttributeGradeConfig other) : this()
    {
        grade_ = other.grade_;
        // The map is cloned so that changes to the copy's Levels do not reach the source.
        levels_ = other.levels_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    private static readonly pb::MessageParser<ArmorBaseAttributeGradeConfig> _parser = new pb::MessageParser<ArmorBaseAttributeGradeConfig>(() => new ArmorBaseAttributeGradeConfig());

    public static pb::MessageParser<ArmorBaseAttributeGradeConfig> Parser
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
            // Indexes ArmorConfigReflection's message list by position, so this number must match
            // where this message sits there.
            return ArmorConfigReflection.Descriptor.MessageTypes[4];
        }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }
    public ArmorBaseAttributeGradeConfig Clone()
    {
        return new ArmorBaseAttributeGradeConfig(this);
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
    public pbc::MapField<int, ArmorBaseAttributeLevelConfig> Levels
    {
        get
        {
            return levels_;
        }
    }

    public override bool Equals(object other)
    {
        return Equals(other as ArmorBaseAttributeGradeConfig);
    }
    public bool Equals(ArmorBaseAttributeGradeConfig other)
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
        // Levels are compared by their entries, not by reference, so two separately built maps
        // with the same contents compare equal.
        if (!Levels.Equals(other.Levels))
            return false;
        return Equals(_unknownFields, other._unknownFields);
    }
    public override int GetHashCode()
    {
        int hash = 1;
        // A zero Grade adds nothing to the hash, which stays consistent with how a zero Grade is
        // omitted on the wire.
        if (Grade != 0)
            hash ^= Grade.GetHashCode();
        hash ^= Levels.GetHashCode();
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
        // Grade 0 is the default and is not written. Grade 2 is written as bytes 08 02.
        if (Grade != 0)
        {
            output.WriteRawTag(8);
            output.WriteInt32(Grade);
        }
        levels_.WriteTo(output, _map_levels_codec);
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
            // The tag byte plus the varint bytes. Grade 2 gives 1 + 1 = 2, and a Grade of 128 or
            // more needs at least 2 varint bytes.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Grade);
        }
        size += levels_.CalculateSize(_map_levels_codec);
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }
    public void MergeFrom(ArmorBaseAttributeGradeConfig other)
    {
        if (other == null)
        {
            return;
        }
        // Only a non-zero Grade from other overwrites, so merging a default message leaves Grade
        // unchanged. Levels entries with matching keys take other's values.
        if (other.Grade != 0)
        {
            Grade = other.Grade;
        }
        levels_.MergeFrom(other.levels_);
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    public void MergeFrom(pb::CodedInputStream input)
    {
        uint tag;
        // The loop stops when ReadTag returns 0. A Grade that appears twice ends with the second
        // value.
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    // Unmatched tags go into _unknownFields, so WriteTo can emit them again.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8:
                    {
                        Grade = input.ReadInt32();
                        break;
                    }
                case 18:
                    {
                        // Reads one map entry per tag-18 record, adding it or replacing the value
                        // for an existing key.
                        levels_.AddEntriesFrom(input, _map_levels_codec);
                        break;
                    }
            }
        }
    }
}
