/*
 * Holds one guide trigger configuration record as a protobuf message with twenty-five fields:
 * mostly int32 values, two strings, one bool, a nested GuideConditionConfig and a repeated int32
 * list of guide ids. Data enters through Parser or MergeFrom(CodedInputStream), which dispatches
 * on wire tags, and leaves through WriteTo, whose byte count CalculateSize predicts using the same
 * skip-default rules. Fields at their default (0, false, empty string, null message) are left off
 * the wire, ignored by GetHashCode and skipped by MergeFrom(GuideTriggerConfig), so a zero value
 * cannot be told apart from an absent one. Tags this class does not recognise are kept in
 * _unknownFields and written back out, so they survive a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
///触发引导配置
/// </summary>
[global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
public sealed class GuideTriggerConfig : pb::IMessage<GuideTriggerConfig>
{
  /// <summary>
  /// Shared parser whose factory builds an empty GuideTriggerConfig for each parse, then fills it
  /// through MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<GuideTriggerConfig> _parser = new pb::MessageParser<GuideTriggerConfig>(() => new GuideTriggerConfig());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in; every user checks for null before
  /// touching it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<GuideTriggerConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Looks up entry 3 of the message types listed by GuideConfigReflection.Descriptor;
    // reflection-based library code such as the JSON formatter used by ToString finds this
    // message's fields through it.
    get { return global::GuideConfigReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideTriggerConfig() {
  }

  /// <summary>
  /// Copy constructor used by Clone: plain values and strings are assigned directly, while the
  /// nested message, the list and the unknown fields get their own copies, so changing the copy
  /// leaves the source untouched.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideTriggerConfig(GuideTriggerConfig other) : this() {
    limit_ = other.limit_;
    // A null Condition stays null rather than becoming an empty message, because null is what
    // marks the field as absent in WriteTo and GetHashCode.
    condition_ = other.condition_ != null ? other.condition_.Clone() : null;
    tabName_ = other.tabName_;
    mantoId_ = other.mantoId_;
    level_ = other.level_;
    exp_ = other.exp_;
    tradeId_ = other.tradeId_;
    // The list is cloned because guideIds_ is readonly and shared references would let edits to
    // one message show up in the other.
    guideIds_ = other.guideIds_.Clone();
    guideId_ = other.guideId_;
    cowboyPackageId_ = other.cowboyPackageId_;
    userLevel_ = other.userLevel_;
    complexId_ = other.complexId_;
    foodId_ = other.foodId_;
    resourceName_ = other.resourceName_;
    idleCowboyCount_ = other.idleCowboyCount_;
    stageId_ = other.stageId_;
    chapterId_ = other.chapterId_;
    oreCount_ = other.oreCount_;
    slotIndex_ = other.slotIndex_;
    isFree_ = other.isFree_;
    foodCount_ = other.foodCount_;
    collectCoins_ = other.collectCoins_;
    targetId_ = other.targetId_;
    saveMantoId_ = other.saveMantoId_;
    newbieCompleteTradeCount_ = other.newbieCompleteTradeCount_;
    // UnknownFieldSet.Clone is given a possibly null set; the copy keeps whatever unrecognised
    // data the source carried.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Returns a deep copy through the copy constructor, so the caller may edit either object freely.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public GuideTriggerConfig Clone() {
    return new GuideTriggerConfig(this);
  }

  /// <summary>Field number for the "limit" field.</summary>
  public const int LimitFieldNumber = 1;
  private int limit_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Limit {
    get { return limit_; }
    set {
      limit_ = value;
    }
  }

  /// <summary>Field number for the "condition" field.</summary>
  public const int ConditionFieldNumber = 2;
  /// <summary>
  /// Null means the condition is absent; MergeFrom creates it on demand before merging into it.
  /// </summary>
  private global::GuideConditionConfig condition_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::GuideConditionConfig Condition {
    get { return condition_; }
    set {
      condition_ = value;
    }
  }

  /// <summary>Field number for the "tabName" field.</summary>
  public const int TabNameFieldNumber = 3;
  /// <summary>
  /// Starts as an empty string rather than null, and the setter below rejects null, so
  /// TabName.Length is always safe to read in GetHashCode, WriteTo, CalculateSize and MergeFrom.
  /// </summary>
  private string tabName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string TabName {
    get { return tabName_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule above;
      // clearing the field means assigning "".
      tabName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "mantoId" field.</summary>
  public const int MantoIdFieldNumber = 4;
  private int mantoId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MantoId {
    get { return mantoId_; }
    set {
      mantoId_ = value;
    }
  }

  /// <summary>Field number for the "level" field.</summary>
  public const int LevelFieldNumber = 5;
  private int level_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Level {
    get { return level_; }
    set {
      level_ = value;
    }
  }

  /// <summary>Field number for the "exp" field.</summary>
  public const int ExpFieldNumber = 6;
  private int exp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Exp {
    get { return exp_; }
    set {
      exp_ = value;
    }
  }

  /// <summary>Field number for the "tradeId" field.</summary>
  public const int TradeIdFieldNumber = 7;
  private int tradeId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TradeId {
    get { return tradeId_; }
    set {
      tradeId_ = value;
    }
  }

  /// <summary>Field number for the "guideIds" field.</summary>
  public const int GuideIdsFieldNumber = 8;
  /// <summary>
  /// 66 is the length-delimited tag for field 8 (8 × 8 + 2 = 66), so the list is written packed:
  /// one tag, one length, then the varints back to back.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_guideIds_codec
      = pb::FieldCodec.ForInt32(66);
  /// <summary>
  /// Readonly with no setter, so callers change the ids by adding to or clearing this list in
  /// place; an empty list writes nothing.
  /// </summary>
  private readonly pbc::RepeatedField<int> guideIds_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> GuideIds {
    get { return guideIds_; }
  }

  /// <summary>Field number for the "GuideId" field.</summary>
  public const int GuideIdFieldNumber = 9;
  private int guideId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int GuideId {
    get { return guideId_; }
    set {
      guideId_ = value;
    }
  }

  /// <summary>Field number for the "cowboyPackageId" field.</summary>
  public const int CowboyPackageIdFieldNumber = 10;
  private int cowboyPackageId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CowboyPackageId {
    get { return cowboyPackageId_; }
    set {
      cowboyPackageId_ = value;
    }
  }

  /// <summary>Field number for the "userLevel" field.</summary>
  public const int UserLevelFieldNumber = 11;
  private int userLevel_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int UserLevel {
    get { return userLevel_; }
    set {
      userLevel_ = value;
    }
  }

  /// <summary>Field number for the "complexId" field.</summary>
  public const int ComplexIdFieldNumber = 12;
  private int complexId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ComplexId {
    get { return complexId_; }
    set {
      complexId_ = value;
    }
  }

  /// <summary>Field number for the "foodId" field.</summary>
  public const int FoodIdFieldNumber = 13;
  private int foodId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FoodId {
    get { return foodId_; }
    set {
      foodId_ = value;
    }
  }

  /// <summary>Field number for the "resourceName" field.</summary>
  public const int ResourceNameFieldNumber = 14;
  /// <summary>
  /// Same non-null rule as tabName_: empty string by default, null refused by the setter.
  /// </summary>
  private string resourceName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ResourceName {
    get { return resourceName_; }
    set {
      resourceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "idleCowboyCount" field.</summary>
  public const int IdleCowboyCountFieldNumber = 15;
  private int idleCowboyCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int IdleCowboyCount {
    get { return idleCowboyCount_; }
    set {
      idleCowboyCount_ = value;
    }
  }

  /// <summary>Field number for the "stageId" field.</summary>
  public const int StageIdFieldNumber = 16;
  private int stageId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int StageId {
    get { return stageId_; }
    set {
      stageId_ = value;
    }
  }

  /// <summary>Field number for the "chapterId" field.</summary>
  public const int ChapterIdFieldNumber = 17;
  private int chapterId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ChapterId {
    get { return chapterId_; }
    set {
      chapterId_ = value;
    }
  }

  /// <summary>Field number for the "oreCount" field.</summary>
  public const int OreCountFieldNumber = 18;
  private int oreCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OreCount {
    get { return oreCount_; }
    set {
      oreCount_ = value;
    }
  }

  /// <summary>Field number for the "slotIndex" field.</summary>
  public const int SlotIndexFieldNumber = 19;
  private int slotIndex_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SlotIndex {
    get { return slotIndex_; }
    set {
      slotIndex_ = value;
    }
  }

  /// <summary>Field number for the "isFree" field.</summary>
  public const int IsFreeFieldNumber = 20;
  /// <summary>
  /// Only true is ever written; false is the default and is treated as absent.
  /// </summary>
  private bool isFree_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsFree {
    get { return isFree_; }
    set {
      isFree_ = value;
    }
  }

  /// <summary>Field number for the "foodCount" field.</summary>
  public const int FoodCountFieldNumber = 21;
  private int foodCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FoodCount {
    get { return foodCount_; }
    set {
      foodCount_ = value;
    }
  }

  /// <summary>Field number for the "collectCoins" field.</summary>
  public const int CollectCoinsFieldNumber = 22;
  private int collectCoins_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CollectCoins {
    get { return collectCoins_; }
    set {
      collectCoins_ = value;
    }
  }

  /// <summary>Field number for the "targetId" field.</summary>
  public const int TargetIdFieldNumber = 23;
  private int targetId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TargetId {
    get { return targetId_; }
    set {
      targetId_ = value;
    }
  }

  /// <summary>Field number for the "saveMantoId" field.</summary>
  public const int SaveMantoIdFieldNumber = 24;
  private int saveMantoId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SaveMantoId {
    get { return saveMantoId_; }
    set {
      saveMantoId_ = value;
    }
  }

  /// <summary>Field number for the "newbieCompleteTradeCount" field.</summary>
  public const int NewbieCompleteTradeCountFieldNumber = 25;
  private int newbieCompleteTradeCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int NewbieCompleteTradeCount {
    get { return newbieCompleteTradeCount_; }
    set {
      newbieCompleteTradeCount_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as GuideTriggerConfig);
  }

  /// <summary>
  /// Compares field by field in declaration order and returns at the first difference; same
  /// reference gives true and null gives false.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(GuideTriggerConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Limit != other.Limit) return false;
    // object.Equals covers the case where one or both Condition values are null before delegating
    // to the nested message's own Equals.
    if (!object.Equals(Condition, other.Condition)) return false;
    if (TabName != other.TabName) return false;
    if (MantoId != other.MantoId) return false;
    if (Level != other.Level) return false;
    if (Exp != other.Exp) return false;
    if (TradeId != other.TradeId) return false;
    // RepeatedField equality compares length and elements in order, so the same ids in a different
    // order count as different.
    if(!guideIds_.Equals(other.guideIds_)) return false;
    if (GuideId != other.GuideId) return false;
    if (CowboyPackageId != other.CowboyPackageId) return false;
    if (UserLevel != other.UserLevel) return false;
    if (ComplexId != other.ComplexId) return false;
    if (FoodId != other.FoodId) return false;
    if (ResourceName != other.ResourceName) return false;
    if (IdleCowboyCount != other.IdleCowboyCount) return false;
    if (StageId != other.StageId) return false;
    if (ChapterId != other.ChapterId) return false;
    if (OreCount != other.OreCount) return false;
    if (SlotIndex != other.SlotIndex) return false;
    if (IsFree != other.IsFree) return false;
    if (FoodCount != other.FoodCount) return false;
    if (CollectCoins != other.CollectCoins) return false;
    if (TargetId != other.TargetId) return false;
    if (SaveMantoId != other.SaveMantoId) return false;
    if (NewbieCompleteTradeCount != other.NewbieCompleteTradeCount) return false;
    // Unknown fields take part in equality too, so two messages with the same known fields but
    // different unrecognised data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in the hash of each field that differs from its default, so
  /// default-valued fields, which Equals treats as matching, leave the hash unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Limit != 0) hash ^= Limit.GetHashCode();
    if (condition_ != null) hash ^= Condition.GetHashCode();
    if (TabName.Length != 0) hash ^= TabName.GetHashCode();
    if (MantoId != 0) hash ^= MantoId.GetHashCode();
    if (Level != 0) hash ^= Level.GetHashCode();
    if (Exp != 0) hash ^= Exp.GetHashCode();
    if (TradeId != 0) hash ^= TradeId.GetHashCode();
    // The list is hashed even when empty, since an empty list hashes the same for every message
    // and cannot break the Equals contract.
    hash ^= guideIds_.GetHashCode();
    if (GuideId != 0) hash ^= GuideId.GetHashCode();
    if (CowboyPackageId != 0) hash ^= CowboyPackageId.GetHashCode();
    if (UserLevel != 0) hash ^= UserLevel.GetHashCode();
    if (ComplexId != 0) hash ^= ComplexId.GetHashCode();
    if (FoodId != 0) hash ^= FoodId.GetHashCode();
    if (ResourceName.Length != 0) hash ^= ResourceName.GetHashCode();
    if (IdleCowboyCount != 0) hash ^= IdleCowboyCount.GetHashCode();
    if (StageId != 0) hash ^= StageId.GetHashCode();
    if (ChapterId != 0) hash ^= ChapterId.GetHashCode();
    if (OreCount != 0) hash ^= OreCount.GetHashCode();
    if (SlotIndex != 0) hash ^= SlotIndex.GetHashCode();
    if (IsFree != false) hash ^= IsFree.GetHashCode();
    if (FoodCount != 0) hash ^= FoodCount.GetHashCode();
    if (CollectCoins != 0) hash ^= CollectCoins.GetHashCode();
    if (TargetId != 0) hash ^= TargetId.GetHashCode();
    if (SaveMantoId != 0) hash ^= SaveMantoId.GetHashCode();
    if (NewbieCompleteTradeCount != 0) hash ^= NewbieCompleteTradeCount.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes each non-default field as its tag followed by its value, in field-number order, then
  /// any unknown fields last; CalculateSize must follow the same conditions or length prefixes from
  /// it will be wrong.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Limit != 0) {
      // Tag 8 is field 1 with wire type 0 (varint): 1 × 8 + 0 = 8.
      output.WriteRawTag(8);
      output.WriteInt32(Limit);
    }
    if (condition_ != null) {
      // Tag 18 is field 2 with wire type 2; WriteMessage puts the nested message's length before
      // its bytes.
      output.WriteRawTag(18);
      output.WriteMessage(Condition);
    }
    if (TabName.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(TabName);
    }
    if (MantoId != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(MantoId);
    }
    if (Level != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(Level);
    }
    if (Exp != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(Exp);
    }
    if (TradeId != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(TradeId);
    }
    // Writes nothing for an empty list; otherwise the codec emits the packed form under tag 66.
    guideIds_.WriteTo(output, _repeated_guideIds_codec);
    if (GuideId != 0) {
      output.WriteRawTag(72);
      output.WriteInt32(GuideId);
    }
    if (CowboyPackageId != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(CowboyPackageId);
    }
    if (UserLevel != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(UserLevel);
    }
    if (ComplexId != 0) {
      output.WriteRawTag(96);
      output.WriteInt32(ComplexId);
    }
    if (FoodId != 0) {
      output.WriteRawTag(104);
      output.WriteInt32(FoodId);
    }
    if (ResourceName.Length != 0) {
      output.WriteRawTag(114);
      output.WriteString(ResourceName);
    }
    if (IdleCowboyCount != 0) {
      output.WriteRawTag(120);
      output.WriteInt32(IdleCowboyCount);
    }
    if (StageId != 0) {
      // Field 16 as varint gives 16 × 8 = 128, which no longer fits in seven bits, so the tag
      // takes two bytes, 128 then 1; fields 16 to 25 all use two-byte tags for this reason.
      output.WriteRawTag(128, 1);
      output.WriteInt32(StageId);
    }
    if (ChapterId != 0) {
      output.WriteRawTag(136, 1);
      output.WriteInt32(ChapterId);
    }
    if (OreCount != 0) {
      output.WriteRawTag(144, 1);
      output.WriteInt32(OreCount);
    }
    if (SlotIndex != 0) {
      output.WriteRawTag(152, 1);
      output.WriteInt32(SlotIndex);
    }
    if (IsFree != false) {
      output.WriteRawTag(160, 1);
      // WriteBool emits a single byte, which is why CalculateSize counts this field as 2 + 1.
      output.WriteBool(IsFree);
    }
    if (FoodCount != 0) {
      output.WriteRawTag(168, 1);
      output.WriteInt32(FoodCount);
    }
    if (CollectCoins != 0) {
      output.WriteRawTag(176, 1);
      output.WriteInt32(CollectCoins);
    }
    if (TargetId != 0) {
      output.WriteRawTag(184, 1);
      output.WriteInt32(TargetId);
    }
    if (SaveMantoId != 0) {
      output.WriteRawTag(192, 1);
      output.WriteInt32(SaveMantoId);
    }
    if (NewbieCompleteTradeCount != 0) {
      output.WriteRawTag(200, 1);
      output.WriteInt32(NewbieCompleteTradeCount);
    }
    // Unrecognised fields read earlier are written back after the known ones, keeping data this
    // class cannot interpret.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Adds up the bytes WriteTo would produce: tag length plus encoded value for each non-default
  /// field, plus the packed list and unknown fields; for example Limit = 5 gives 1 + 1 = 2 bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Limit != 0) {
      // One byte of tag for fields 1 to 15, whose tags are below 128; ComputeInt32Size spends ten
      // bytes on a negative value, since int32 is sign-extended before varint encoding.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Limit);
    }
    if (condition_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Condition);
    }
    if (TabName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(TabName);
    }
    if (MantoId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MantoId);
    }
    if (Level != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
    }
    if (Exp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
    }
    if (TradeId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TradeId);
    }
    // The codec computes the packed size, tag plus length prefix plus each varint, and returns 0
    // for an empty list.
    size += guideIds_.CalculateSize(_repeated_guideIds_codec);
    if (GuideId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(GuideId);
    }
    if (CowboyPackageId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CowboyPackageId);
    }
    if (UserLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(UserLevel);
    }
    if (ComplexId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ComplexId);
    }
    if (FoodId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(FoodId);
    }
    if (ResourceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ResourceName);
    }
    if (IdleCowboyCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(IdleCowboyCount);
    }
    if (StageId != 0) {
      // Two tag bytes for fields 16 and above, matching the two-byte WriteRawTag calls in WriteTo.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(StageId);
    }
    if (ChapterId != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ChapterId);
    }
    if (OreCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(OreCount);
    }
    if (SlotIndex != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(SlotIndex);
    }
    if (IsFree != false) {
      // Two tag bytes plus the single byte of an encoded bool.
      size += 2 + 1;
    }
    if (FoodCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(FoodCount);
    }
    if (CollectCoins != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(CollectCoins);
    }
    if (TargetId != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
    }
    if (SaveMantoId != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(SaveMantoId);
    }
    if (NewbieCompleteTradeCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(NewbieCompleteTradeCount);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Merges another message into this one: scalar and string fields are copied only when
  /// non-default in other, the nested condition is merged recursively, list entries are appended
  /// and unknown fields are combined; a null other does nothing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(GuideTriggerConfig other) {
    if (other == null) {
      return;
    }
    // Because zero counts as absent, a merge can set a field to a new value but never reset it to
    // 0; use the setter directly for that.
    if (other.Limit != 0) {
      Limit = other.Limit;
    }
    // The nested condition is merged field by field instead of replaced, so values set here and
    // not in other's condition are kept.
    if (other.condition_ != null) {
      if (condition_ == null) {
        Condition = new global::GuideConditionConfig();
      }
      Condition.MergeFrom(other.Condition);
    }
    if (other.TabName.Length != 0) {
      TabName = other.TabName;
    }
    if (other.MantoId != 0) {
      MantoId = other.MantoId;
    }
    if (other.Level != 0) {
      Level = other.Level;
    }
    if (other.Exp != 0) {
      Exp = other.Exp;
    }
    if (other.TradeId != 0) {
      TradeId = other.TradeId;
    }
    // Appends every id from other after the existing ones, duplicates included, so merging the
    // same message twice doubles the list.
    guideIds_.Add(other.guideIds_);
    if (other.GuideId != 0) {
      GuideId = other.GuideId;
    }
    if (other.CowboyPackageId != 0) {
      CowboyPackageId = other.CowboyPackageId;
    }
    if (other.UserLevel != 0) {
      UserLevel = other.UserLevel;
    }
    if (other.ComplexId != 0) {
      ComplexId = other.ComplexId;
    }
    if (other.FoodId != 0) {
      FoodId = other.FoodId;
    }
    if (other.ResourceName.Length != 0) {
      ResourceName = other.ResourceName;
    }
    if (other.IdleCowboyCount != 0) {
      IdleCowboyCount = other.IdleCowboyCount;
    }
    if (other.StageId != 0) {
      StageId = other.StageId;
    }
    if (other.ChapterId != 0) {
      ChapterId = other.ChapterId;
    }
    if (other.OreCount != 0) {
      OreCount = other.OreCount;
    }
    if (other.SlotIndex != 0) {
      SlotIndex = other.SlotIndex;
    }
    if (other.IsFree != false) {
      IsFree = other.IsFree;
    }
    if (other.FoodCount != 0) {
      FoodCount = other.FoodCount;
    }
    if (other.CollectCoins != 0) {
      CollectCoins = other.CollectCoins;
    }
    if (other.TargetId != 0) {
      TargetId = other.TargetId;
    }
    if (other.SaveMantoId != 0) {
      SaveMantoId = other.SaveMantoId;
    }
    if (other.NewbieCompleteTradeCount != 0) {
      NewbieCompleteTradeCount = other.NewbieCompleteTradeCount;
    }
    // Combines both sets of unrecognised fields; the result stays null only when both are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tag after tag until ReadTag returns 0 at the end of the input; for scalars the last
  /// occurrence of a tag wins, matching protobuf merge rules.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag not listed below, including known field numbers with an unexpected wire type,
          // is stored as an unknown field instead of causing an error.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Limit = input.ReadInt32();
          break;
        }
        // A repeated tag 18 merges into the same Condition instead of replacing it, so two partial
        // condition messages combine.
        case 18: {
          if (condition_ == null) {
            Condition = new global::GuideConditionConfig();
          }
          input.ReadMessage(Condition);
          break;
        }
        case 26: {
          TabName = input.ReadString();
          break;
        }
        case 32: {
          MantoId = input.ReadInt32();
          break;
        }
        case 40: {
          Level = input.ReadInt32();
          break;
        }
        case 48: {
          Exp = input.ReadInt32();
          break;
        }
        case 56: {
          TradeId = input.ReadInt32();
          break;
        }
        // Both encodings of field 8 are accepted: 66 for the packed form and 64 (8 × 8 + 0) for
        // one unpacked varint per tag; AddEntriesFrom appends to the list in either case.
        case 66:
        case 64: {
          guideIds_.AddEntriesFrom(input, _repeated_guideIds_codec);
          break;
        }
        case 72: {
          GuideId = input.ReadInt32();
          break;
        }
        case 80: {
          CowboyPackageId = input.ReadInt32();
          break;
        }
        case 88: {
          UserLevel = input.ReadInt32();
          break;
        }
        case 96: {
          ComplexId = input.ReadInt32();
          break;
        }
        case 104: {
          FoodId = input.ReadInt32();
          break;
        }
        case 114: {
          ResourceName = input.ReadString();
          break;
        }
        case 120: {
          IdleCowboyCount = input.ReadInt32();
          break;
        }
        // The switch compares the whole decoded tag, so 128 here is the value of the two-byte tag
        // that WriteTo writes as 128, 1.
        case 128: {
          StageId = input.ReadInt32();
          break;
        }
        case 136: {
          ChapterId = input.ReadInt32();
          break;
        }
        case 144: {
          OreCount = input.ReadInt32();
          break;
        }
        case 152: {
          SlotIndex = input.ReadInt32();
          break;
        }
        case 160: {
          // ReadBool treats any non-zero varint as true.
          IsFree = input.ReadBool();
          break;
        }
        case 168: {
          FoodCount = input.ReadInt32();
          break;
        }
        case 176: {
          CollectCoins = input.ReadInt32();
          break;
        }
        case 184: {
          TargetId = input.ReadInt32();
          break;
        }
        case 192: {
          SaveMantoId = input.ReadInt32();
          break;
        }
        case 200: {
          NewbieCompleteTradeCount = input.ReadInt32();
          break;
        }
      }
    }
  }
}

#endregion


#endregion Designer generated code
