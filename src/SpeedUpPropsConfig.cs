/*
 * Holds the configuration of one speed-up prop as a protobuf message and derives display values
 * from it. MergeFrom reads the eleven serialized fields from a CodedInputStream, WriteTo writes
 * them back, and CalculateSize sizes each field the same way WriteTo writes it. The computed rate
 * and effect-time properties look up PropsGrowth by the id of the last activated manto from
 * MantoDataHandler, or scan ShowMantoDatas for the next non-activated manto whose growth differs,
 * so their results change as mantos activate. The id equal to
 * SpeedUpPropsData.SpeedUpPropsIdCowboy reads rates as 0 and uses DefaultEffectTime, while GetRate
 * and GetShowRate can fall back to CowboyGrowth keyed by grade.
 */
using UnityEngine;
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;


/// <summary>
/// Equality, hashing, serialization and merging cover the eleven serialized fields plus the
/// unknown-field set; the computed display properties are not stored and read game state on every
/// access.
/// </summary>
public sealed class SpeedUpPropsConfig : pb::IMessage<SpeedUpPropsConfig> {
  /// <summary>
  /// Holds fields read with tags this message does not handle, so WriteTo can emit them again and
  /// Equals and GetHashCode include them; it stays null until such a field is read.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SpeedUpPropsConfig() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SpeedUpPropsConfig(SpeedUpPropsConfig other) : this() {
    id_ = other.id_;
    order_ = other.order_;
    timeLimit_ = other.timeLimit_;
    targetOreId_ = other.targetOreId_;
    canRecover_ = other.canRecover_;
    recoverMaxCount_ = other.recoverMaxCount_;
    recoverIntervalTime_ = other.recoverIntervalTime_;
    recoverIntervalTimeSequence_ = other.recoverIntervalTimeSequence_.Clone();
    propsGrowth_ = other.propsGrowth_.Clone();
    cowboyGrowth_ = other.cowboyGrowth_.Clone();
    defaultEffectTime_ = other.defaultEffectTime_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// 显示速度系数
  /// </summary>
  public int ShowRate {
    // Adds one to Rate, so a stored growth of 0 displays as 1; e.g. RateGrowth 2 shows 3. The
    // cowboy id shows 0 instead.
    get {
      if (Id == SpeedUpPropsData.SpeedUpPropsIdCowboy)
        return 0;
      return Rate + 1;
    }
  }

  /// <summary>
  /// 下一级配置的速度系数
  /// </summary>
  public int ShowNextRate {
    get {
      if (Id == SpeedUpPropsData.SpeedUpPropsIdCowboy)
        return 0;
      return NextRate + 1;
    }
  }

  /// <summary>
  /// 当前倍率
  /// </summary>
  public int Rate {
    // Keys PropsGrowth by the last activated manto's id; e.g. with manto 5 active and
    // PropsGrowth[5].RateGrowth 3, Rate is 3. The cowboy id, no active manto or no entry for it
    // all give 0, the last two also logging an error.
    get {
      if (Id == SpeedUpPropsData.SpeedUpPropsIdCowboy)
        return 0;
      MantoData currentMantoData = DataHandler<MantoDataHandler>.Instance.LastActivateMantoData;
      if (currentMantoData == null) {
        Debug.LogError("LastActivateMantoData is null");
        return 0;
      }
      var rateConfig = PropsGrowth.objectValue(currentMantoData.id, null);
      if (rateConfig == null) {
        Debug.LogError("PropsGrowth manto.id " + currentMantoData.id + " is null");
        return 0;
      }
      return rateConfig.RateGrowth;
    }
  }

  /// <summary>
  /// 下一个倍率
  /// </summary>
  public int NextRate {
    // Reads the RateGrowth of the manto found by RateChangeMantoId; 0 when that scan finds none.
    get {
      int changeMantoId = RateChangeMantoId;
      if (changeMantoId != 0) {
        return PropsGrowth.objectValue(changeMantoId, null).RateGrowth;
      }
      return 0;
    }
  }

