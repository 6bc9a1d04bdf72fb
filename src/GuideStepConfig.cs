/*
 * Defines two Protocol Buffers message classes for guide configuration: GuideStepConfig holds one
 * step's settings as ints, strings, bools, a float and a repeated list of GuideTextConfig
 * messages, and GuideConditionConfig holds a type string plus a repeated list of strings. Both
 * follow proto3 rules, where a field holding its default (0, false, 0F or the empty string) is not
 * written, sized, hashed or merged, so a default-valued field and an absent one look the same.
 * Bytes enter through MergeFrom(CodedInputStream), which dispatches on each wire tag, and leave
 * through WriteTo, whose output length CalculateSize must predict exactly. Tags that match no
 * known field are kept in _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Each property maps to a numbered proto field, and that number fixes both the wire tag used in
/// WriteTo and MergeFrom and the 1- or 2-byte tag cost counted in CalculateSize.
/// </summary>
public sealed class GuideStepConfig : pb::IMessage<GuideStepConfig> {
  /// <summary>
  /// The parser builds a fresh empty instance through this factory before merging input into it, so
  /// every parsed message starts from defaults.
  /// </summary>
  private static readonly pb::MessageParser<GuideStepConfig> _parser = new pb::MessageParser<GuideStepConfig>(() => new GuideStepConfig());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in, which is why every use below checks
  /// for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<GuideStepConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 1 picks the second message type in GuideConfigReflection's descriptor, so this class
    // stays bound to the right descriptor only while that declaration order holds.
    get { return global::GuideConfigReflection.Descriptor.MessageTypes[1]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public GuideStepConfig() {}
  /// <summary>
  /// Strings are immutable and scalars are value types, so plain assignment gives an independent
  /// copy for every field except the list and the unknown fields.
  /// </summary>
  public GuideStepConfig(GuideStepConfig other) : this() {
    id_ = other.id_;
    instanceName_ = other.instanceName_;
    guideDesc_ = other.guideDesc_;
    currentResourceName_ = other.currentResourceName_;
    gotoResourceName_ = other.gotoResourceName_;
    textType_ = other.textType_;
    gesturesTypeString_ = other.gesturesTypeString_;
    hadGestures_ = other.hadGestures_;
    hadEffect_ = other.hadEffect_;
    stepCompleteNotification_ = other.stepCompleteNotification_;
    notCheckPopup_ = other.notCheckPopup_;
    needGuideEnd_ = other.needGuideEnd_;
    time_ = other.time_;
    tabNodeName_ = other.tabNodeName_;
    // Cloning the list gives this copy its own RepeatedField, so adding to or removing from one
    // message's TextList leaves the other unchanged.
    textList_ = other.textList_.Clone();
    showGuide_ = other.showGuide_;
    pageName_ = other.pageName_;
    tabName_ = other.tabName_;
    stageId_ = other.stageId_;
    notTouch_ = other.notTouch_;
    consumeFoodCount_ = other.consumeFoodCount_;
    hideArrow_ = other.hideArrow_;
    autoCollectCount_ = other.autoCollectCount_;
    // Copies the unknown fields too, so a clone writes the same bytes as its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public GuideStepConfig Clone() {
    return new GuideStepConfig(this);
  }

  /// <summary>Field number for the "Id" field.</summary>
  public const int IdFieldNumber = 1;
  /// <summary>
  /// Written as a varint with tag 8, which is (1 &lt;&lt; 3) | 0; a value of 0 is skipped on
  /// output.
  /// </summary>
  private int id_;
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "InstanceName" field.</summary>
  public const int InstanceNameFieldNumber = 2;
  /// <summary>
  /// Every string field starts as the empty string rather than null, so the Length checks in
  /// WriteTo, CalculateSize, GetHashCode and MergeFrom can run without a null test.
  /// </summary>
  private string instanceName_ = "";
  public string InstanceName {
    get { return instanceName_; }
    set {
      // Assigning null throws ArgumentNullException here, keeping the non-null rule for all string
      // fields.
      instanceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "GuideDesc" field.</summary>
  public const int GuideDescFieldNumber = 3;
  private string guideDesc_ = "";
  public string GuideDesc {
    get { return guideDesc_; }
    set {
      guideDesc_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "CurrentResourceName" field.</summary>
  public const int CurrentResourceNameFieldNumber = 4;
  private string currentResourceName_ = "";
  public string CurrentResourceName {
    get { return currentResourceName_; }
    set {
      currentResourceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "GotoResourceName" field.</summary>
  public const int GotoResourceNameFieldNumber = 5;
  private string gotoResourceName_ = "";
  public string GotoResourceName {
    get { return gotoResourceName_; }
    set {
      gotoResourceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "TextType" field.</summary>
  public const int TextTypeFieldNumber = 6;
  private string textType_ = "";
  public string TextType {
    get { return textType_; }
    set {
      textType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "GesturesTypeString" field.</summary>
  public const int GesturesTypeStringFieldNumber = 7;
  private string gesturesTypeString_ = "";
  public string GesturesTypeString {
    get { return gesturesTypeString_; }
    set {
      gesturesTypeString_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HadGestures" field.</summary>
  public const int HadGesturesFieldNumber = 8;
  private bool hadGestures_;
  public bool HadGestures {
    get { return hadGestures_; }
    set {
      hadGestures_ = value;
    }
  }

  /// <summary>Field number for the "HadEffect" field.</summary>
  public const int HadEffectFieldNumber = 9;
  private bool hadEffect_;
  public bool HadEffect {
    get { return hadEffect_; }
    set {
      hadEffect_ = value;
    }
  }

  /// <summary>Field number for the "StepCompleteNotification" field.</summary>
  public const int StepCompleteNotificationFieldNumber = 10;
  private string stepCompleteNotification_ = "";
  public string StepCompleteNotification {
    get { return stepCompleteNotification_; }
    set {
      stepCompleteNotification_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "NotCheckPopup" field.</summary>
  public const int NotCheckPopupFieldNumber = 11;
  private bool notCheckPopup_;
  public bool NotCheckPopup {
    get { return notCheckPopup_; }
    set {
      notCheckPopup_ = value;
    }
  }

  /// <summary>Field number for the "NeedGuideEnd" field.</summary>
  public const int NeedGuideEndFieldNumber = 12;
  private bool needGuideEnd_;
  public bool NeedGuideEnd {
    get { return needGuideEnd_; }
    set {
      needGuideEnd_ = value;
    }
  }

  /// <summary>Field number for the "Time" field.</summary>
  public const int TimeFieldNumber = 13;
  /// <summary>
  /// Written as a 4-byte fixed32 under tag 109, since (13 &lt;&lt; 3) | 5 = 109.
  /// </summary>
  private float time_;
  public float Time {
    get { return time_; }
    set {
      time_ = value;
    }
  }

  /// <summary>Field number for the "TabNodeName" field.</summary>
  public const int TabNodeNameFieldNumber = 14;
  private string tabNodeName_ = "";
  public string TabNodeName {
    get { return tabNodeName_; }
    set {
      tabNodeName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "TextList" field.</summary>
  public const int TextListFieldNumber = 15;
  /// <summary>
  /// Tag 122 is (15 &lt;&lt; 3) | 2, the length-delimited wire type, and is written before each
  /// list element.
  /// </summary>
  private static readonly pb::FieldCodec<global::GuideTextConfig> _repeated_textList_codec
      = pb::FieldCodec.ForMessage(122, global::GuideTextConfig.Parser);
  /// <summary>
  /// The list is readonly and has no setter; callers change it in place, and Clone and MergeFrom
  /// rely on this field never being replaced.
  /// </summary>
  private readonly pbc::RepeatedField<global::GuideTextConfig> textList_ = new pbc::RepeatedField<global::GuideTextConfig>();
  public pbc::RepeatedField<global::GuideTextConfig> TextList {
    get { return textList_; }
  }

  /// <summary>Field number for the "ShowGuide" field.</summary>
  public const int ShowGuideFieldNumber = 16;
  /// <summary>
  /// Field numbers from 16 up no longer fit in a one-byte tag, so this and every later field costs
  /// two tag bytes.
  /// </summary>
  private bool showGuide_;
  public bool ShowGuide {
    get { return showGuide_; }
    set {
      showGuide_ = value;
    }
  }

  /// <summary>Field number for the "PageName" field.</summary>
  public const int PageNameFieldNumber = 17;
  private string pageName_ = "";
  public string PageName {
    get { return pageName_; }
    set {
      pageName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "TabName" field.</summary>
  public const int TabNameFieldNumber = 18;
  private string tabName_ = "";
  public string TabName {
    get { return tabName_; }
    set {
      tabName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "StageId" field.</summary>
  public const int StageIdFieldNumber = 19;
  private int stageId_;
  public int StageId {
    get { return stageId_; }
    set {
      stageId_ = value;
    }
  }

  /// <summary>Field number for the "NotTouch" field.</summary>
  public const int NotTouchFieldNumber = 20;
  private bool notTouch_;
  public bool NotTouch {
    get { return notTouch_; }
    set {
      notTouch_ = value;
    }
  }

  /// <summary>Field number for the "ConsumeFoodCount" field.</summary>
  public const int ConsumeFoodCountFieldNumber = 21;
  private int consumeFoodCount_;
  public int ConsumeFoodCount {
    get { return consumeFoodCount_; }
    set {
      consumeFoodCount_ = value;
    }
  }

  /// <summary>Field number for the "HideArrow" field.</summary>
  public const int HideArrowFieldNumber = 22;
  private bool hideArrow_;
  public bool HideArrow {
    get { return hideArrow_; }
    set {
      hideArrow_ = value;
    }
  }

  /// <summary>Field number for the "AutoCollectCount" field.</summary>
  public const int AutoCollectCountFieldNumber = 23;
  private int autoCollectCount_;
  public int AutoCollectCount {
    get { return autoCollectCount_; }
    set {
      autoCollectCount_ = value;
    }
  }

  public override bool Equals(object other) {
    return Equals(other as GuideStepConfig);
  }

  /// <summary>
  /// Compares every field in turn and returns false at the first difference, ending with the
  /// unknown fields, so two messages that differ only in unrecognised data are not equal.
  /// </summary>
  public bool Equals(GuideStepConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (InstanceName != other.InstanceName) return false;
    if (GuideDesc != other.GuideDesc) return false;
    if (CurrentResourceName != other.CurrentResourceName) return false;
    if (GotoResourceName != other.GotoResourceName) return false;
    if (TextType != other.TextType) return false;
    if (GesturesTypeString != other.GesturesTypeString) return false;
    if (HadGestures != other.HadGestures) return false;
    if (HadEffect != other.HadEffect) return false;
    if (StepCompleteNotification != other.StepCompleteNotification) return false;
    if (NotCheckPopup != other.NotCheckPopup) return false;
    if (NeedGuideEnd != other.NeedGuideEnd) return false;
    // Compares the float's bit patterns instead of using ==, so two NaN values with the same bits
    // count as equal while 0.0 and -0.0 do not.
    if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Time, other.Time)) return false;
    if (TabNodeName != other.TabNodeName) return false;
    // RepeatedField equality compares the two lists element by element and in order, so the same
    // entries in a different order are unequal.
    if(!textList_.Equals(other.textList_)) return false;
    if (ShowGuide != other.ShowGuide) return false;
    if (PageName != other.PageName) return false;
    if (TabName != other.TabName) return false;
    if (StageId != other.StageId) return false;
    if (NotTouch != other.NotTouch) return false;
    if (ConsumeFoodCount != other.ConsumeFoodCount) return false;
    if (HideArrow != other.HideArrow) return false;
    if (AutoCollectCount != other.AutoCollectCount) return false;
    // The static object.Equals returns true when both sides are null and otherwise defers to the
    // unknown field set's own comparison.
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    // Starts from 1 and XORs in only non-default fields, so a fresh message and one whose fields
    // were set back to defaults hash alike.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (InstanceName.Length != 0) hash ^= InstanceName.GetHashCode();
    if (GuideDesc.Length != 0) hash ^= GuideDesc.GetHashCode();
    if (CurrentResourceName.Length != 0) hash ^= CurrentResourceName.GetHashCode();
    if (GotoResourceName.Length != 0) hash ^= GotoResourceName.GetHashCode();
    if (TextType.Length != 0) hash ^= TextType.GetHashCode();
    if (GesturesTypeString.Length != 0) hash ^= GesturesTypeString.GetHashCode();
    if (HadGestures != false) hash ^= HadGestures.GetHashCode();
    if (HadEffect != false) hash ^= HadEffect.GetHashCode();
    if (StepCompleteNotification.Length != 0) hash ^= StepCompleteNotification.GetHashCode();
    if (NotCheckPopup != false) hash ^= NotCheckPopup.GetHashCode();
    if (NeedGuideEnd != false) hash ^= NeedGuideEnd.GetHashCode();
    // -0.0 compares equal to 0F here and so is left out of the hash, matching how WriteTo skips
    // it.
    if (Time != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Time);
    if (TabNodeName.Length != 0) hash ^= TabNodeName.GetHashCode();
    // The list hash is always mixed in, even when the list is empty.
    hash ^= textList_.GetHashCode();
    if (ShowGuide != false) hash ^= ShowGuide.GetHashCode();
    if (PageName.Length != 0) hash ^= PageName.GetHashCode();
    if (TabName.Length != 0) hash ^= TabName.GetHashCode();
    if (StageId != 0) hash ^= StageId.GetHashCode();
    if (NotTouch != false) hash ^= NotTouch.GetHashCode();
    if (ConsumeFoodCount != 0) hash ^= ConsumeFoodCount.GetHashCode();
    if (HideArrow != false) hash ^= HideArrow.GetHashCode();
    if (AutoCollectCount != 0) hash ^= AutoCollectCount.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes the fields in ascending field-number order, each as a tag followed by its value, and
  /// skips any field holding its default.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      // Tag 8 is (1 << 3) | 0: field 1 with the varint wire type.
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (InstanceName.Length != 0) {
      // Tag 18 is (2 << 3) | 2: field 2, length-delimited, so WriteString adds a length prefix
      // before the UTF-8 bytes.
      output.WriteRawTag(18);
      output.WriteString(InstanceName);
    }
    if (GuideDesc.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(GuideDesc);
    }
    if (CurrentResourceName.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(CurrentResourceName);
    }
    if (GotoResourceName.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(GotoResourceName);
    }
    if (TextType.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(TextType);
    }
    if (GesturesTypeString.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(GesturesTypeString);
    }
    if (HadGestures != false) {
      output.WriteRawTag(64);
      output.WriteBool(HadGestures);
    }
    if (HadEffect != false) {
      output.WriteRawTag(72);
      output.WriteBool(HadEffect);
    }
    if (StepCompleteNotification.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(StepCompleteNotification);
    }
    if (NotCheckPopup != false) {
      output.WriteRawTag(88);
      output.WriteBool(NotCheckPopup);
    }
    if (NeedGuideEnd != false) {
      output.WriteRawTag(96);
      output.WriteBool(NeedGuideEnd);
    }
    if (Time != 0F) {
      // Tag 109 is (13 << 3) | 5, the fixed32 wire type, which is why the size is counted as 1 +
      // 4.
      output.WriteRawTag(109);
      output.WriteFloat(Time);
    }
    if (TabNodeName.Length != 0) {
      output.WriteRawTag(114);
      output.WriteString(TabNodeName);
    }
    // Writes each element with tag 122 and a length prefix; an empty list writes nothing.
    textList_.WriteTo(output, _repeated_textList_codec);
    if (ShowGuide != false) {
      // Field 16 with the varint wire type gives tag 128, which as a varint takes the two bytes
      // 128 and 1.
      output.WriteRawTag(128, 1);
      output.WriteBool(ShowGuide);
    }
    if (PageName.Length != 0) {
      // Field 17, length-delimited, gives tag 138, written as the varint bytes 138 and 1.
      output.WriteRawTag(138, 1);
      output.WriteString(PageName);
    }
    if (TabName.Length != 0) {
      output.WriteRawTag(146, 1);
      output.WriteString(TabName);
    }
    if (StageId != 0) {
      output.WriteRawTag(152, 1);
      output.WriteInt32(StageId);
    }
    if (NotTouch != false) {
      output.WriteRawTag(160, 1);
      output.WriteBool(NotTouch);
    }
    if (ConsumeFoodCount != 0) {
      output.WriteRawTag(168, 1);
      output.WriteInt32(ConsumeFoodCount);
    }
    if (HideArrow != false) {
      output.WriteRawTag(176, 1);
      output.WriteBool(HideArrow);
    }
    if (AutoCollectCount != 0) {
      output.WriteRawTag(184, 1);
      output.WriteInt32(AutoCollectCount);
    }
    // Unknown fields are written last, after all known fields, so data read from a newer layout
    // survives a round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must add up to exactly the byte count WriteTo produces, using the same default checks; a
  /// mismatch would break length prefixes when this message is nested inside another.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One byte for tag 8 plus the varint length of the value; a negative Int32 is sign-extended
      // to 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (InstanceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(InstanceName);
    }
    if (GuideDesc.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GuideDesc);
    }
    if (CurrentResourceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(CurrentResourceName);
    }
    if (GotoResourceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GotoResourceName);
    }
    if (TextType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(TextType);
    }
    if (GesturesTypeString.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GesturesTypeString);
    }
    if (HadGestures != false) {
      // One tag byte plus one byte for the bool varint.
      size += 1 + 1;
    }
    if (HadEffect != false) {
      size += 1 + 1;
    }
    if (StepCompleteNotification.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(StepCompleteNotification);
    }
    if (NotCheckPopup != false) {
      size += 1 + 1;
    }
    if (NeedGuideEnd != false) {
      size += 1 + 1;
    }
    if (Time != 0F) {
      // One tag byte plus four bytes for the fixed32 float.
      size += 1 + 4;
    }
    if (TabNodeName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(TabNodeName);
    }
    // Covers each element's tag, length prefix and body; it is 0 for an empty list.
    size += textList_.CalculateSize(_repeated_textList_codec);
    if (ShowGuide != false) {
      // Two tag bytes from field 16 onward, plus one byte for the bool.
      size += 2 + 1;
    }
    if (PageName.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(PageName);
    }
    if (TabName.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(TabName);
    }
    if (StageId != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(StageId);
    }
    if (NotTouch != false) {
      size += 2 + 1;
    }
    if (ConsumeFoodCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ConsumeFoodCount);
    }
    if (HideArrow != false) {
      size += 2 + 1;
    }
    if (AutoCollectCount != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(AutoCollectCount);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Copies only fields that are non-default in the source, so a merge can overwrite values but can
  /// never reset one to 0, false or the empty string.
  /// </summary>
  public void MergeFrom(GuideStepConfig other) {
    // A null source leaves this message unchanged instead of throwing.
    if (other == null) {
      return;
    }
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.InstanceName.Length != 0) {
      InstanceName = other.InstanceName;
    }
    if (other.GuideDesc.Length != 0) {
      GuideDesc = other.GuideDesc;
    }
    if (other.CurrentResourceName.Length != 0) {
      CurrentResourceName = other.CurrentResourceName;
    }
    if (other.GotoResourceName.Length != 0) {
      GotoResourceName = other.GotoResourceName;
    }
    if (other.TextType.Length != 0) {
      TextType = other.TextType;
    }
    if (other.GesturesTypeString.Length != 0) {
      GesturesTypeString = other.GesturesTypeString;
    }
    if (other.HadGestures != false) {
      HadGestures = other.HadGestures;
    }
    if (other.HadEffect != false) {
      HadEffect = other.HadEffect;
    }
    if (other.StepCompleteNotification.Length != 0) {
      StepCompleteNotification = other.StepCompleteNotification;
    }
    if (other.NotCheckPopup != false) {
      NotCheckPopup = other.NotCheckPopup;
    }
    if (other.NeedGuideEnd != false) {
      NeedGuideEnd = other.NeedGuideEnd;
    }
    if (other.Time != 0F) {
      Time = other.Time;
    }
    if (other.TabNodeName.Length != 0) {
      TabNodeName = other.TabNodeName;
    }
    // The source's entries are appended rather than replacing the existing ones; for example,
    // merging two entries into a list of three gives five.
    textList_.Add(other.textList_);
    if (other.ShowGuide != false) {
      ShowGuide = other.ShowGuide;
    }
    if (other.PageName.Length != 0) {
      PageName = other.PageName;
    }
    if (other.TabName.Length != 0) {
      TabName = other.TabName;
    }
    if (other.StageId != 0) {
      StageId = other.StageId;
    }
    if (other.NotTouch != false) {
      NotTouch = other.NotTouch;
    }
    if (other.ConsumeFoodCount != 0) {
      ConsumeFoodCount = other.ConsumeFoodCount;
    }
    if (other.HideArrow != false) {
      HideArrow = other.HideArrow;
    }
    if (other.AutoCollectCount != 0) {
      AutoCollectCount = other.AutoCollectCount;
    }
    // Combines both unknown field sets; the result stays null only when both sides are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until the input is used up and assigns each known field as it arrives, so when a
  /// field appears twice the later value wins, while list entries accumulate.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not listed below, including a known field number with an unexpected wire type,
          // is stored as an unknown field rather than rejected.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 18: {
          InstanceName = input.ReadString();
          break;
        }
        case 26: {
          GuideDesc = input.ReadString();
          break;
        }
        case 34: {
          CurrentResourceName = input.ReadString();
          break;
        }
        case 42: {
          GotoResourceName = input.ReadString();
          break;
        }
        case 50: {
          TextType = input.ReadString();
          break;
        }
        case 58: {
          GesturesTypeString = input.ReadString();
          break;
        }
        case 64: {
          HadGestures = input.ReadBool();
          break;
        }
        case 72: {
          HadEffect = input.ReadBool();
          break;
        }
        case 82: {
          StepCompleteNotification = input.ReadString();
          break;
        }
        case 88: {
          NotCheckPopup = input.ReadBool();
          break;
        }
        case 96: {
          NeedGuideEnd = input.ReadBool();
          break;
        }
        case 109: {
          // ReadFloat consumes exactly four bytes, matching the fixed32 wire type encoded in tag
          // 109.
          Time = input.ReadFloat();
          break;
        }
        case 114: {
          TabNodeName = input.ReadString();
          break;
        }
        case 122: {
          // Each occurrence of tag 122 reads one length-delimited GuideTextConfig and appends it
          // to the list.
          textList_.AddEntriesFrom(input, _repeated_textList_codec);
          break;
        }
        // The two bytes 128 and 1 decode to the single tag value 128, which is why the case reads
        // 128 and not a byte pair.
        case 128: {
          ShowGuide = input.ReadBool();
          break;
        }
        case 138: {
          PageName = input.ReadString();
          break;
        }
        case 146: {
          TabName = input.ReadString();
          break;
        }
        case 152: {
          StageId = input.ReadInt32();
          break;
        }
        case 160: {
          NotTouch = input.ReadBool();
          break;
        }
        case 168: {
          ConsumeFoodCount = input.ReadInt32();
          break;
        }
        case 176: {
          HideArrow = input.ReadBool();
          break;
        }
        case 184: {
          AutoCollectCount = input.ReadInt32();
          break;
        }
      }
    }
  }

}
/// <summary>
///  GuideCondition
/// </summary>
public sealed class GuideConditionConfig : pb::IMessage<GuideConditionConfig> {
  /// <summary>
  /// Holds one guide condition as a Type string plus a list of string entries, with the same
  /// default-skipping and unknown-field handling as GuideStepConfig.
  /// </summary>
  private static readonly pb::MessageParser<GuideConditionConfig> _parser = new pb::MessageParser<GuideConditionConfig>(() => new GuideConditionConfig());
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<GuideConditionConfig> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 2 binds this class to the third message type in GuideConfigReflection's descriptor.
    get { return global::GuideConfigReflection.Descriptor.MessageTypes[2]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public GuideConditionConfig() {}
  public GuideConditionConfig(GuideConditionConfig other) : this() {
    type_ = other.type_;
    // The list is cloned so the copy's List can be changed independently.
    list_ = other.list_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public GuideConditionConfig Clone() {
    return new GuideConditionConfig(this);
  }

  /// <summary>Field number for the "Type" field.</summary>
  public const int TypeFieldNumber = 1;
  /// <summary>
  /// Written under tag 10, which is (1 &lt;&lt; 3) | 2, and left out entirely when empty.
  /// </summary>
  private string type_ = "";
  public string Type {
    get { return type_; }
    set {
      type_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "List" field.</summary>
  public const int ListFieldNumber = 2;
  private static readonly pb::FieldCodec<string> _repeated_list_codec
      = pb::FieldCodec.ForString(18);
  /// <summary>
  /// Readonly with no setter, so callers add to and remove from List in place.
  /// </summary>
  private readonly pbc::RepeatedField<string> list_ = new pbc::RepeatedField<string>();
  public pbc::RepeatedField<string> List {
    get { return list_; }
  }

  public override bool Equals(object other) {
    return Equals(other as GuideConditionConfig);
  }

  public bool Equals(GuideConditionConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Type is compared by value, then List element by element in order, then the unknown fields.
    if (Type != other.Type) return false;
    if(!list_.Equals(other.list_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  public override int GetHashCode() {
    int hash = 1;
    if (Type.Length != 0) hash ^= Type.GetHashCode();
    // Always mixed into the hash, even when the list is empty.
    hash ^= list_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (Type.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Type);
    }
    // Writes each string as tag 18, its length and its UTF-8 bytes; an empty string entry is still
    // written, since the default check applies to single fields only.
    list_.WriteTo(output, _repeated_list_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (Type.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Type);
    }
    // Covers one tag byte, the length prefix and the bytes of each entry.
    size += list_.CalculateSize(_repeated_list_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  public void MergeFrom(GuideConditionConfig other) {
    if (other == null) {
      return;
    }
    if (other.Type.Length != 0) {
      Type = other.Type;
    }
    // Appends the source's strings after the existing entries; duplicates are kept.
    list_.Add(other.list_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          Type = input.ReadString();
          break;
        }
        case 18: {
          // Each occurrence of tag 18 reads one string and appends it, so entries keep their order
          // on the wire.
          list_.AddEntriesFrom(input, _repeated_list_codec);
          break;
        }
      }
    }
  }

}
#endregion

#endregion Designer generated code
