/*
 * Holds two optional EquipmentBaseValue sub-messages, Add and Multiple, where null means the field
 * is absent, and serializes them in protobuf binary form. WriteTo, CalculateSize and GetHashCode
 * each check the fields for null in the same order, so absent fields cost nothing and add nothing
 * to the hash. Merging, whether from another instance or from a stream, merges into an existing
 * sub-message instead of replacing it, creating an empty one first when needed. The copy
 * constructor clones each non-null sub-message so the copy does not share them.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
public sealed class ArmorBaseAttributeLevelConfig : pb::IMessage<ArmorBaseAttributeLevelConfig>
{
    private pb::UnknownFieldSet _unknownFields;

    public const int AddFieldNumber = 1;

    /// <summary>
    /// Null until set or parsed. It is written as field 1 only when non-null.
    /// </summary>
    private EquipmentBaseValue add_;

    public const int MultipleFieldNumber = 2;

    private EquipmentBaseValue multiple_;
    public ArmorBaseAttributeLevelConfig()
    {

    }
    public ArmorBaseAttributeLevelConfig(ArmorBaseAttributeLevelConfig other) : this()
    {
        // A null sub-message stays null in the copy, and a present one is cloned rather than
        // shared.
        add_ = other.add_ != null ? other.add_.Clone() : null;
        multiple_ = other.multiple_ != null ? other.multiple_.Clone() : null;
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    private static readonly pb::MessageParser<ArmorBaseAttributeLevelConfig> _parser = new pb::MessageParser<ArmorBaseAttributeLevelConfig>(() => new ArmorBaseAttributeLevelConfig());

    public static pb::MessageParser<ArmorBaseAttributeLevelConfig> Parser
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
            // The descriptor is found by position in ArmorConfigReflection's message list, so the
            // index must track the message order there.
            return ArmorConfigReflection.Descriptor.MessageTypes[3];
        }
    }
    pbr::MessageDescriptor pb::IMessage.Descriptor
    {
        get
        {
            return Descriptor;
        }
    }
    public ArmorBaseAttributeLevelConfig Clone()
    {
        return new ArmorBaseAttributeLevelConfig(this);
    }
    public EquipmentBaseValue Add
    {
        get
        {
            return add_;
        }
        set
        {
            add_ = value;
        }
    }
    public EquipmentBaseValue Multiple
    {
        get
        {
            return multiple_;
        }
        set
        {
            multiple_ = value;
        }
    }

    public override bool Equals(object other)
    {
        return Equals(other as ArmorBaseAttributeLevelConfig);
    }
    public bool Equals(ArmorBaseAttributeLevelConfig other)
    {
        if (object.ReferenceEquals(other, null))
        {
            return false;
        }
        if (object.ReferenceEquals(other, this))
        {
            return true;
        }
        // object.Equals treats two nulls as equal and a null against a non-null as unequal. It
        // calls EquivalentValue's Equals only when both sides are set.
        if (!object.Equals(Add, other.Add))
            return false;
        if (!object.Equals(Multiple, other.Multiple))
            return false;
        return Equals(_unknownFields, other._unknownFields);
    }
    public override int GetHashCode()
    {
        int hash = 1;
        // Null sub-messages are skipped, so an instance with neither field set hashes to 1 plus
        // its unknown fields.
        if (add_ != null)
            hash ^= Add.GetHashCode();
        if (multiple_ != null)
            hash ^= Multiple.GetHashCode();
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
        // Tag 10 is field 1 with length-delimited wire type, and WriteMessage writes a length
        // prefix before the sub-message bytes.
        if (add_ != null)
        {
            output.WriteRawTag(10);
            output.WriteMessage(Add);
        }
        if (multiple_ != null)
        {
            // Tag 18 is field 2, length-delimited.
            output.WriteRawTag(18);
            output.WriteMessage(Multiple);
        }
        if (_unknownFields != null)
        {
            _unknownFields.WriteTo(output);
        }
    }
    public int CalculateSize()
    {
        int size = 0;
        if (add_ != null)
        {
            // ComputeMessageSize includes the length prefix. For an Add that serializes to 5 bytes
            // this is 1 + 5 = 6, plus 1 for the tag, for a total of 7.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Add);
        }
        if (multiple_ != null)
        {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Multiple);
        }
        if (_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }
    public void MergeFrom(ArmorBaseAttributeLevelConfig other)
    {
        if (other == null)
        {
            return;
        }
        // A present sub-message in other is merged field by field into this one, so values set
        // here that other leaves at default survive. An empty instance is created first when this
        // side is null.
        if (other.add_ != null)
        {
            if (add_ == null)
            {
                add_ = new EquipmentBaseValue();
            }
            // Add returns add_, which is non-null at this point because of the check just above.
            Add.MergeFrom(other.Add);
        }
        if (other.multiple_ != null)
        {
            if (multiple_ == null)
            {
                multiple_ = new EquipmentBaseValue();
            }
            Multiple.MergeFrom(other.Multiple);
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }
    public void MergeFrom(pb::CodedInputStream input)
    {
        uint tag;
        while ((tag = input.ReadTag()) != 0)
        {
            switch (tag)
            {
                default:
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                // ReadMessage merges into the existing add_, so if field 1 appears twice on the
                // wire the two occurrences combine instead of the second replacing the first.
                case 10:
                    {
                        // Creating the instance on first sight is what marks the field as present
                        // after parsing, even if the encoded sub-message is empty.
                        if (add_ == null)
                        {
                            add_ = new EquipmentBaseValue();
                        }
                        input.ReadMessage(add_);
                        break;
                    }
                case 18:
                    {
                        if (multiple_ == null)
                        {
                            multiple_ = new EquipmentBaseValue();
                        }
                        // Same merge-into-existing rule as Add, for field 2.
                        input.ReadMessage(multiple_);
                        break;
                    }
            }
        }
    }
}