  /// <summary>
  /// 上一个倍率
  /// </summary>
  public int LastRate {
    get {
      // Walks shaft ids downward from the current one and returns the first lower rate. Ids with
      // no PropsGrowth entry are skipped; the current rate itself is never
      // returned since rate < Rate must hold.
      MantoData currentMantoData = DataHandler<MantoDataHandler>.Instance.LastActivateMantoData;
      int mantoId = currentMantoData.id;
      // Example: active id 4 with Rate 3, PropsGrowth[4] 3, no entry for 3 and PropsGrowth[2] 1:
      // ids 4 and 3 both give 3, then id 2 returns 1. The walk stops at id 1 and gives 0 if
      // nothing lower turns up.
      while (mantoId > 0) {
        var rateConfig = PropsGrowth.objectValue(mantoId, null);
        int rate = rateConfig == null ? Rate : rateConfig.RateGrowth;
        if (rate < Rate)
          return rate;
        --mantoId;
      }
      return 0;
    }
  }

  /// <summary>
  /// 当前生效时间
  /// </summary>
  public int EffectTime {
    // Both the cowboy id and an active manto with no PropsGrowth entry fall back to
    // DefaultEffectTime, unlike Rate, which falls back to 0.
    get {
      if (Id == SpeedUpPropsData.SpeedUpPropsIdCowboy)
        return DefaultEffectTime;
      MantoData currentMantoData = DataHandler<MantoDataHandler>.Instance.LastActivateMantoData;
      var effectConfig = PropsGrowth.objectValue(currentMantoData.id, null);
      if (effectConfig == null)
        return DefaultEffectTime;
      return effectConfig.EffectTimeGrowth;
    }
  }

  /// <summary>
  /// 下一个生效时间
  /// </summary>
  public int NextEffectTime {
    get {
      // The manto comes from EffectTimeChangeMantoId, so this is the first upcoming effect time
      // that differs from EffectTime; 0 when none does.
      int changeMantoId = EffectTimeChangeMantoId;
      if (changeMantoId != 0) {
        return PropsGrowth.objectValue(changeMantoId, null).EffectTimeGrowth;
      }
      return 0;
    }
  }

  /// <summary>
  /// 上一个倍率
  /// </summary>
  public string LastRateText {
    get {
      // Uses the same +1 display shift as ShowRate; e.g. LastRate 1 gives "2[size=99]x[/size]".
      return string.Format("{0}[size=99]x[/size]", LastRate + 1);
    }
  }

  /// <summary>
  /// 当前倍率
  /// </summary>
  public string IconRateText {
    get {
      // There is no cowboy branch here: Rate is 0 for the cowboy id, so its text starts with 1
      // where ShowRate gives 0.
      return string.Format("{0}[size=99]x[/size]", Rate + 1);
    }
  }

  /// <summary>
  /// 下一个倍率
  /// </summary>
  public string NextIconRateText {
    get {
      return string.Format("{0}[size=99]x[/size]", NextRate + 1);
    }
  }

  /// <summary>
  /// 是否已经解锁
  /// </summary>
  public bool isUnlocked {
    get {
      // Asks the unlock system with the key "speedupPropsItem" and this config's Id as a string;
      // it is re-evaluated on every read.
      return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("speedupPropsItem", ObjectConvert.toString(Id, null));
    }
  }

  /// <summary>
  /// 下一个倍率的现实炸矿
  /// </summary>
  public int RateChangeMantoId {
    get {
      // Walks ShowMantoDatas in the order given, skipping activated mantos and those without a
      // PropsGrowth entry, and returns the first id whose RateGrowth differs from Rate. E.g. Rate
      // 2 and upcoming entries 2, 2, 3 return the third manto's id. The test is "differs", not
      // "greater"; 0 means none differs.
      foreach (MantoData config in DataHandler<MantoDataHandler>.Instance.ShowMantoDatas) {
        if (config.Status == MantoStatus.Activate)
          continue;
        var rateConfig = PropsGrowth.objectValue(config.id, null);
        if (rateConfig == null)
          continue;
        int rate = rateConfig.RateGrowth;
        if (rate != Rate)
          return config.id;
      }
      return 0;
    }
  }

