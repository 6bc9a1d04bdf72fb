/*
 * Two protocol-buffer messages for foreman abilities: AbilityConfig holds an ability's id,
 * description key, effect kind, product line and timings, and AbilityAttributeLevelConfig holds
 * the effect time and cooldown for one level. Both read and write the standard wire format through
 * CodedInputStream and CodedOutputStream. They skip zero and empty values and carry unrecognised
 * fields in _unknownFields, so those fields survive a parse-and-write round trip. Each class also
 * caches display strings: durations formatted by DateTimeFormatter and, for AbilityConfig, a
 * localized description whose placeholders depend on the effect kind. GetShowDesc joins the two by
 * fetching a level entry through AbilityDataHandler and reusing its cached duration strings.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///*
/// 等级技能属性配置
/// </summary>
public sealed class AbilityAttributeLevelConfig : pb::IMessage<AbilityAttributeLevelConfig> {

    /// <summary>
    /// Cache for EffectTimeString; null means not yet formatted. The copy constructor does not copy
    /// it, so a clone formats again on its first read.
    /// </summary>
    private string _effectTimeString;
    /// <summary>
    /// 效果持续时间（秒）
    /// </summary>
    public string EffectTimeString
    {
        get
        {
            // The text is formatted once and then reused. Nothing in this class clears the cache,
            // so a later change to EffectTime keeps returning the earlier text.
            if (_effectTimeString != null)
                return _effectTimeString;

            _effectTimeString = DateTimeFormatter.Default.GetFormatString(EffectTime);
            return _effectTimeString;
        }
    }

    /// <summary>
    /// Cache for CooldownString. It is filled on first read and, like the effect-time cache, is
    /// neither copied by the copy constructor nor cleared afterwards.
    /// </summary>
    private string _cooldownString;
    /// <summary>
    /// 效果冷却时间（秒）
    /// </summary>
    public string CooldownString
    {
        get
        {
            if (_cooldownString != null)
                return _cooldownString;

            _cooldownString = DateTimeFormatter.Default.GetFormatString(Cooldown);
            return _cooldownString;
        }
    }

    /// <summary>
    /// One shared parser; its factory makes an empty message that MergeFrom(CodedInputStream) then
    /// fills from the input.
    /// </summary>
    private static readonly pb::MessageParser<AbilityAttributeLevelConfig> _parser = new pb::MessageParser<AbilityAttributeLevelConfig>(() => new AbilityAttributeLevelConfig());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not handle. WriteTo emits them
    /// again and Equals compares them.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AbilityAttributeLevelConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        // Index 1 in the shared file descriptor's message list; AbilityConfig takes index 0.
        get { return global::AbilityConfigReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityAttributeLevelConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityAttributeLevelConfig(AbilityAttributeLevelConfig other) : this() {
        level_ = other.level_;
        effectTime_ = other.effectTime_;
        cooldown_ = other.cooldown_;
        // Unknown fields are cloned so the copy and the source do not share one mutable set. The
        // cached display strings stay null in the copy.
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityAttributeLevelConfig Clone() {
        return new AbilityAttributeLevelConfig(this);
    }

    /// <summary>
    /// Field number 1 with wire type 0 (varint) gives the tag 1 &lt;&lt; 3 | 0 = 8 used in WriteTo
    /// and MergeFrom.
    /// </summary>
    public const int LevelFieldNumber = 1;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
        get { return level_; }
        set {
            level_ = value;
        }
    }

    /// <summary>
    /// Field 2, giving tag 16; the raw integer behind EffectTimeString.
    /// </summary>
    public const int EffectTimeFieldNumber = 2;
    private int effectTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EffectTime {
        get { return effectTime_; }
        set {
            effectTime_ = value;
        }
    }

    /// <summary>
    /// Field 3, giving tag 24; the raw integer behind CooldownString.
    /// </summary>
    public const int CooldownFieldNumber = 3;
    private int cooldown_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cooldown {
        get { return cooldown_; }
        set {
            cooldown_ = value;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
        return Equals(other as AbilityAttributeLevelConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AbilityAttributeLevelConfig other) {
        // A null argument is never equal, and neither is an object of another type passed in
        // through Equals(object), since the as cast turns it into null.
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        // Known fields are compared one by one, then unknown fields; the cached strings play no
        // part in equality.
        if (Level != other.Level) return false;
        if (EffectTime != other.EffectTime) return false;
        if (Cooldown != other.Cooldown) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
        // The hash starts at 1 and is XORed with the hash of each non-zero field. A message with
        // all fields zero and no unknown fields therefore hashes to 1, just as zero fields are
        // left out of the wire form.
        int hash = 1;
        if (Level != 0) hash ^= Level.GetHashCode();
        if (EffectTime != 0) hash ^= EffectTime.GetHashCode();
        if (Cooldown != 0) hash ^= Cooldown.GetHashCode();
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
        // Default values are not written: a zero field costs no bytes and reads back as zero. For
        // example, Level 5 writes tag byte 8 followed by varint 5.
        if (Level != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Level);
        }
        if (EffectTime != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(EffectTime);
        }
        if (Cooldown != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Cooldown);
        }
        // Unknown fields are written last, after all known ones.
        if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
        int size = 0;
        if (Level != 0) {
            // Each field costs one byte for the tag, because every field number here is below 16,
            // plus the varint length of its value. Level 5 adds 2 bytes and Level 300 adds 3. A
            // negative value adds 11, because int32 negatives are sign-extended to ten varint
            // bytes.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
        }
        if (EffectTime != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectTime);
        }
        if (Cooldown != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cooldown);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AbilityAttributeLevelConfig other) {
        // Merging null does nothing.
        if (other == null) {
            return;
        }
        // Only non-zero values overwrite, so a merge can never reset a field back to zero.
        if (other.Level != 0) {
            Level = other.Level;
        }
        if (other.EffectTime != 0) {
            EffectTime = other.EffectTime;
        }
        if (other.Cooldown != 0) {
            Cooldown = other.Cooldown;
        }
        // The unknown fields of both messages are combined rather than replaced.
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // ReadTag returns 0 at the end of the input, which ends the loop. If a field appears
        // twice, its last value is kept.
        while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    // Any unlisted tag is stored as an unknown field instead of failing. This
                    // includes a known field number sent with a different wire type, such as tag
                    // 10 for field 1.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    Level = input.ReadInt32();
                    break;
                }
                case 16: {
                    EffectTime = input.ReadInt32();
                    break;
                }
                case 24: {
                    Cooldown = input.ReadInt32();
                    break;
                }
            }
        }
    }
}

/// <summary>
/// *
/// 工头技能配置
/// </summary>
public sealed class AbilityConfig : pb::IMessage<AbilityConfig> {

    /// <summary>
    /// ShowDesc branches on these values of Effect. Any other value, including none and the empty
    /// default, gets the plain localized Desc.
    /// </summary>
    public const string EffectTypeNone = "none";
    public const string EffectTypeOpenLine = "openLine";
    public const string EffectTypeAddLine = "addLine";

    /// <summary>
    /// Format for an inline image tag, with {0} taking the icon path. For example, an Url of
    /// icon.png becomes &lt;img src='icon.png' width='110' height='110'/&gt;.
    /// </summary>
    public static string OreDescURL = "<img src='{0}' width='110' height='110'/>";

    /// <summary>
    /// Cached result of ShowDesc; null means it must be rebuilt, which ChangeLanguage forces.
    /// </summary>
    private string _showDesc;

    public string ShowDesc
    {
        get
        {
            if (_showDesc != null)
            {
                return _showDesc;
            }

            // For addLine, the localized Desc is formatted with three values. {0} is the icon tag
            // of the product line's object, {1} is the product line's cycle Time and {2} is this
            // ability's EffectTime; both times go through DateTimeFormatter.
            if (Effect == EffectTypeAddLine)
            {
                int productLineId = ProductLineId;
                ProductLineConfig productLine = DataHandler<ProductLineDataHandler>.Instance.GetConfigData(productLineId);
                // Each failed lookup in this chain returns string.Empty without caching it, so the
                // next read retries the whole chain.
                if (productLine == null)
                {
                    return string.Empty;
                }

                ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(productLine.ObjectKey);
                if (objectConfig == null)
                {
                    return string.Empty;
                }

                string url = string.Empty;
                // Objects of type resource take their icon from ResourceData.Url. Every other type
                // is looked up as an ore and uses its DropIcon.
                if (objectConfig.Type == "resource")
                {
                    ResourceData resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(objectConfig.Fid);
                    if (resourceData == null)
                    {
                        return string.Empty;
                    }

                    url = string.Format(OreDescURL, resourceData.Url);
                }
                else
                {
                    OreConfig oreConfig = DataHandler<OreDataHandler>.Instance.GetConfigData(objectConfig.Fid);
                    if (oreConfig == null)
                    {
                        return string.Empty;
                    }

                    url = string.Format(OreDescURL, oreConfig.DropIcon);
                }

                string orginStr = Common.LocalizedStringForKey(Desc);

                string effectTimeStr = DateTimeFormatter.Default.GetFormatString(EffectTime);
                string cycleTimeStr = DateTimeFormatter.Default.GetFormatString(productLine.Time);
                _showDesc = string.Format(orginStr, url, cycleTimeStr, effectTimeStr);

                return _showDesc;
            }
            else if (Effect == EffectTypeOpenLine)
            {
                // For openLine, {0} is EffectTime and {1} is Cooldown, the same placeholder order
                // that GetShowDesc uses.
                string effectTimeStr = DateTimeFormatter.Default.GetFormatString(EffectTime);
                string cooldownStr = DateTimeFormatter.Default.GetFormatString(Cooldown);
                _showDesc = string.Format(Common.LocalizedStringForKey(Desc), effectTimeStr, cooldownStr);
                return _showDesc;
            }

            // Other effects show the localized Desc with no formatting call, so any placeholders
            // in that text stay as literal characters.
            _showDesc = Common.LocalizedStringForKey(Desc);

            return _showDesc;
        }
    }

    /// <summary>
    /// Drops the cached ShowDesc so the next read localizes Desc again. The per-level strings
    /// cached in AbilityAttributeLevelConfig are not touched.
    /// </summary>
    public void ChangeLanguage()
    {
        _showDesc = null;
    }

    /// <summary>
    /// 获得科技树关联的数据
    /// </summary>
    public ProductLineConfig GetParamProductLineConfigData()
    {
        // This is the same lookup ShowDesc makes for addLine, and ShowDesc treats a null result
        // there as possible.
        int productLineId = ProductLineId;
        return DataHandler<ProductLineDataHandler>.Instance.GetConfigData(productLineId);
    }

    public string GetShowDesc(int grade, int tier, int level)
    {
        // Fetches the level entry for grade, tier and level, then fills {0} with its effect time
        // and {1} with its cooldown, reusing that entry's cached strings. Unlike ShowDesc, this
        // result is not cached.
        AbilityAttributeLevelConfig attributeConfig = ConfigHandler<AbilityDataHandler>.Instance.GetAbilityConfig(grade, tier, level);
        return string.Format(Common.LocalizedStringForKey(Desc), attributeConfig.EffectTimeString, attributeConfig.CooldownString);
    }

    private static readonly pb::MessageParser<AbilityConfig> _parser = new pb::MessageParser<AbilityConfig>(() => new AbilityConfig());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AbilityConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
        // Index 0: AbilityConfig is the first message in the shared file descriptor.
        get { return global::AbilityConfigReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityConfig(AbilityConfig other) : this() {
        id_ = other.id_;
        desc_ = other.desc_;
        effect_ = other.effect_;
        productLineId_ = other.productLineId_;
        effectTime_ = other.effectTime_;
        cooldown_ = other.cooldown_;
        // All six wire fields are copied and unknown fields are cloned. The ShowDesc cache is not
        // copied, so a clone rebuilds it on first read.
        _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AbilityConfig Clone() {
        return new AbilityConfig(this);
    }

    /// <summary>
    /// Tags below follow field &lt;&lt; 3 | wire type. The varint fields 1, 4, 5 and 6 give 8, 32,
    /// 40 and 48, and the length-delimited strings 2 and 3 give 18 and 26.
    /// </summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
        get { return id_; }
        set {
            id_ = value;
        }
    }

    public const int DescFieldNumber = 2;
    /// <summary>
    /// Holds the key passed to Common.LocalizedStringForKey. It starts as an empty string, and the
    /// setter's CheckNotNull throws ArgumentNullException on null, so Desc.Length never meets a
    /// null.
    /// </summary>
    private string desc_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Desc {
        get { return desc_; }
        set {
            desc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    public const int EffectFieldNumber = 3;
    /// <summary>
    /// ShowDesc compares this against the EffectType constants. The empty default falls to the
    /// plain-description branch.
    /// </summary>
    private string effect_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Effect {
        get { return effect_; }
        set {
            effect_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    public const int ProductLineIdFieldNumber = 4;
    /// <summary>
    /// Id of the ProductLineConfig used by ShowDesc's addLine branch and by
    /// GetParamProductLineConfigData.
    /// </summary>
    private int productLineId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ProductLineId {
        get { return productLineId_; }
        set {
            productLineId_ = value;
        }
    }

    public const int EffectTimeFieldNumber = 5;
    private int effectTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EffectTime {
        get { return effectTime_; }
        set {
            effectTime_ = value;
        }
    }

    public const int CooldownFieldNumber = 6;
    private int cooldown_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Cooldown {
        get { return cooldown_; }
        set {
            cooldown_ = value;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
        return Equals(other as AbilityConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AbilityConfig other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        if (Id != other.Id) return false;
        if (Desc != other.Desc) return false;
        if (Effect != other.Effect) return false;
        if (ProductLineId != other.ProductLineId) return false;
        if (EffectTime != other.EffectTime) return false;
        if (Cooldown != other.Cooldown) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
        int hash = 1;
        if (Id != 0) hash ^= Id.GetHashCode();
        // Empty strings are skipped just like zero ints, matching what WriteTo leaves out.
        if (Desc.Length != 0) hash ^= Desc.GetHashCode();
        if (Effect.Length != 0) hash ^= Effect.GetHashCode();
        if (ProductLineId != 0) hash ^= ProductLineId.GetHashCode();
        if (EffectTime != 0) hash ^= EffectTime.GetHashCode();
        if (Cooldown != 0) hash ^= Cooldown.GetHashCode();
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
        // A string is written as tag, varint byte length and UTF-8 bytes; an empty string is not
        // written at all.
        if (Desc.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Desc);
        }
        if (Effect.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(Effect);
        }
        if (ProductLineId != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(ProductLineId);
        }
        if (EffectTime != 0) {
            output.WriteRawTag(40);
            output.WriteInt32(EffectTime);
        }
        if (Cooldown != 0) {
            output.WriteRawTag(48);
            output.WriteInt32(Cooldown);
        }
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
        if (Desc.Length != 0) {
            // ComputeStringSize counts the length prefix and the UTF-8 bytes, so a Desc of abc
            // adds 1 + 1 + 3 = 5.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Desc);
        }
        if (Effect.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Effect);
        }
        if (ProductLineId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProductLineId);
        }
        if (EffectTime != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectTime);
        }
        if (Cooldown != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cooldown);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AbilityConfig other) {
        if (other == null) {
            return;
        }
        if (other.Id != 0) {
            Id = other.Id;
        }
        // An empty string in other counts as unset and does not clear Desc.
        if (other.Desc.Length != 0) {
            Desc = other.Desc;
        }
        if (other.Effect.Length != 0) {
            Effect = other.Effect;
        }
        if (other.ProductLineId != 0) {
            ProductLineId = other.ProductLineId;
        }
        if (other.EffectTime != 0) {
            EffectTime = other.EffectTime;
        }
        if (other.Cooldown != 0) {
            Cooldown = other.Cooldown;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
        uint tag;
        // Same loop as in AbilityAttributeLevelConfig: tags are read until 0, the last occurrence
        // of a field wins, and unknown tags are kept in _unknownFields.
        while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                    break;
                case 8: {
                    Id = input.ReadInt32();
                    break;
                }
                case 18: {
                    Desc = input.ReadString();
                    break;
                }
                case 26: {
                    Effect = input.ReadString();
                    break;
                }
                case 32: {
                    ProductLineId = input.ReadInt32();
                    break;
                }
                case 40: {
                    EffectTime = input.ReadInt32();
                    break;
                }
                case 48: {
                    Cooldown = input.ReadInt32();
                    break;
                }
            }
        }
    }
}

#endregion

#endregion Designer generated code
