/*
 * Defines a protobuf message for one raid (id, order, count, title) with two int-keyed maps of
 * refresh configs and stage configs. It also holds a raw config dictionary that never reaches the
 * wire. WriteTo, CalculateSize and MergeFrom(CodedInputStream) share tags 8, 16, 24 and 34 for the
 * scalars and 42 and 50 for the map entries. The static map codecs fix how each entry is framed.
 * Scalars left at their default are not written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Collections.Generic;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

public sealed class RaidConfig : pb::IMessage<RaidConfig> {
    /// <summary>
    /// Set only through ReloadConfig. It is not copied by the copy constructor and takes no part in
    /// Equals, GetHashCode or serialization.
    /// </summary>
    private Dictionary<string, object> _config;

    private static readonly pb::MessageParser<RaidConfig> _parser = new pb::MessageParser<RaidConfig>(() => new RaidConfig());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<RaidConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        get { return global::RaidConfigReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RaidConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RaidConfig(RaidConfig other) : this() {
        id_ = other.id_;
        order_ = other.order_;
        count_ = other.count_;
        title_ = other.title_;
        refresh_ = other.refresh_.Clone();
        stage_ = other.stage_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public RaidConfig Clone() {
        return new RaidConfig(this);
    }

    public Dictionary<string, object> Config {
        get { return _config; }
    }

    public void ReloadConfig(Dictionary<string, object> config) {
        // Stores the reference itself, so later changes to the caller's dictionary show through
        // Config.
        _config = config;
    }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
        get { return id_; }
        set {
            id_ = value;
        }
    }

    public const int OrderFieldNumber = 2;
    private int order_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Order {
        get { return order_; }
        set {
            order_ = value;
        }
    }

    public const int CountFieldNumber = 3;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
        get { return count_; }
        set {
            count_ = value;
        }
    }

    public const int TitleFieldNumber = 4;
    private string title_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Title {
        get { return title_; }
        set {
            title_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    public const int RefreshFieldNumber = 5;
    /// <summary>
    /// Each map entry is framed as a nested message: the key under tag 8 (field 1, varint) and the
    /// value under tag 18 (field 2, length-delimited). The whole entry goes under tag 42, which is
    /// field 5 × 8 + wire type 2.
    /// </summary>
    private static readonly pbc::MapField<int, global::RaidRefreshConfig>.Codec _map_refresh_codec
        = new pbc::MapField<int, global::RaidRefreshConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::RaidRefreshConfig.Parser), 42);
    private readonly pbc::MapField<int, global::RaidRefreshConfig> refresh_ = new pbc::MapField<int, global::RaidRefreshConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::RaidRefreshConfig> Refresh {
        get { return refresh_; }
    }

    public const int StageFieldNumber = 6;
    /// <summary>
    /// Same entry layout as Refresh, framed under tag 50 (field 6 × 8 + 2).
    /// </summary>
    private static readonly pbc::MapField<int, global::RaidStageConfig>.Codec _map_stage_codec
        = new pbc::MapField<int, global::RaidStageConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::RaidStageConfig.Parser), 50);
    private readonly pbc::MapField<int, global::RaidStageConfig> stage_ = new pbc::MapField<int, global::RaidStageConfig>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<int, global::RaidStageConfig> Stage {
        get { return stage_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
        return Equals(other as RaidConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(RaidConfig other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        if (Id != other.Id) return false;
        if (Order != other.Order) return false;
        if (Count != other.Count) return false;
        if (Title != other.Title) return false;
        if (!Refresh.Equals(other.Refresh)) return false;
        if (!Stage.Equals(other.Stage)) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
        // Default scalars are skipped, in line with WriteTo, so equal messages hash the same.
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        if (Order != 0) hash ^= Order.GetHashCode();
        if (Count != 0) hash ^= Count.GetHashCode();
        if (Title.Length != 0) hash ^= Title.GetHashCode();
        hash ^= Refresh.GetHashCode();
        hash ^= Stage.GetHashCode();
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
        if (Id != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Id);
        }
        if (Order != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Order);
        }
        if (Count != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Count);
        }
        if (Title.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(Title);
        }
        // Each map writes one tagged entry per key, under tag 42 for Refresh and 50 for Stage.
        refresh_.WriteTo(output, _map_refresh_codec);
        stage_.WriteTo(output, _map_stage_codec);
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
        int size = 0;
        if (Id != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
        }
        if (Order != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
        }
        if (Count != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
        }
        if (Title.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Title);
        }
        size += refresh_.CalculateSize(_map_refresh_codec);
        size += stage_.CalculateSize(_map_stage_codec);
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(RaidConfig other) {
        if (other == null) {
            return;
        }
        if (other.Id != 0) {
            Id = other.Id;
        }
        if (other.Order != 0) {
            Order = other.Order;
        }
        if (other.Count != 0) {
            Count = other.Count;
        }
        if (other.Title.Length != 0) {
            Title = other.Title;
        }
        // Entries from other are added to the maps. On a duplicate key, other's entry replaces
        // the old one.
        refresh_.MergeFrom(other.refresh_);
        stage_.MergeFrom(other.stage_);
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
                case 8: {
                    Id = input.ReadInt32();
                    break;
                }
                case 16: {
                    Order = input.ReadInt32();
                    break;
                }
                case 24: {
                    Count = input.ReadInt32();
                    break;
                }
                case 34: {
                    Title = input.ReadString();
                    break;
                }
                case 42: {
                    // Each tag-42 or tag-50 record holds one entry, so a map grows one record at a
                    // time. A repeated key takes the later value.
                    refresh_.AddEntriesFrom(input, _map_refresh_codec);
                    break;
                }
                case 50: {
                    stage_.AddEntriesFrom(input, _map_stage_codec);
                    break;
                }
            }
        }
    }
}

#endregion