  /// <summary>
  /// 上一个倍率的现实炸矿
  /// </summary>
  public int LastRateChangeMantoId {
    get {
      // Returns the manto id that holds the value LastRate returns, searching downward and
      // starting with the active manto's own id; 0 when no lower rate exists.
      MantoData currentMantoData = DataHandler<MantoDataHandler>.Instance.LastActivateMantoData;
      // As in LastRate, shaft ids with no growth entry are skipped rather than dereferenced.
      for (int mantoId = currentMantoData.id; mantoId > 0; --mantoId) {
        var rateConfig = PropsGrowth.objectValue(mantoId, null);
        if (rateConfig == null)
          continue;
        int rate = rateConfig.RateGrowth;
        if (rate < Rate)
          return mantoId;
      }
      return 0;
    }
  }

  /// <summary>
  /// 时间速度变化炸矿
  /// </summary>
  public int EffectTimeChangeMantoId {
    get {
      // Same scan as RateChangeMantoId but compares EffectTimeGrowth with EffectTime, which is
      // DefaultEffectTime when the active manto has no entry.
      foreach (MantoData config in DataHandler<MantoDataHandler>.Instance.ShowMantoDatas) {
        if (config.Status == MantoStatus.Activate)
          continue;
        var effectConfig = PropsGrowth.objectValue(config.id, null);
        if (effectConfig == null)
          continue;
        int effectTime = effectConfig.EffectTimeGrowth;
        if (effectTime != EffectTime)
          return config.id;
      }
      return 0;
    }
  }

  public ObjectConfig ObjectConfig {
    // Looked up on every access under the "speedUpProps" key; SpeedUpPropsData keeps the result of
    // the same lookup in its _objectData.
    get { return ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("speedUpProps", Id); }
  }

  public void ReloadConfig() {
  }

  #region 经理人加成
  /// <summary>
  /// 获取速度倍率(牛仔道具用该计算方式)
  /// </summary>
  public int GetRate(int grade) {
    // Uses Rate whenever PropsGrowth has any entry or grade is 0; only an empty PropsGrowth with a
    // non-zero grade reads CowboyGrowth[grade]. E.g. empty PropsGrowth, grade 3 and
    // CowboyGrowth[3].RateGrowth 4 give 4.
    if (PropsGrowth.Count > 0 || grade == 0)
      return Rate;
    return CowboyGrowth.objectValue(grade, null).RateGrowth;
  }
  /// <summary>
  /// Mirrors GetRate with the display shift: the CowboyGrowth branch adds one itself, while the
  /// other branch returns ShowRate, which is 0 for the cowboy id.
  /// </summary>
  public int GetShowRate(int grade) {
    if (PropsGrowth.Count > 0 || grade == 0)
      return ShowRate;
    return CowboyGrowth.objectValue(grade, null).RateGrowth + 1;
  }
  #endregion
  #region Messages

