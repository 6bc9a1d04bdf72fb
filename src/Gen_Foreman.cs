/*
 * Five protocol buffer message classes hold foreman configuration. Three pair an int Grade with an
 * int-keyed map of nested cost messages, and two are cost messages that carry int ids. Bytes come
 * in through each class's static Parser, which builds an empty instance and passes it to
 * MergeFrom(CodedInputStream); that method switches on each wire tag, stores the fields it knows
 * and keeps the rest in an unknown-field set. Output runs the other way: CalculateSize gives the
 * byte count and WriteTo writes known fields in field-number order, then the kept unknown fields.
 * Scalars equal to zero are never written, and merging never copies a zero over a value already
 * set.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.Collections;
using Object = System.Object;

    /// <summary>
    /// Holds a Grade and a map from int keys to ForemanUpgradeLevelCostConfig messages. It is
    /// mutable through the Grade setter and the live map, and Clone returns a copy whose map can
    /// change without touching this one.
    /// </summary>
    public sealed class ForemanUpgradeLevelConfig : IMessage<ForemanUpgradeLevelConfig>, IEquatable<ForemanUpgradeLevelConfig>, IDeepCloneable<ForemanUpgradeLevelConfig>
    {
        /// <summary>
        /// The factory runs once per parse, so each parse starts from a fresh, empty message that
        /// MergeFrom(CodedInputStream) then fills.
        /// </summary>
        private static readonly MessageParser<ForemanUpgradeLevelConfig> _parser = new MessageParser<ForemanUpgradeLevelConfig>(() => new ForemanUpgradeLevelConfig());
        /// <summary>
        /// Stays null until a tag this class does not recognise is read or merged in. WriteTo,
        /// CalculateSize and GetHashCode all check for null before using it, so a message with no
        /// unknown fields carries no set at all.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<ForemanUpgradeLevelConfig> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Picks the descriptor by position, as entry 11 of the message types in the
            // ForemanConfigReflection file descriptor, so this index must match where the message
            // sits in that list.
            get { return ForemanConfigReflection.Descriptor.MessageTypes[11]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ForemanUpgradeLevelConfig()
        {
        }

        [DebuggerNonUserCode]
        public ForemanUpgradeLevelConfig(ForemanUpgradeLevelConfig other) : this()
        {
            grade_ = other.grade_;
            levels_ = other.levels_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public ForemanUpgradeLevelConfig Clone()
        {
            return new ForemanUpgradeLevelConfig(this);
        }

        /// <summary>
        /// Field number 1, sent as a varint (wire type 0), gives the tag (1 &lt;&lt; 3) | 0 = 8
        /// that WriteTo writes and MergeFrom(CodedInputStream) matches.
        /// </summary>
        public const int GradeFieldNumber = 1;
        private int grade_;
        [DebuggerNonUserCode]
        public int Grade
        {
            get { return grade_; }
            set { grade_ = value; }
        }

        /// <summary>
        /// Field 2 holds the map and is length-delimited (wire type 2), so its tag is (2 &lt;&lt;
        /// 3) | 2 = 18.
        /// </summary>
        public const int LevelsFieldNumber = 2;
        /// <summary>
        /// Codec for one map entry. Inside each entry the key is an int32 under tag 8 and the value
        /// is a nested message under tag 18, and the whole entry goes out under the outer field tag
        /// 18.
        /// </summary>
        private static readonly MapField<int, ForemanUpgradeLevelCostConfig>.Codec _map_levels_codec
            = new MapField<int, ForemanUpgradeLevelCostConfig>.Codec(FieldCodec.ForInt32(8), FieldCodec.ForMessage(18, ForemanUpgradeLevelCostConfig.Parser), 18);
        /// <summary>
        /// Readonly, so the map object itself is never replaced. The Levels getter hands out this
        /// live instance, and callers change its contents through it.
        /// </summary>
        private readonly MapField<int, ForemanUpgradeLevelCostConfig> levels_ = new MapField<int, ForemanUpgradeLevelCostConfig>();
        [DebuggerNonUserCode]
        public MapField<int, ForemanUpgradeLevelCostConfig> Levels
        {
            get { return levels_; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ForemanUpgradeLevelConfig);
        }

        [DebuggerNonUserCode]
        public bool Equals(ForemanUpgradeLevelConfig other)
        {
            // A null argument fails and the same reference succeeds at once. Otherwise Grade, then
            // the map contents, then the unknown fields must all match.
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (Grade != other.Grade) return false;
            // Compares the maps entry by entry, key and value, not by reference.
            if (!Levels.Equals(other.Levels)) return false;
            // The static object.Equals counts two null unknown-field sets as equal, so two
            // messages without unknown fields pass this last check.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // A zero Grade adds nothing, so a default message hashes to 1 XOR the empty map's
            // hash. Because XOR is used, equal messages always hash alike, while different
            // messages can still collide.
            if (Grade != 0) hash ^= Grade.GetHashCode();
            hash ^= Levels.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Renders the message as JSON with the library's diagnostic formatter, which is meant
            // for display and logging.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Zero is the proto3 default and is left off the wire. A reader that finds no tag 8
            // keeps Grade at 0, so the value still comes back the same.
            if (Grade != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Grade);
            }
            // Writes one length-delimited record under tag 18 for each map entry. An empty map
            // writes nothing.
            levels_.WriteTo(output, _map_levels_codec);
            // Unknown fields go last, after the known ones, so fields read with unrecognised tags
            // are passed on rather than dropped.
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Grade != 0)
            {
                // One byte for tag 8 plus the varint length of Grade. Grade 5 costs 1 + 1 = 2
                // bytes and Grade 300 costs 1 + 2 = 3 bytes. Any negative value costs 1 + 10 = 11
                // bytes, because int32 negatives are sign-extended to ten varint bytes.
                size += 1 + CodedOutputStream.ComputeInt32Size(Grade);
            }
            // Uses the same codec as WriteTo, so the counted total matches the bytes actually
            // written for the map.
            size += levels_.CalculateSize(_map_levels_codec);
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ForemanUpgradeLevelConfig other)
        {
            // A null argument leaves this message unchanged instead of throwing.
            if (other == null) return;
            // Only a nonzero Grade overwrites the current one. Merging a message whose Grade is 0
            // keeps this Grade, so a merge can never reset Grade to zero.
            if (other.Grade != 0)
            {
                Grade = other.Grade;
            }
            // A level key in other that already exists here takes other's value.
            levels_.MergeFrom(other.levels_);
            // Combines both unknown-field sets; when both are null the result stays null.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input or of the current length limit, which ends
            // the loop. Fields are applied in stream order, so when tag 8 appears twice the last
            // Grade wins.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Any tag not listed below is stored in the unknown-field set rather than
                    // rejected. This includes field 1 or 2 sent with a different wire type, since
                    // the tag value then differs.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        Grade = input.ReadInt32();
                        break;
                    // Each tag-18 record holds one key/value entry. AddEntriesFrom reads it into
                    // the map, and a later entry with the same key replaces an earlier one.
                    case 18:
                        levels_.AddEntriesFrom(input, _map_levels_codec);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Two int fields, ConsumeCowboyGrade as field 1 and CostId as field 2, both sent as varints.
    /// This is the value type of the ForemanConsumeCowboyConfig map.
    /// </summary>
    public sealed class ForemanConsumeCowboyCostConfig : IMessage<ForemanConsumeCowboyCostConfig>, IEquatable<ForemanConsumeCowboyCostConfig>, IDeepCloneable<ForemanConsumeCowboyCostConfig>
    {
        private static readonly MessageParser<ForemanConsumeCowboyCostConfig> _parser = new MessageParser<ForemanConsumeCowboyCostConfig>(() => new ForemanConsumeCowboyCostConfig());
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<ForemanConsumeCowboyCostConfig> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Entry 12 of the same descriptor list, the one after ForemanUpgradeLevelConfig's
            // entry 11.
            get { return ForemanConfigReflection.Descriptor.MessageTypes[12]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ForemanConsumeCowboyCostConfig()
        {
        }

        /// <summary>
        /// Both fields are plain ints, so the copy is a full value copy plus a cloned unknown-field
        /// set.
        /// </summary>
        [DebuggerNonUserCode]
        public ForemanConsumeCowboyCostConfig(ForemanConsumeCowboyCostConfig other) : this()
        {
            consumeCowboyGrade_ = other.consumeCowboyGrade_;
            costId_ = other.costId_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public ForemanConsumeCowboyCostConfig Clone()
        {
            return new ForemanConsumeCowboyCostConfig(this);
        }

        public const int ConsumeCowboyGradeFieldNumber = 1;
        private int consumeCowboyGrade_;
        [DebuggerNonUserCode]
        public int ConsumeCowboyGrade
        {
            get { return consumeCowboyGrade_; }
            set { consumeCowboyGrade_ = value; }
        }

        /// <summary>
        /// Field 2 sent as a varint gives tag (2 &lt;&lt; 3) | 0 = 16.
        /// </summary>
        public const int CostIdFieldNumber = 2;
        private int costId_;
        [DebuggerNonUserCode]
        public int CostId
        {
            get { return costId_; }
            set { costId_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ForemanConsumeCowboyCostConfig);
        }

        [DebuggerNonUserCode]
        public bool Equals(ForemanConsumeCowboyCostConfig other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            // Checks each int in turn; the first mismatch returns false.
            if (ConsumeCowboyGrade != other.ConsumeCowboyGrade) return false;
            if (CostId != other.CostId) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // Both ints are XORed in, so swapping the two values between the fields gives the same
            // hash; Equals still tells such messages apart.
            if (ConsumeCowboyGrade != 0) hash ^= ConsumeCowboyGrade.GetHashCode();
            if (CostId != 0) hash ^= CostId.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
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
            // Writes in field order, tag 8 before tag 16, and each only when nonzero. A message
            // with both fields at zero and no unknown fields writes zero bytes.
            if (ConsumeCowboyGrade != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(ConsumeCowboyGrade);
            }
            if (CostId != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(CostId);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (ConsumeCowboyGrade != 0)
            {
                // For example, ConsumeCowboyGrade 3 and CostId 1001 give (1 + 1) + (1 + 2) = 5
                // bytes, because 1001 needs two 7-bit varint groups.
                size += 1 + CodedOutputStream.ComputeInt32Size(ConsumeCowboyGrade);
            }
            if (CostId != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(CostId);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ForemanConsumeCowboyCostConfig other)
        {
            if (other == null) return;
            // Each field merges on its own. A zero in other leaves the matching field here
            // unchanged, and a nonzero value overwrites it.
            if (other.ConsumeCowboyGrade != 0)
            {
                ConsumeCowboyGrade = other.ConsumeCowboyGrade;
            }
            if (other.CostId != 0)
            {
                CostId = other.CostId;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                // Tags 8 and 16 both carry varints, and anything else falls to the default branch
                // and is kept as an unknown field.
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        ConsumeCowboyGrade = input.ReadInt32();
                        break;
                    case 16:
                        CostId = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same layout as ForemanUpgradeLevelConfig: Grade as field 1 and, as field 2, a map from int
    /// keys to ForemanConsumeCowboyCostConfig messages.
    /// </summary>
    public sealed class ForemanConsumeCowboyConfig : IMessage<ForemanConsumeCowboyConfig>, IEquatable<ForemanConsumeCowboyConfig>, IDeepCloneable<ForemanConsumeCowboyConfig>
    {
        private static readonly MessageParser<ForemanConsumeCowboyConfig> _parser = new MessageParser<ForemanConsumeCowboyConfig>(() => new ForemanConsumeCowboyConfig());
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<ForemanConsumeCowboyConfig> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Entry 13 of the ForemanConfigReflection message-type list.
            get { return ForemanConfigReflection.Descriptor.MessageTypes[13]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ForemanConsumeCowboyConfig()
        {
        }

        [DebuggerNonUserCode]
        public ForemanConsumeCowboyConfig(ForemanConsumeCowboyConfig other) : this()
        {
            grade_ = other.grade_;
            // The map is cloned rather than shared, so edits to the copy's entries stay on the
            // copy.
            consumeCowboys_ = other.consumeCowboys_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public ForemanConsumeCowboyConfig Clone()
        {
            return new ForemanConsumeCowboyConfig(this);
        }

        public const int GradeFieldNumber = 1;
        private int grade_;
        [DebuggerNonUserCode]
        public int Grade
        {
            get { return grade_; }
            set { grade_ = value; }
        }

        public const int ConsumeCowboysFieldNumber = 2;
        /// <summary>
        /// Entry codec: the int key uses inner tag 8 and the cost message uses inner tag 18, and
        /// each entry is framed under outer tag 18.
        /// </summary>
        private static readonly MapField<int, ForemanConsumeCowboyCostConfig>.Codec _map_consumeCowboys_codec
            = new MapField<int, ForemanConsumeCowboyCostConfig>.Codec(FieldCodec.ForInt32(8), FieldCodec.ForMessage(18, ForemanConsumeCowboyCostConfig.Parser), 18);
        private readonly MapField<int, ForemanConsumeCowboyCostConfig> consumeCowboys_ = new MapField<int, ForemanConsumeCowboyCostConfig>();
        [DebuggerNonUserCode]
        public MapField<int, ForemanConsumeCowboyCostConfig> ConsumeCowboys
        {
            get { return consumeCowboys_; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ForemanConsumeCowboyConfig);
        }

        [DebuggerNonUserCode]
        public bool Equals(ForemanConsumeCowboyConfig other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (Grade != other.Grade) return false;
            // Maps match when they hold the same keys with equal value messages; the order in
            // which entries were added does not matter.
            if (!ConsumeCowboys.Equals(other.ConsumeCowboys)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (Grade != 0) hash ^= Grade.GetHashCode();
            // The map's hash is mixed in even when the map is empty, unlike Grade, which is
            // skipped at zero.
            hash ^= ConsumeCowboys.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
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
            if (Grade != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Grade);
            }
            // Entries come after Grade. Each value is written as a length-prefixed nested
            // ForemanConsumeCowboyCostConfig.
            consumeCowboys_.WriteTo(output, _map_consumeCowboys_codec);
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Grade != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Grade);
            }
            // The map's total covers every entry's framing, key and nested value, counted with the
            // same codec WriteTo uses.
            size += consumeCowboys_.CalculateSize(_map_consumeCowboys_codec);
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ForemanConsumeCowboyConfig other)
        {
            if (other == null) return;
            // A zero Grade in other is taken as unset and does not overwrite this one.
            if (other.Grade != 0)
            {
                Grade = other.Grade;
            }
            // A key present in both maps takes other's value.
            consumeCowboys_.MergeFrom(other.consumeCowboys_);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // Reads until ReadTag returns 0. Repeated tag-18 records each add one entry, so a map
            // can arrive split across many records.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        Grade = input.ReadInt32();
                        break;
                    case 18:
                        // A key seen again in the stream takes the later value.
                        consumeCowboys_.AddEntriesFrom(input, _map_consumeCowboys_codec);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// A single int CostId as field 1. This is the value type of ForemanConsumeFoodConfig's Foods
    /// map.
    /// </summary>
    public sealed class ForemanConsumeFoodCostConfig : IMessage<ForemanConsumeFoodCostConfig>, IEquatable<ForemanConsumeFoodCostConfig>, IDeepCloneable<ForemanConsumeFoodCostConfig>
    {
        private static readonly MessageParser<ForemanConsumeFoodCostConfig> _parser = new MessageParser<ForemanConsumeFoodCostConfig>(() => new ForemanConsumeFoodCostConfig());
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<ForemanConsumeFoodCostConfig> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Entry 14 of the ForemanConfigReflection message-type list.
            get { return ForemanConfigReflection.Descriptor.MessageTypes[14]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ForemanConsumeFoodCostConfig()
        {
        }

        [DebuggerNonUserCode]
        public ForemanConsumeFoodCostConfig(ForemanConsumeFoodCostConfig other) : this()
        {
            costId_ = other.costId_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public ForemanConsumeFoodCostConfig Clone()
        {
            return new ForemanConsumeFoodCostConfig(this);
        }

        /// <summary>
        /// Here CostId is field 1 with tag 8, while in ForemanConsumeCowboyCostConfig it is field 2
        /// with tag 16. Bytes from one cost message read as the other would put a grade into
        /// CostId.
        /// </summary>
        public const int CostIdFieldNumber = 1;
        private int costId_;
        [DebuggerNonUserCode]
        public int CostId
        {
            get { return costId_; }
            set { costId_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ForemanConsumeFoodCostConfig);
        }

        [DebuggerNonUserCode]
        public bool Equals(ForemanConsumeFoodCostConfig other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (CostId != other.CostId) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // A zero CostId adds nothing, so a default message with no unknown fields hashes to 1.
            if (CostId != 0) hash ^= CostId.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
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
            // Only a nonzero CostId is written. A default message with no unknown fields
            // serialises to zero bytes.
            if (CostId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(CostId);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (CostId != 0)
            {
                // CostId 100 costs 1 + 1 = 2 bytes and CostId 200 costs 1 + 2 = 3 bytes, because
                // values from 128 up need a second varint byte.
                size += 1 + CodedOutputStream.ComputeInt32Size(CostId);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ForemanConsumeFoodCostConfig other)
        {
            if (other == null) return;
            // A zero CostId in other cannot clear the one here.
            if (other.CostId != 0)
            {
                CostId = other.CostId;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    // Field 1 as a varint; a repeated tag 8 keeps the last value read.
                    case 8:
                        CostId = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Holds a Grade and a Foods map from int keys to ForemanConsumeFoodCostConfig messages, with
    /// the same wire layout as the other two grade configs.
    /// </summary>
    public sealed class ForemanConsumeFoodConfig : IMessage<ForemanConsumeFoodConfig>, IEquatable<ForemanConsumeFoodConfig>, IDeepCloneable<ForemanConsumeFoodConfig>
    {
        private static readonly MessageParser<ForemanConsumeFoodConfig> _parser = new MessageParser<ForemanConsumeFoodConfig>(() => new ForemanConsumeFoodConfig());
        private UnknownFieldSet _unknownFields;

        [DebuggerNonUserCode]
        public static MessageParser<ForemanConsumeFoodConfig> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Entry 15 of the ForemanConfigReflection message-type list.
            get { return ForemanConfigReflection.Descriptor.MessageTypes[15]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public ForemanConsumeFoodConfig()
        {
        }

        [DebuggerNonUserCode]
        public ForemanConsumeFoodConfig(ForemanConsumeFoodConfig other) : this()
        {
            grade_ = other.grade_;
            // The map is cloned so that the copy and the original can gain or lose entries
            // independently.
            foods_ = other.foods_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public ForemanConsumeFoodConfig Clone()
        {
            return new ForemanConsumeFoodConfig(this);
        }

        public const int GradeFieldNumber = 1;
        private int grade_;
        [DebuggerNonUserCode]
        public int Grade
        {
            get { return grade_; }
            set { grade_ = value; }
        }

        public const int FoodsFieldNumber = 2;
        /// <summary>
        /// Inside each entry the int key uses tag 8 and the ForemanConsumeFoodCostConfig value uses
        /// tag 18, and the outer field tag is also 18.
        /// </summary>
        private static readonly MapField<int, ForemanConsumeFoodCostConfig>.Codec _map_foods_codec
            = new MapField<int, ForemanConsumeFoodCostConfig>.Codec(FieldCodec.ForInt32(8), FieldCodec.ForMessage(18, ForemanConsumeFoodCostConfig.Parser), 18);
        private readonly MapField<int, ForemanConsumeFoodCostConfig> foods_ = new MapField<int, ForemanConsumeFoodCostConfig>();
        [DebuggerNonUserCode]
        public MapField<int, ForemanConsumeFoodCostConfig> Foods
        {
            get { return foods_; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as ForemanConsumeFoodConfig);
        }

        [DebuggerNonUserCode]
        public bool Equals(ForemanConsumeFoodConfig other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (Grade != other.Grade) return false;
            // Compares the Foods contents entry by entry, not the map references.
            if (!Foods.Equals(other.Foods)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (Grade != 0) hash ^= Grade.GetHashCode();
            // The map's hash always takes part, even for an empty map.
            hash ^= Foods.GetHashCode();
            if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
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
            if (Grade != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Grade);
            }
            // Each entry goes out as its own length-delimited record after the Grade field;
            // nothing is written for an empty map.
            foods_.WriteTo(output, _map_foods_codec);
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(output);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Grade != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Grade);
            }
            // Counted with the same codec as WriteTo, so the map part of the size matches the
            // written bytes.
            size += foods_.CalculateSize(_map_foods_codec);
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(ForemanConsumeFoodConfig other)
        {
            if (other == null) return;
            // Grade is overwritten only by a nonzero value from other.
            if (other.Grade != 0)
            {
                Grade = other.Grade;
            }
            // A key that already exists here takes other's value.
            foods_.MergeFrom(other.foods_);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // Loops until ReadTag returns 0, applying each field in the order it appears in the
            // stream.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                    case 8:
                        Grade = input.ReadInt32();
                        break;
                    case 18:
                        // Adds one map entry per tag-18 record, and a duplicate key replaces the
                        // earlier value.
                        foods_.AddEntriesFrom(input, _map_foods_codec);
                        break;
                }
            }
        }
    }
