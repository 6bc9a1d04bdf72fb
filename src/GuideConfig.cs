/*
 * Defines a guide configuration as a protobuf message and adds the runtime that plays the guide.
 * The generated part copies, compares, hashes, sizes, writes and parses twelve fields, and keeps
 * unrecognised fields so they are written back out. In the hand-written part, Init creates the
 * lists, CreateCondition builds one GuideTrigger per configured condition name, and GuideTriggered
 * ANDs their results. When CheckGuideTriggere succeeds, Start subscribes to popup show and hide
 * notifications, rebuilds the step objects from Step and starts step 0. Those notifications then
 * complete or end the current step, and Stop unsubscribes and clears both lists.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Collections.Generic;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using GameLib.NotificationCenter;

[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class GuideConfig : pb::IMessage<GuideConfig> {
  /// <summary>
  /// The parser builds each parsed message from a fresh empty GuideConfig and then merges the input
  /// into it.
  /// </summary>
  private static readonly pb::MessageParser<GuideConfig> _parser = new pb::MessageParser<GuideConfig>(() => new GuideConfig());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GuideConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 4 must match this message's position in the generated reflection descriptor.
    get { return global::GuideConfigReflection.Descriptor.MessageTypes[4]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GuideConfig() {
  }

  /// <summary>
  /// Strings are shared as they are, because they are immutable. The nested trigger, the repeated
  /// fields and the unknown fields are cloned, so the copy shares no mutable wire data. The runtime
  /// members below (lists, ExtraData, StepIndex, current step) are not copied, so a clone starts
  /// with them null or 0 and needs Init.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GuideConfig(GuideConfig other) : this() {
    id_ = other.id_;
    order_ = other.order_;
    guideName_ = other.guideName_;
    triggerToSaveData_ = other.triggerToSaveData_;
    completeLimit_ = other.completeLimit_;
    trigger_ = other.trigger_ != null ? other.trigger_.Clone() : null;
    step_ = other.step_.Clone();
    discard_ = other.discard_;
    relevanceIds_ = other.relevanceIds_.Clone();
    notSave_ = other.notSave_;
    checkLastStepToSaveData_ = other.checkLastStepToSaveData_;
    notConstraint_ = other.notConstraint_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GuideConfig Clone() {
    return new GuideConfig(this);
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  /// <summary>
  /// Id is the key used to look up this guide's GuideData, and it appears in the factory's error
  /// messages.
  /// </summary>
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "order" field.</summary>
  public const int OrderFieldNumber = 2;
  private int order_;
  /// <summary>
  /// 是否可以
  /// 可以起到conditionTrigger的作用
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Order {
    get { return order_; }
    set {
      order_ = value;
    }
  }

  /// <summary>Field number for the "guideName" field.</summary>
  public const int GuideNameFieldNumber = 3;
  /// <summary>
  /// This starts as "" rather than null. The setter rejects null, so GuideName.Length is always
  /// readable.
  /// </summary>
  private string guideName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string GuideName {
    get { return guideName_; }
    set {
      guideName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "triggerToSaveData" field.</summary>
  public const int TriggerToSaveDataFieldNumber = 4;
  private bool triggerToSaveData_;
  /// <summary>
  /// 触发的时候是否存储引导到数据库
  /// 适合小引导，避免卡死用的
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool TriggerToSaveData {
    get { return triggerToSaveData_; }
    set {
      triggerToSaveData_ = value;
    }
  }

  /// <summary>Field number for the "completeLimit" field.</summary>
  public const int CompleteLimitFieldNumber = 5;
  private int completeLimit_;
  /// <summary>
  /// 完成的次数配置
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CompleteLimit {
    get { return completeLimit_; }
    set {
      completeLimit_ = value;
    }
  }

  /// <summary>Field number for the "trigger" field.</summary>
  public const int TriggerFieldNumber = 6;
  /// <summary>
  /// This stays null until it is set or parsed. Only a non-null trigger is written, hashed or
  /// merged.
  /// </summary>
  private GuideTriggerConfig trigger_;
  /// <summary>
  /// 监听得方法
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GuideTriggerConfig Trigger {
    get { return trigger_; }
    set {
      trigger_ = value;
    }
  }

  /// <summary>Field number for the "step" field.</summary>
  public const int StepFieldNumber = 7;
  /// <summary>
  /// 58 is the wire tag for field 7 with the length-delimited wire type ((7 &lt;&lt; 3) | 2). Each
  /// step is written as its own embedded message.
  /// </summary>
  private static readonly pb::FieldCodec<global::GuideStepConfig> _repeated_step_codec
      = pb::FieldCodec.ForMessage(58, global::GuideStepConfig.Parser);
  /// <summary>
  /// This is readonly and has no setter, so callers edit the list in place. Its order is the order
  /// of StepList and of StepIndex.
  /// </summary>
  private readonly pbc::RepeatedField<global::GuideStepConfig> step_ = new pbc::RepeatedField<global::GuideStepConfig>();
  /// <summary>
  /// 执行的步骤
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::GuideStepConfig> Step {
    get { return step_; }
  }

  /// <summary>
  /// 该引导弃用
  /// </summary>
  /// <summary>Field number for the "discard" field.</summary>
  public const int DiscardFieldNumber = 8;
  private bool discard_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Discard {
    get { return discard_; }
    set {
      discard_ = value;
    }
  }

  /// <summary>Field number for the "relevanceIds" field.</summary>
  public const int RelevanceIdsFieldNumber = 9;
  /// <summary>
  /// 74 is field 9 with wire type 2, so the ids are written packed into one length-delimited block.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_relevanceIds_codec
      = pb::FieldCodec.ForInt32(74);
  private readonly pbc::RepeatedField<int> relevanceIds_ = new pbc::RepeatedField<int>();
  /// <summary>
  /// 关联的引导 Id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<int> RelevanceIds {
    get { return relevanceIds_; }
  }

  /// <summary>Field number for the "notSave" field.</summary>
  public const int NotSaveFieldNumber = 10;
  private bool notSave_;
  /// <summary>
  /// 是否存储引导数据
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool NotSave {
    get { return notSave_; }
    set {
      notSave_ = value;
    }
  }

  /// <summary>Field number for the "checkLastStepToSaveData" field.</summary>
  public const int CheckLastStepToSaveDataFieldNumber = 11;
  private bool checkLastStepToSaveData_;
  /// <summary>
  /// 是否检查最后一步并且存储引导
  /// 不必每一个引导最后一步都执行，否则配置过于麻烦
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool CheckLastStepToSaveData {
    get { return checkLastStepToSaveData_; }
    set {
      checkLastStepToSaveData_ = value;
    }
  }

  /// <summary>Field number for the "notConstraint" field.</summary>
  public const int NotConstraintFieldNumber = 12;
  private bool notConstraint_;
  /// <summary>
  /// 不会被其他引导阻碍
  /// 例如：城堡
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool NotConstraint {
    get { return notConstraint_; }
    set {
      notConstraint_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GuideConfig);
  }

  /// <summary>
  /// Compares every field and the unknown fields, and compares repeated fields element by element.
  /// The runtime members (lists, StepIndex, current step) take no part, so two guides in different
  /// play states can be equal.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GuideConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (Order != other.Order) return false;
    if (GuideName != other.GuideName) return false;
    if (TriggerToSaveData != other.TriggerToSaveData) return false;
    if (CompleteLimit != other.CompleteLimit) return false;
    if (!object.Equals(Trigger, other.Trigger)) return false;
    if(!step_.Equals(other.step_)) return false;
    if (Discard != other.Discard) return false;
    if(!relevanceIds_.Equals(other.relevanceIds_)) return false;
    if (NotSave != other.NotSave) return false;
    if (CheckLastStepToSaveData != other.CheckLastStepToSaveData) return false;
    if (NotConstraint != other.NotConstraint) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// XORs the hashes of only the non-default fields, matching the proto3 rule that default values
  /// carry no information. Equal messages therefore hash the same.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (Order != 0) hash ^= Order.GetHashCode();
    if (GuideName.Length != 0) hash ^= GuideName.GetHashCode();
    if (TriggerToSaveData != false) hash ^= TriggerToSaveData.GetHashCode();
    if (CompleteLimit != 0) hash ^= CompleteLimit.GetHashCode();
    if (trigger_ != null) hash ^= Trigger.GetHashCode();
    hash ^= step_.GetHashCode();
    if (Discard != false) hash ^= Discard.GetHashCode();
    hash ^= relevanceIds_.GetHashCode();
    if (NotSave != false) hash ^= NotSave.GetHashCode();
    if (CheckLastStepToSaveData != false) hash ^= CheckLastStepToSaveData.GetHashCode();
    if (NotConstraint != false) hash ^= NotConstraint.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Under proto3, fields at their default value are skipped. Each tag is (field number &lt;&lt; 3)
  /// | wire type: for example, Order is (2 &lt;&lt; 3) | 0 = 16 and GuideName is (3 &lt;&lt; 3) | 2
  /// = 26.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Order != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Order);
    }
    if (GuideName.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(GuideName);
    }
    if (TriggerToSaveData != false) {
      output.WriteRawTag(32);
      output.WriteBool(TriggerToSaveData);
    }
    if (CompleteLimit != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(CompleteLimit);
    }
    if (trigger_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(Trigger);
    }
    step_.WriteTo(output, _repeated_step_codec);
    if (Discard != false) {
      output.WriteRawTag(64);
      output.WriteBool(Discard);
    }
    relevanceIds_.WriteTo(output, _repeated_relevanceIds_codec);
    if (NotSave != false) {
      output.WriteRawTag(80);
      output.WriteBool(NotSave);
    }
    if (CheckLastStepToSaveData != false) {
      output.WriteRawTag(88);
      output.WriteBool(CheckLastStepToSaveData);
    }
    if (NotConstraint != false) {
      output.WriteRawTag(96);
      output.WriteBool(NotConstraint);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must agree byte for byte with WriteTo. Every field number is at most 15, so each tag takes 1
  /// byte, and a bool adds 1 value byte, which gives the repeated 1 + 1.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Order != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
    }
    if (GuideName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GuideName);
    }
    if (TriggerToSaveData != false) {
      size += 1 + 1;
    }
    if (CompleteLimit != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CompleteLimit);
    }
    if (trigger_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Trigger);
    }
    size += step_.CalculateSize(_repeated_step_codec);
    if (Discard != false) {
      size += 1 + 1;
    }
    size += relevanceIds_.CalculateSize(_repeated_relevanceIds_codec);
    if (NotSave != false) {
      size += 1 + 1;
    }
    if (CheckLastStepToSaveData != false) {
      size += 1 + 1;
    }
    if (NotConstraint != false) {
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Only non-default values overwrite, so a false or 0 in other can never clear a value already
  /// set here. The nested trigger is merged recursively, and a null other is ignored.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GuideConfig other) {
    if (other == null) {
      return;
    }
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.Order != 0) {
      Order = other.Order;
    }
    if (other.GuideName.Length != 0) {
      GuideName = other.GuideName;
    }
    if (other.TriggerToSaveData != false) {
      TriggerToSaveData = other.TriggerToSaveData;
    }
    if (other.CompleteLimit != 0) {
      CompleteLimit = other.CompleteLimit;
    }
    if (other.trigger_ != null) {
      if (trigger_ == null) {
        trigger_ = new global::GuideTriggerConfig();
      }
      Trigger.MergeFrom(other.Trigger);
    }
    // Repeated fields are appended rather than replaced, so merging the same source twice
    // duplicates its steps and relevance ids.
    step_.Add(other.step_);
    if (other.Discard != false) {
      Discard = other.Discard;
    }
    relevanceIds_.Add(other.relevanceIds_);
    if (other.NotSave != false) {
      NotSave = other.NotSave;
    }
    if (other.CheckLastStepToSaveData != false) {
      CheckLastStepToSaveData = other.CheckLastStepToSaveData;
    }
    if (other.NotConstraint != false) {
      NotConstraint = other.NotConstraint;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at the end of the input. Fields that appear more than once
  /// follow merge rules: the last scalar wins, and messages and lists accumulate.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Unknown tags are kept in _unknownFields so that WriteTo reproduces them.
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
        case 26: {
          GuideName = input.ReadString();
          break;
        }
        case 32: {
          TriggerToSaveData = input.ReadBool();
          break;
        }
        case 40: {
          CompleteLimit = input.ReadInt32();
          break;
        }
        // Reuses an existing trigger so that a repeated occurrence of field 6 merges into it
        // instead of replacing it.
        case 50: {
          if (trigger_ == null) {
            trigger_ = new global::GuideTriggerConfig();
          }
          input.ReadMessage(trigger_);
          break;
        }
        case 58: {
          step_.AddEntriesFrom(input, _repeated_step_codec);
          break;
        }
        case 64: {
          Discard = input.ReadBool();
          break;
        }
        // Accepts both the packed encoding (74, wire type 2) and the unpacked one (72, wire type
        // 0) for field 9.
        case 74:
        case 72: {
          relevanceIds_.AddEntriesFrom(input, _repeated_relevanceIds_codec);
          break;
        }
        case 80: {
          NotSave = input.ReadBool();
          break;
        }
        case 88: {
          CheckLastStepToSaveData = input.ReadBool();
          break;
        }
        case 96: {
          NotConstraint = input.ReadBool();
          break;
        }
      }
    }
  }
  /// <summary>
  /// Runtime state, not serialized. It stays null until Init runs, and every method that walks this
  /// list needs Init to have run first.
  /// </summary>
  public ExtendList<GuideTrigger> ConditionList{ get; private set;}

	public ExtendList<GuideStep> StepList{ get; private set;}

	// 方便上层使用，extraData
	public Dictionary<string, object> ExtraData{ get; private set;}

	/// <summary>
	/// Set only by GetGuideCurrentStep and cleared by ClearStep.
	/// </summary>
	public GuideStep GuideCurrentStep{ get; private set;}

	public GuideData GuideData{
		// Looked up on every read by Id. It can be null, which CommonHandlerGuideStatus checks.
		get{ return DataHandler<GuideDataHandler>.Instance.GetGuideInstanceData (Id);}
	}
    /// <summary>
    /// Position in StepList. Start resets it to 0, and NextStep never moves it past the last index.
    /// </summary>
    public int StepIndex = 0;
    public bool IsLastStep
    {
        get
        {
            // With 3 steps this is true only at index 2. With an empty StepList, Count - 1 is -1,
            // so it is false.
            return StepIndex == StepList.Count - 1;
        }
    }
    /// <summary>
    /// Reuses the existing lists and dictionary when they are present, so calling it again clears
    /// state instead of reallocating.
    /// </summary>
    public void Init()
	{
		ClearExtraData ();
		if( ConditionList == null )
		{
			ConditionList = new ExtendList<GuideTrigger>();
		}
		else
		{
			ConditionList.Clear ();
		}
		if(StepList == null )
		{
			StepList = new ExtendList<GuideStep>();
		}
		else
		{
            StepList.Clear ();
		}
	}

	public void ClearExtraData()
	{
		if (ExtraData == null) 
		{
			ExtraData = new Dictionary<string, object> ();
		}
		else
		 {
			ExtraData.Clear ();
		}
	}

	/// <summary>
	/// Each trigger and step clears its own guide data before the lists are emptied. Unlike
	/// ClearStep, this does not Stop the steps or null GuideCurrentStep.
	/// </summary>
	public void ClearTriggerAndStep()
	{
		foreach (GuideTrigger trigger in ConditionList.ToArray) 
		{
			trigger.ClearGuideData ();
		}

		foreach (GuideStep step in StepList.ToArray) 
		{
			step.ClearGuideData ();
		}

		ConditionList.Clear ();

		StepList.Clear ();
	}

	public void ResetTriggerAndStep()
	{
		ResetTrigger ();

		ResetStep ();
	}

	/// <summary>
	/// Clearing first stops repeated calls from stacking duplicate triggers. Each condition name is
	/// resolved to a class by the factory.
	/// </summary>
	public void CreateCondition()
	{
		ConditionList.Clear ();
		foreach (var item in Trigger.Condition.List) 
		{
			// cs 类型对应 java 某个类型
			GuideTrigger temp = GuideObjectFactory.NewGuideTrigger(item, this);
			ConditionList.Add (temp);
		}
	}

	/// <summary>
	/// ANDs the conditions and stops at the first false one, so later conditions are not evaluated.
	/// An empty ConditionList counts as triggered.
	/// </summary>
	public bool GuideTriggered()
	{
		bool triggered = true;
		foreach (GuideTrigger condition in ConditionList.ToArray) 
		{
			bool isTriggered = condition.GuideTriggered ();
			if (!isTriggered) {
				triggered = false;
				break;
			}
		}

		// A failed check resets every trigger, so partial progress does not carry over to the next
		// check.
		if (!triggered) 
		{
			ResetTrigger ();
		}
		// Runs on both outcomes, so per-check user data is dropped even after a successful
		// trigger.
		ClearUserData ();
		return triggered;
	}

    /// <summary>
    /// 检查触发
    /// </summary>
    /// <returns>The guide triggere.</returns>
    public bool CheckGuideTriggere()
    {
        // The order matters. CurrentGuideData and IsGuiding are set before Start, so the popup
        // handlers registered in Start pass CommonHandlerGuideStatus. The database write comes
        // after Start because it reads GuideCurrentStep, which Start sets.
        bool _result = GuideTriggered();
        if (_result)
        {
            // 触发的创建界面
            GlobalController.Instance.CreateGuideLayerNode();

            // 步骤数据
            DataHandler<GuideDataHandler>.Instance.CurrentGuideData = this.GuideData;

            // 状态设置
            DataHandler<GuideDataHandler>.Instance.IsGuiding = true;

            // 全局事件触发，默认引导触发时屏蔽所有的玩家操作
            GlobalController.Instance.controlType = GlobalControlType.Guide;

            Start();

            // 写入数据库
            DataHandler<GuideDataHandler>.Instance.StepCompleteGuideData(this.GuideData, this.GuideCurrentStep.Config.Id);

		}
        return _result;
    }

	public void ResetTrigger()
	{
		foreach (GuideTrigger condition in ConditionList.ToArray) 
		{
			condition.ResetTrigger ();
		}
	}

	public void ClearUserData()
	{
		foreach (GuideTrigger condition in ConditionList.ToArray) 
		{
			condition.ClearUserData ();
		}
	}

	public void ResetStep()
	{
        foreach (GuideStep step in StepList.ToArray) 
        {
            step.ResetStatus ();
        }
	}

	/// <summary>
	/// Stops every step before dropping it. GuideCurrentStep is nulled so that the next
	/// GetGuideCurrentStep does not call Stop again on a discarded step.
	/// </summary>
	public void ClearStep()
	{
		foreach (GuideStep step in StepList.ToArray) 
		{
			step.Stop ();
		}
        StepList.Clear ();
        GuideCurrentStep = null;
	}

	/// <summary>
	/// Appends without clearing, which is why Start calls ClearStep first. Steps are created in
	/// config order, one per Step entry.
	/// </summary>
	public void InitStep()
	{
        foreach (GuideStepConfig cfg in Step) 
        {
            GuideStep step = GuideObjectFactory.NewGuideStep(cfg, this);
            StepList.Add (step);
        }
	}

	/// <summary>
	/// Stops the previous step before starting the one at StepIndex, so at most one step is
	/// running.
	/// </summary>
	public void GetGuideCurrentStep()
	{
		if (GuideCurrentStep != null) 
		{
			GuideCurrentStep.Stop ();
		}
		GuideCurrentStep = StepList [StepIndex];
		GuideCurrentStep.Start ();
	}

	/// <summary>
	/// On the last step the index does not change, so the same step is stopped and started again.
	/// </summary>
	public void NextStep()
	{
		int index = StepIndex + 1;
		if (index < StepList.Count) {
			StepIndex = index;
		}
		GetGuideCurrentStep();
	}

	/// <summary>
	/// Linear search that returns the first config with a matching id, or null when none matches.
	/// </summary>
	public GuideStepConfig GetStepConfig(int stepId)
	{
		foreach (GuideStepConfig cfg in Step) 
		{
			if (cfg.Id == stepId)
				return cfg;
		}
		return null;
	}

	public void EndGuide()
	{
		DataHandler<GuideDataHandler>.Instance.EndGuideData ();
	}

	/// <summary>
	/// Both handlers are registered with this guide as the owner, which lets Stop remove them by
	/// name and owner.
	/// </summary>
	public void Start()
	{

        // PopupManager展示窗口的通知
        NotificationCenter.Default.Register("PopupWindowOnShowNotification", this, msg =>
        {
            // UserInfo is converted to a string, with null as the fallback.
            var resourceName = ObjectConvert.toString(msg.UserInfo, null);
            HandlerPopupWindowOnShowStepComplete(resourceName);
        });
        NotificationCenter.Default.Register("PopupWindowWillHideNotification", this, msg =>
        {
            var resourceName = ObjectConvert.toString(msg.UserInfo, null);
            HandlerPopupWindowOnHideStepComplete(resourceName);
        });

        // Order: ClearStep, then InitStep, then reset the index, then start. This rebuilds the
        // steps from config on every Start.
        ClearStep ();
	
		InitStep ();

		StepIndex = 0;

		GetGuideCurrentStep ();
	}

	/// <summary>
	/// 当前引导结束
	/// </summary>
	public void Stop()
	{
        // PopupManager展示窗口的通知
        NotificationCenter.Default.RemoveRegister("PopupWindowOnShowNotification", this);
        NotificationCenter.Default.RemoveRegister("PopupWindowWillHideNotification", this);

        // Runs after unregistering, so no popup notification reaches a step while the lists are
        // being torn down.
        ClearTriggerAndStep ();
	}

    /// <summary>
    /// 通用处理状态
    /// </summary>
    /// <returns><c>true</c>, if guide status was commonhandlered, <c>false</c> otherwise.</returns>
    bool CommonHandlerGuideStatus()
    {
        // The popup handlers act only while guiding is on, this guide's data is the current guide
        // data, a current step exists, and that step has not opted out through NotCheckPopup.
        if(DataHandler<GuideDataHandler>.Instance.IsGuiding == false) 
        {
            return false;
        }

        if(this.GuideData == null)
        {
            return false;
        }

        // Reference comparison: another guide with its own GuideData instance is rejected even
        // when this guide's notification fires.
        GuideData _currentGuideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
        if (_currentGuideData != this.GuideData)
        {
            return false;
        }

        if (_currentGuideData.GuideConfig.GuideCurrentStep == null)
        {
            return false;
        }

        GuideStep _currentStep = _currentGuideData.GuideConfig.GuideCurrentStep;
        if (_currentStep.Config.NotCheckPopup == true) 
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 处理弹出窗口显示的引导完成
    /// </summary>
    /// <param name="resourceName">Resource name.</param>
    void HandlerPopupWindowOnShowStepComplete(string resourceName)
    {
        // Completes the step when NotConstraint, IsCurrentAnything or IsGotoAnything holds,
        // checked in that order. Otherwise it compares the top popup's ResourceName with the
        // step's GotoResourceName: a match completes the step and a mismatch ends it. For example,
        // a target "X" with top window "X" completes, and top window "Y" ends.
        if(CommonHandlerGuideStatus() == false) 
        {
            return;
        }

        // 其他引导阻碍的情况下
        if (NotConstraint)
        {
            GuideCurrentStep.StepComplete();
            return;
        }

        // 当前地图，可以输入的情况下
        if (GuideCurrentStep.IsCurrentAnything)
        {
            GuideCurrentStep.StepComplete();
            return;
        }

        // 跳转任意界面
        if (GuideCurrentStep.IsGotoAnything == true)
        {
            GuideCurrentStep.StepComplete();
            return;
        }

        IPopupWindow _topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if (_topWindow != null)
        {
            if (_topWindow.ResourceName == GuideCurrentStep.Config.GotoResourceName)
            {
                GuideCurrentStep.StepComplete();
            }
            else
            {
                GuideCurrentStep.StepEnd();
            }
        }
        else // 没有弹出框
        {
			// With no popup open, the step counts as reached only when its target is
			// "EducationNode".
			bool _isEducation = GuideCurrentStep.Config.GotoResourceName == "EducationNode";
            //如果是地图界面
			if (_isEducation)
            {
				GuideCurrentStep.StepComplete();
                return;
            }

            GuideCurrentStep.StepEnd();
        }
    }

    /// <summary>
    /// 处理弹出窗口隐藏时的引导完成
    /// </summary>
    /// <param name="resourceName">Resource name.</param>
    void HandlerPopupWindowOnHideStepComplete(string resourceName)
    {
        // Applies the same rules as the show handler. The branches are swapped around a != test,
        // but the outcomes are identical.
        if(CommonHandlerGuideStatus() == false) 
        {
            return;
        }

        // 其他引导阻碍的情况下
        if (NotConstraint)
        {
            GuideCurrentStep.StepComplete();
            return;
        }

        // 当前地图，可以输入的情况下
        if (GuideCurrentStep.IsCurrentAnything)
        {
            GuideCurrentStep.StepComplete();
            return;
        }

        // 跳转任意界面
        if (GuideCurrentStep.IsGotoAnything == true)
        {
            GuideCurrentStep.StepComplete();
            return;
        }

        IPopupWindow _topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if(_topWindow != null) 
        {
            // The top window is read from PopupManager at the time of the hide notification, not
            // taken from the notification's resource name.
            if (_topWindow.ResourceName != GuideCurrentStep.Config.GotoResourceName)
            {
                GuideCurrentStep.StepEnd();
            }
            else
            {
                GuideCurrentStep.StepComplete();
            }
        }
        else    //没有弹出框
        {
			bool _isEducation = GuideCurrentStep.Config.GotoResourceName == "EducationNode";
            //如果是地图界面
			if (_isEducation)
            {
				GuideCurrentStep.StepComplete();
                return;
            }

            GuideCurrentStep.StepEnd();
        }
    }

    /// <summary>
    /// Does nothing before Start and after ClearStep, because GuideCurrentStep is null then.
    /// </summary>
    public void UpdateStatus()
    {
        if (GuideCurrentStep == null)
        {
            return;
        }
        GuideCurrentStep.UpdateStatus();
    }
}

#endregion