  /// <summary>
  /// The parser creates an empty instance for each message and merges the input into it through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<SpeedUpPropsConfig> _parser = new pb::MessageParser<SpeedUpPropsConfig>(() => new SpeedUpPropsConfig());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<SpeedUpPropsConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SpeedUpPropsConfigReflection.Descriptor.MessageTypes[3]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SpeedUpPropsConfig Clone() {
    return new SpeedUpPropsConfig(this);
  }

  /// <summary>
  /// Field numbers combine with the wire type to form the tags used in WriteTo and MergeFrom; e.g.
  /// field 1 as a varint gives (1 &lt;&lt; 3) | 0 = 8.
  /// </summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  public const int OrderFieldNumber = 2;
  private int order_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Order {
    get { return order_; }
    set {
      order_ = value;
    }
  }

  public const int TimeLimitFieldNumber = 3;
  private int timeLimit_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int TimeLimit {
    get { return timeLimit_; }
    set {
      timeLimit_ = value;
    }
  }

  public const int TargetOreIdFieldNumber = 4;
  private int targetOreId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int TargetOreId {
    get { return targetOreId_; }
    set {
      targetOreId_ = value;
    }
  }

  public const int CanRecoverFieldNumber = 5;
  private bool canRecover_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool CanRecover {
    get { return canRecover_; }
    set {
      canRecover_ = value;
    }
  }

  public const int RecoverMaxCountFieldNumber = 6;
  private int recoverMaxCount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int RecoverMaxCount {
    get { return recoverMaxCount_; }
    set {
      recoverMaxCount_ = value;
    }
  }

  public const int RecoverIntervalTimeFieldNumber = 7;
  private int recoverIntervalTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int RecoverIntervalTime {
    get { return recoverIntervalTime_; }
    set {
      recoverIntervalTime_ = value;
    }
  }

  public const int RecoverIntervalTimeSequenceFieldNumber = 8;
  private static readonly pb::FieldCodec<int> _repeated_recoverIntervalTimeSequence_codec
      = pb::FieldCodec.ForInt32(66);
  /// <summary>
  /// Readonly with a getter only, so callers edit the collection in place rather than replacing it;
  /// both maps below work the same way.
  /// </summary>
  private readonly pbc::RepeatedField<int> recoverIntervalTimeSequence_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<int> RecoverIntervalTimeSequence {
    get { return recoverIntervalTimeSequence_; }
  }

  public const int PropsGrowthFieldNumber = 9;
  private static readonly pbc::MapField<int, SpeedUpPropsGrowthConfig>.Codec _map_propsGrowth_codec
      = new pbc::MapField<int, SpeedUpPropsGrowthConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, SpeedUpPropsGrowthConfig.Parser), 74);
  /// <summary>
  /// Keyed by manto id; the rate and effect-time properties above read their entries from here.
  /// </summary>
  private readonly pbc::MapField<int, SpeedUpPropsGrowthConfig> propsGrowth_ = new pbc::MapField<int, SpeedUpPropsGrowthConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::MapField<int, SpeedUpPropsGrowthConfig> PropsGrowth {
    get { return propsGrowth_; }
  }

  public const int CowboyGrowthFieldNumber = 10;
  private static readonly pbc::MapField<int, SpeedUpPropsCowboyConfig>.Codec _map_cowboyGrowth_codec
      = new pbc::MapField<int, SpeedUpPropsCowboyConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, SpeedUpPropsCowboyConfig.Parser), 82);
  private readonly pbc::MapField<int, SpeedUpPropsCowboyConfig> cowboyGrowth_ = new pbc::MapField<int, SpeedUpPropsCowboyConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::MapField<int, SpeedUpPropsCowboyConfig> CowboyGrowth {
    get { return cowboyGrowth_; }
  }

  /// <summary>
  /// 默认速度生效时间
  /// </summary>
  public const int DefaultEffectTimeFieldNumber = 11;
  private int defaultEffectTime_;
  /// <summary>
  /// 默认速度生效时间
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int DefaultEffectTime {
    get { return defaultEffectTime_; }
    set {
      defaultEffectTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as SpeedUpPropsConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(SpeedUpPropsConfig other) {
    // Compares field by field, with the repeated field and the maps compared by content, then the
    // unknown fields.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Id != other.Id) return false;
    if (Order != other.Order) return false;
    if (TimeLimit != other.TimeLimit) return false;
    if (TargetOreId != other.TargetOreId) return false;
    if (CanRecover != other.CanRecover) return false;
    if (RecoverMaxCount != other.RecoverMaxCount) return false;
    if (RecoverIntervalTime != other.RecoverIntervalTime) return false;
    if(!recoverIntervalTimeSequence_.Equals(other.recoverIntervalTimeSequence_)) return false;
    if (!PropsGrowth.Equals(other.PropsGrowth)) return false;
    if (!CowboyGrowth.Equals(other.CowboyGrowth)) return false;
    if (DefaultEffectTime != other.DefaultEffectTime) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Scalars are mixed in only when non-default, matching what WriteTo writes, while the
    // collections are always mixed in.
    int hash = 1;
    if (Id != 0) hash ^= Id.GetHashCode();
    if (Order != 0) hash ^= Order.GetHashCode();
    if (TimeLimit != 0) hash ^= TimeLimit.GetHashCode();
    if (TargetOreId != 0) hash ^= TargetOreId.GetHashCode();
    if (CanRecover != false) hash ^= CanRecover.GetHashCode();
    if (RecoverMaxCount != 0) hash ^= RecoverMaxCount.GetHashCode();
    if (RecoverIntervalTime != 0) hash ^= RecoverIntervalTime.GetHashCode();
    hash ^= recoverIntervalTimeSequence_.GetHashCode();
    hash ^= PropsGrowth.GetHashCode();
    hash ^= CowboyGrowth.GetHashCode();
    if (DefaultEffectTime != 0) hash ^= DefaultEffectTime.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Scalars at their default of 0 or false are not written, so after a round trip a field set to
    // 0 cannot be told from one never set. Fields go out in field-number order.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Order != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Order);
    }
    if (TimeLimit != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(TimeLimit);
    }
    if (TargetOreId != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(TargetOreId);
    }
    if (CanRecover != false) {
      output.WriteRawTag(40);
      output.WriteBool(CanRecover);
    }
    if (RecoverMaxCount != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(RecoverMaxCount);
    }
    if (RecoverIntervalTime != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(RecoverIntervalTime);
    }
    // An empty collection writes nothing.
    recoverIntervalTimeSequence_.WriteTo(output, _repeated_recoverIntervalTimeSequence_codec);
    propsGrowth_.WriteTo(output, _map_propsGrowth_codec);
    cowboyGrowth_.WriteTo(output, _map_cowboyGrowth_codec);
    if (DefaultEffectTime != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(DefaultEffectTime);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // Each tag for these field numbers takes one byte, hence the 1 +; the varint length depends
      // on the value, e.g. 300 takes 2 bytes and a negative int32 takes 10.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Order != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
    }
    if (TimeLimit != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeLimit);
    }
    if (TargetOreId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetOreId);
    }
    if (CanRecover != false) {
      // A bool always takes one tag byte plus one value byte.
      size += 1 + 1;
    }
    if (RecoverMaxCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RecoverMaxCount);
    }
    if (RecoverIntervalTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(RecoverIntervalTime);
    }
    size += recoverIntervalTimeSequence_.CalculateSize(_repeated_recoverIntervalTimeSequence_codec);
    size += propsGrowth_.CalculateSize(_map_propsGrowth_codec);
    size += cowboyGrowth_.CalculateSize(_map_cowboyGrowth_codec);
    if (DefaultEffectTime != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefaultEffectTime);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(SpeedUpPropsConfig other) {
    // Scalars are copied only where the other message holds a non-default value, so merging can
    // never reset a field to 0 or false.
    if (other == null) {
      return;
    }
    if (other.Id != 0) {
      Id = other.Id;
    }
    if (other.Order != 0) {
      Order = other.Order;
    }
    if (other.TimeLimit != 0) {
      TimeLimit = other.TimeLimit;
    }
    if (other.TargetOreId != 0) {
      TargetOreId = other.TargetOreId;
    }
    if (other.CanRecover != false) {
      CanRecover = other.CanRecover;
    }
    if (other.RecoverMaxCount != 0) {
      RecoverMaxCount = other.RecoverMaxCount;
    }
    if (other.RecoverIntervalTime != 0) {
      RecoverIntervalTime = other.RecoverIntervalTime;
    }
    // The sequence is appended to, not replaced; map entries from other overwrite entries with the
    // same key.
    recoverIntervalTimeSequence_.Add(other.recoverIntervalTimeSequence_);
    propsGrowth_.MergeFrom(other.propsGrowth_);
    cowboyGrowth_.MergeFrom(other.cowboyGrowth_);
    if (other.DefaultEffectTime != 0) {
      DefaultEffectTime = other.DefaultEffectTime;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; a scalar seen twice keeps the
    // later value.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Tags not handled below are kept in _unknownFields rather than dropped, so WriteTo can
          // write them again.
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
          TimeLimit = input.ReadInt32();
          break;
        }
        case 32: {
          TargetOreId = input.ReadInt32();
          break;
        }
        case 40: {
          CanRecover = input.ReadBool();
          break;
        }
        case 48: {
          RecoverMaxCount = input.ReadInt32();
          break;
        }
        case 56: {
          RecoverIntervalTime = input.ReadInt32();
          break;
        }
        // Accepts both the packed (66) and unpacked (64) encodings of field 8; AddEntriesFrom
        // appends either form.
        case 66:
        case 64: {
          recoverIntervalTimeSequence_.AddEntriesFrom(input, _repeated_recoverIntervalTimeSequence_codec);
          break;
        }
        case 74: {
          // Adds one entry for each occurrence of tag 74; a key seen again replaces the earlier
          // value.
          propsGrowth_.AddEntriesFrom(input, _map_propsGrowth_codec);
          break;
        }
        case 82: {
          cowboyGrowth_.AddEntriesFrom(input, _map_cowboyGrowth_codec);
          break;
        }
        case 88: {
          DefaultEffectTime = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion
