/*
 * Defines a protobuf message for one PVE stage (id, order, name, pass-reward id, team limit and a
 * repeated list of ability ids), plus client-side members that are never serialized. WriteTo,
 * CalculateSize and both MergeFrom overloads must agree on the same tags, and only non-default
 * scalars go on the wire. ReloadProductLineConfig turns the Abilities ids into ProductLineConfig
 * entries through the ability config cache, and getProductLineConfigData searches that list.
 * HadBoss and the pass-reward helpers query global data handlers by StageId and PassRewardId.
 * ReloadProductLineConfig also clears the HadBoss cache, so the next read queries the stage again.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Collections.Generic;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

public sealed class PveStageListData : pb::IMessage<PveStageListData> {
    /// <summary>
    /// Filled only by ReloadProductLineConfig. It is not copied by the copy constructor and takes
    /// no part in Equals, GetHashCode or serialization, and neither do ChapterId and Order.
    /// </summary>
    public List<ProductLineConfig> ProductLineConfig = new List<ProductLineConfig>();
    public int ChapterId;
    public int Order;
    /// <summary>
    /// Cache for HadBoss. Once _checkHadBoss is true, _hadBoss is returned without another lookup
    /// until ReloadProductLineConfig clears the flag.
    /// </summary>
    private bool _checkHadBoss = false,_hadBoss = false;

    /// <summary>
    /// Shared parser whose factory creates an empty instance that MergeFrom(CodedInputStream) then
    /// fills.
    /// </summary>
    private static readonly pb::MessageParser<PveStageListData> _parser = new pb::MessageParser<PveStageListData>(() => new PveStageListData());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PveStageListData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        get { return global::PveConfigReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PveStageListData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PveStageListData(PveStageListData other) : this() {
        stageId_ = other.stageId_;
        stageOrder_ = other.stageOrder_;
        name_ = other.name_;
        passRewardId_ = other.passRewardId_;
        teamLimit_ = other.teamLimit_;
        abilities_ = other.abilities_.Clone();
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PveStageListData Clone() {
        return new PveStageListData(this);
    }

    public const int StageIdFieldNumber = 1;
    private int stageId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StageId {
        get { return stageId_; }
        set {
            stageId_ = value;
        }
    }

    public const int StageOrderFieldNumber = 2;
    private int stageOrder_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StageOrder {
        get { return stageOrder_; }
        set {
            stageOrder_ = value;
        }
    }

    public const int NameFieldNumber = 3;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Name {
        get { return name_; }
        set {
            // A null name throws here, so Name is never null, and the `Name.Length` checks below
            // rely on that.
            name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    public const int PassRewardIdFieldNumber = 4;
    private int passRewardId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassRewardId {
        get { return passRewardId_; }
        set {
            passRewardId_ = value;
        }
    }

    public const int TeamLimitFieldNumber = 5;
    private int teamLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamLimit {
        get { return teamLimit_; }
        set {
            teamLimit_ = value;
        }
    }

    public const int AbilitiesFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2, so the ability ids are written as one packed,
    /// length-delimited block.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_abilities_codec
        = pb::FieldCodec.ForInt32(50);
    private readonly pbc::RepeatedField<int> abilities_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Abilities {
        get { return abilities_; }
    }

    /// <summary>
    /// Lazy: the first read fetches the stage's battle info for the current StageId and keeps its
    /// "hadBoss" flag. Changing StageId afterwards does not clear the cache; only
    /// ReloadProductLineConfig does.
    /// </summary>
    public bool HadBoss {
        get {
            if (_checkHadBoss) {
                return _hadBoss;
            }
            _checkHadBoss = true;
            Dictionary<string, object> stageConfig = DataHandler<PveDataHandler>.Instance.getBattleStageInfo(StageId);
            _hadBoss = stageConfig.boolValue("hadBoss");
            return _hadBoss;
        }
    }

    /// <summary>
    /// Rebuilds ProductLineConfig in the order of Abilities. Ids missing from the ability cache,
    /// and abilities with no product-line config, are skipped, so the list can be shorter than
    /// Abilities.
    /// </summary>
    public void ReloadProductLineConfig() {
        this.ProductLineConfig.Clear();
        // Clears the HadBoss cache so a reload also refreshes the boss flag on the next read.
        _checkHadBoss = false;
        foreach (int id in Abilities) {
            AbilityConfig data = ConfigHandler<AbilityDataHandler>.Instance.GetCacheData(id);
            if (data == null) {
                continue;
            }
            var tmpProductLineConfig = data.GetParamProductLineConfigData();
            if (tmpProductLineConfig != null) {
                this.ProductLineConfig.Add(tmpProductLineConfig);
            }
        }
    }

    public ProductLineConfig getProductLineConfigData(string key) {
        // Returns the first entry whose ObjectKey equals key, or the type's default when none
        // matches.
        return this.ProductLineConfig.Find(x => x.ObjectKey == key);
    }
    public List<ObjectKeyCount> getShowPassRewardList() {
        // Queries the reward handler on every call; nothing is cached.
        List<ObjectKeyCount> RewardList=ConfigHandler<RewardDataHandler>.Instance.GetRewardList(PassRewardId);
        return RewardList;
    }

    public List<ObjectKeyCount> getPassRewardList() {
        return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(PassRewardId);
    }

    /// <summary>
    /// Uses only the last entry of the pass-reward list. It returns that entry's object config when
    /// the entry has a key and the object lookup succeeds; otherwise it returns null.
    /// </summary>
    public ObjectConfig getPassRewardForemanData() {
        List<ObjectKeyCount> passRewards = this.getPassRewardList();
        ObjectKeyCount rewardObj = passRewards.objectValue(passRewards.Count - 1);
        if (rewardObj.Key!=null) {
            ObjectConfig data = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rewardObj.Key);
            if (data != null) {
                return data;
            }
        }
        return null;
    }
     /// <summary>
     /// Applies the same checks as getPassRewardForemanData but returns the reward entry itself, so
     /// a non-null result means its object config exists.
     /// </summary>
     public ObjectKeyCount getPassReward() {
        List<ObjectKeyCount> passRewards = this.getPassRewardList();
        ObjectKeyCount rewardObj = passRewards.objectValue(passRewards.Count - 1);
        if (rewardObj.Key!=null) {
            ObjectConfig data = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rewardObj.Key);
            if (data != null) {
                return rewardObj;
            }
        }
        return null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
        return Equals(other as PveStageListData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PveStageListData other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        if (StageId != other.StageId) return false;
        if (StageOrder != other.StageOrder) return false;
        if (Name != other.Name) return false;
        if (PassRewardId != other.PassRewardId) return false;
        if (TeamLimit != other.TeamLimit) return false;
        if (!abilities_.Equals(other.abilities_)) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
        // Fields at their default value are left out of the hash, in line with WriteTo skipping
        // them. This keeps equal messages at equal hashes.
        int hash = 1;
        if (StageId != 0) hash ^= StageId.GetHashCode();
        if (StageOrder != 0) hash ^= StageOrder.GetHashCode();
        if (Name.Length != 0) hash ^= Name.GetHashCode();
        if (PassRewardId != 0) hash ^= PassRewardId.GetHashCode();
        if (TeamLimit != 0) hash ^= TeamLimit.GetHashCode();
        hash ^= abilities_.GetHashCode();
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
        if (StageId != 0) {
            // Tag = field number × 8 + wire type: field 1 as a varint gives 1 × 8 + 0 = 8.
            // Likewise 16, 26 (field 3, string: 3 × 8 + 2), 32 and 40.
            output.WriteRawTag(8);
            output.WriteInt32(StageId);
        }
        if (StageOrder != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(StageOrder);
        }
        if (Name.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Name);
        }
        if (PassRewardId != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(PassRewardId);
        }
        if (TeamLimit != 0) {
            output.WriteRawTag(40);
            output.WriteInt32(TeamLimit);
        }
        abilities_.WriteTo(output, _repeated_abilities_codec);
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
        int size = 0;
        if (StageId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(StageId);
        }
        if (StageOrder != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(StageOrder);
        }
        if (Name.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
        }
        if (PassRewardId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(PassRewardId);
        }
        if (TeamLimit != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamLimit);
        }
        size += abilities_.CalculateSize(_repeated_abilities_codec);
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PveStageListData other) {
        if (other == null) {
            return;
        }
        if (other.StageId != 0) {
            StageId = other.StageId;
        }
        if (other.StageOrder != 0) {
            StageOrder = other.StageOrder;
        }
        if (other.Name.Length != 0) {
            Name = other.Name;
        }
        if (other.PassRewardId != 0) {
            PassRewardId = other.PassRewardId;
        }
        if (other.TeamLimit != 0) {
            TeamLimit = other.TeamLimit;
        }
        abilities_.Add(other.abilities_);
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    // Unrecognised tags are kept in _unknownFields, so WriteTo can pass them
                    // through unchanged.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    StageId = input.ReadInt32();
                    break;
                }
                case 16: {
                    StageOrder = input.ReadInt32();
                    break;
                }
                case 26: {
                    Name = input.ReadString();
                    break;
                }
                case 32: {
                    PassRewardId = input.ReadInt32();
                    break;
                }
                case 40: {
                    TeamLimit = input.ReadInt32();
                    break;
                }
                // Accepts both packed (50, wire type 2) and unpacked (48 = 6 × 8 + 0) encodings of
                // the ability ids.
                case 50:
                case 48: {
                    abilities_.AddEntriesFrom(input, _repeated_abilities_codec);
                    break;
                }
            }
        }
    }
}
#endregion
