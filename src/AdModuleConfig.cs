/*
 * Holds the ad-module settings as a protobuf message, plus client-side records that track ad,
 * alliance-activity and alliance-application state from server dictionaries. AdModuleConfig reads
 * and writes its four sub-configs and its grade-keyed map in the protobuf wire format, and adds
 * shortcut properties that read those sub-configs. SpeedGoldLineAdData and UpgradeCowboyAdData
 * fold each server update into a private dictionary, re-read their counters from it, and compare
 * them with NTPManger time to decide cooldown and eligibility. AdModuleData routes the
 * "upgradeCowboyAd" and "speedGoldLineAd" parts of one payload to those records, creating one
 * record per grade on first sight. The alliance classes adopt or merge their payloads in the same
 * way, and AllianceCacheData marks a cached AllianceData stale after a fixed number of seconds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using LeaderBoard;
#region Messages
/// <summary>
/// @brief AdModule配置
/// </summary>
public sealed partial class AdModuleConfig : pb::IMessage<AdModuleConfig> {
  /// <summary>
  /// One shared parser; its factory builds an empty message that MergeFrom(CodedInputStream) then
  /// fills.
  /// </summary>
  private static readonly pb::MessageParser<AdModuleConfig> _parser = new pb::MessageParser<AdModuleConfig>(() => new AdModuleConfig());
  /// <summary>
  /// Fields read from the wire whose tags this message does not handle are kept here so that
  /// WriteTo can emit them again; it stays null until the first such field.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<AdModuleConfig> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    get { return AdModuleConfigReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdModuleConfig() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdModuleConfig(AdModuleConfig other) : this() {
    // The copy constructor deep-copies each sub-message by cloning it, and keeps null where the
    // source has no value.
    adRewards_ = other.adRewards_ != null ? other.adRewards_.Clone() : null;
    spinMantoReward_ = other.spinMantoReward_ != null ? other.spinMantoReward_.Clone() : null;
    speedGoldLineAd_ = other.speedGoldLineAd_ != null ? other.speedGoldLineAd_.Clone() : null;
    adRefreshWestShop_ = other.adRefreshWestShop_ != null ? other.adRefreshWestShop_.Clone() : null;
    // The map is created in its field initializer and is never null, so it is cloned without a
    // null check.
    upgradeCowboyAd_ = other.upgradeCowboyAd_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdModuleConfig Clone() {
    return new AdModuleConfig(this);
  }

  /// <summary>Field number for the "adRewards" field.</summary>
  public const int AdRewardsFieldNumber = 1;
  private AdRewardsConfig adRewards_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdRewardsConfig AdRewards {
    get { return adRewards_; }
    set {
      adRewards_ = value;
    }
  }

  /// <summary>Field number for the "spinMantoReward" field.</summary>
  public const int SpinMantoRewardFieldNumber = 2;
  private SpinMantoRewardConfig spinMantoReward_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SpinMantoRewardConfig SpinMantoReward {
    get { return spinMantoReward_; }
    set {
      spinMantoReward_ = value;
    }
  }

  /// <summary>Field number for the "speedGoldLineAd" field.</summary>
  public const int SpeedGoldLineAdFieldNumber = 3;
  private SpeedGoldLineAdConfig speedGoldLineAd_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public SpeedGoldLineAdConfig SpeedGoldLineAd {
    get { return speedGoldLineAd_; }
    set {
      speedGoldLineAd_ = value;
    }
  }

  /// <summary>Field number for the "adRefreshWestShop" field.</summary>
  public const int AdRefreshWestShopFieldNumber = 4;
  private AdRefreshWestShopConfig adRefreshWestShop_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public AdRefreshWestShopConfig AdRefreshWestShop {
    get { return adRefreshWestShop_; }
    set {
      adRefreshWestShop_ = value;
    }
  }

  /// <summary>Field number for the "upgradeCowboyAd" field.</summary>
  public const int UpgradeCowboyAdFieldNumber = 5;
  /// <summary>
  /// Each map entry is written as field 5 with wire type 2 (tag 42), and it holds its key as field
  /// 1, a varint (tag 8), and its value as field 2, a length-delimited message (tag 18).
  /// </summary>
  private static readonly pbc::MapField<int, UpgradeCowboyAdConfig>.Codec _map_upgradeCowboyAd_codec
      = new pbc::MapField<int, UpgradeCowboyAdConfig>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, UpgradeCowboyAdConfig.Parser), 42);
  private readonly pbc::MapField<int, UpgradeCowboyAdConfig> upgradeCowboyAd_ = new pbc::MapField<int, UpgradeCowboyAdConfig>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::MapField<int, UpgradeCowboyAdConfig> UpgradeCowboyAd {
    get { return upgradeCowboyAd_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as AdModuleConfig);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(AdModuleConfig other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Sub-messages are compared by value through their own Equals, so two distinct but equal
    // sub-configs count as equal, and two nulls also match.
    if (!object.Equals(AdRewards, other.AdRewards)) return false;
    if (!object.Equals(SpinMantoReward, other.SpinMantoReward)) return false;
    if (!object.Equals(SpeedGoldLineAd, other.SpeedGoldLineAd)) return false;
    if (!object.Equals(AdRefreshWestShop, other.AdRefreshWestShop)) return false;
    if (!UpgradeCowboyAd.Equals(other.UpgradeCowboyAd)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Each present part is folded in with XOR from a seed of 1; an absent sub-message adds
    // nothing.
    int hash = 1;
    if (adRewards_ != null) hash ^= AdRewards.GetHashCode();
    if (spinMantoReward_ != null) hash ^= SpinMantoReward.GetHashCode();
    if (speedGoldLineAd_ != null) hash ^= SpeedGoldLineAd.GetHashCode();
    if (adRefreshWestShop_ != null) hash ^= AdRefreshWestShop.GetHashCode();
    hash ^= UpgradeCowboyAd.GetHashCode();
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
    // A sub-message is written only when it is set. Its tag is the field number shifted left three
    // bits, ORed with wire type 2; for example, field 1 gives 10 and field 4 gives 34.
    if (adRewards_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(AdRewards);
    }
    if (spinMantoReward_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(SpinMantoReward);
    }
    if (speedGoldLineAd_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(SpeedGoldLineAd);
    }
    if (adRefreshWestShop_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(AdRefreshWestShop);
    }
    upgradeCowboyAd_.WriteTo(output, _map_upgradeCowboyAd_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (adRewards_ != null) {
      // The extra 1 is the tag byte, because every tag here is below 128 and so fits in one varint
      // byte; ComputeMessageSize covers the length prefix and the body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdRewards);
    }
    if (spinMantoReward_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpinMantoReward);
    }
    if (speedGoldLineAd_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SpeedGoldLineAd);
    }
    if (adRefreshWestShop_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AdRefreshWestShop);
    }
    size += upgradeCowboyAd_.CalculateSize(_map_upgradeCowboyAd_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(AdModuleConfig other) {
    // Merging from null leaves the message unchanged.
    if (other == null) {
      return;
    }
    // A set sub-message is merged into the existing one, created if needed, rather than replacing
    // it; fields that are unset in the source therefore keep their current values.
    if (other.adRewards_ != null) {
      if (adRewards_ == null) {
        adRewards_ = new AdRewardsConfig();
      }
      AdRewards.MergeFrom(other.AdRewards);
    }
    if (other.spinMantoReward_ != null) {
      if (spinMantoReward_ == null) {
        spinMantoReward_ = new SpinMantoRewardConfig();
      }
      SpinMantoReward.MergeFrom(other.SpinMantoReward);
    }
    if (other.speedGoldLineAd_ != null) {
      if (speedGoldLineAd_ == null) {
        speedGoldLineAd_ = new SpeedGoldLineAdConfig();
      }
      SpeedGoldLineAd.MergeFrom(other.SpeedGoldLineAd);
    }
    if (other.adRefreshWestShop_ != null) {
      if (adRefreshWestShop_ == null) {
        adRefreshWestShop_ = new AdRefreshWestShopConfig();
      }
      AdRefreshWestShop.MergeFrom(other.AdRefreshWestShop);
    }
    // Map entries from the other message are added, and a value under a key that already exists
    // here is replaced.
    upgradeCowboyAd_.MergeFrom(other.upgradeCowboyAd_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any unrecognised tag is stored as an unknown field instead of being dropped.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // If the same message field appears more than once, ReadMessage merges each later copy
        // into the instance that is already there.
        case 10: {
          if (adRewards_ == null) {
            adRewards_ = new AdRewardsConfig();
          }
          input.ReadMessage(adRewards_);
          break;
        }
        case 18: {
          if (spinMantoReward_ == null) {
            spinMantoReward_ = new SpinMantoRewardConfig();
          }
          input.ReadMessage(spinMantoReward_);
          break;
        }
        case 26: {
          if (speedGoldLineAd_ == null) {
            speedGoldLineAd_ = new SpeedGoldLineAdConfig();
          }
          input.ReadMessage(speedGoldLineAd_);
          break;
        }
        case 34: {
          if (adRefreshWestShop_ == null) {
            adRefreshWestShop_ = new AdRefreshWestShopConfig();
          }
          input.ReadMessage(adRefreshWestShop_);
          break;
        }
        // Each tag-42 record adds one key/value entry through the codec declared beside the map.
        case 42: {
          upgradeCowboyAd_.AddEntriesFrom(input, _map_upgradeCowboyAd_codec);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Looks up the per-grade config in UpgradeCowboyAd by the grade key through
  /// MapFieldConvert.objectValue.
  /// </summary>
  public UpgradeCowboyAdConfig GetUpgradeCowboyAdConfig(int defaultGrade) {
    return MapFieldConvert.objectValue<int, UpgradeCowboyAdConfig>(UpgradeCowboyAd, defaultGrade);
  }

  /// <summary>
  /// These shortcut properties dereference AdRewards, SpinMantoReward or AdRefreshWestShop
  /// directly, so each needs that sub-message to have been set.
  /// </summary>
  public int AdRewardsLimitCount // 获取领取广告奖励类型的最大限制次数
  {
    get {
      return AdRewards.LimitCount;
    }
  }

  public int LastRewardId // 获取最后一次可领的转到暗物包id
  {
    get {
      return AdRewards.LastRewardId;
    }
  }

  public int AdRefreshMaxCount // 获取广告刷新西部小铺的每日最大次数
  {
    get {
      return AdRefreshWestShop.AdRefreshMaxCount;
    }
  }

  /// <summary>
  /// Backing list reused by RewardIdList; the same instance is returned on every read.
  /// </summary>
  private scg::List<int> _rewardIdList;
  public scg::List<int> RewardIdList // 随机转盘urn物包id序列
  {
    get {
      if (ObjectConvert.isNull(_rewardIdList)) {
        _rewardIdList = new scg::List<int>();
      }
      // Each read clears and refills the same list, so a list that a caller got earlier changes
      // when the property is read again.
      _rewardIdList.Clear();

      // The reward pool is chosen by the player's current level from UserDataHandler, so the
      // result can differ between reads as the level changes.
      var level = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
      var pool = MapFieldConvert.objectValue<int, SpinMantoRewardConfig.Types.LevelConfig>(SpinMantoReward.Pools, level);
      var configList = MapFieldConvert.getValuesList<int, SpinMantoRewardWeightConfig>(pool.Config);
      // Sorting by Order ascending fixes the display sequence; for example, entries with Order 3,
      // 1 and 2 produce their RewardIds in the order of Order 1, 2 and 3.
      configList.Sort((x, y) => {
        return x.Order.CompareTo(y.Order);
      });
      for (int i = 0; i < configList.Count; i++) {
        var item = configList[i];
        _rewardIdList.Add(item.RewardId);
      }

      return _rewardIdList;
    }
  }

  public int TriggerLimit // 随机转盘触发次数限制
  {
    get {
      return SpinMantoReward.TriggerLimit;
    }
  }

  public int DisappearIntervalTime // urn物包消失时间
  {
    get {
      return SpinMantoReward.DisappearTime;
    }
  }

  public int AppearIntervalTime // urn物包出现间隔时间
  {
    get {
      return SpinMantoReward.AppearIntervalTime;
    }
  }
}

/// <summary>
/// @brief SpeedGoldLineAd广告的客户端本地数据
/// </summary>
public class SpeedGoldLineAdData {
  /// <summary>
  /// Holds every key ever received for this ad; updates are merged in, not swapped in.
  /// </summary>
  private scg::Dictionary<string, System.Object> _data = new scg::Dictionary<string, System.Object>(); // 广告数据结构SpeedGoldLineAdData
  public scg::Dictionary<string, System.Object> Data {
    get {
      return this._data;
    }
  }

  public int cooldown {
    get;
    private set;
  }

  public int startTime {
    get;
    private set;
  }

  public int endTime {
    get;
    private set;
  }

  /// <summary>
  /// True while the stored cooldown timestamp is still ahead of NTP time; for example, cooldown
  /// 1000 at time 990 gives true, and at time 1000 gives false.
  /// </summary>
  public bool cooldowning {
    get {
      return cooldown > NTPManger.Instance.time;
    }
  }

  /// <summary>
  /// True while the effect's endTime is after the current NTP time.
  /// </summary>
  public bool effecting {
    get {
      return endTime > NTPManger.Instance.time;
    }
  }

  /// <summary>
  /// An empty update is ignored, so the existing values stay.
  /// </summary>
  public void ReloadData(scg::Dictionary<string, System.Object> data) {
    if (DictionaryConvert.isEmpty(data)) {
      return;
    }
    DictionaryConvert.addEntriesFromDictionary(_data, data);

    // The counters are re-read from the merged _data, not from the argument, so a key missing from
    // this update keeps the value it had before.
    cooldown = DictionaryConvert.intValue(_data, "cooldown");
    startTime = DictionaryConvert.intValue(_data, "startTime");
    endTime = DictionaryConvert.intValue(_data, "endTime");
  }
}

/// <summary>
/// @brief UpgradeCowboyAd广告的客户端本地数据
/// </summary>
public class UpgradeCowboyAdData {
  /// <summary>
  /// Grade key under which AdModuleData stores this record; GetWeightConfig uses it to find the
  /// matching config.
  /// </summary>
  public int defaultGrade;
  private scg::Dictionary<string, System.Object> _data = new scg::Dictionary<string, System.Object>(); // 广告数据结构UpgradeCowboyAdData
  public scg::Dictionary<string, System.Object> Data {
    get {
      return this._data;
    }
  }

  public int cooldown {
    get;
    private set;
  }

  public int count {
    get;
    set;
  }

  /// <summary>
  /// Scratch table mapping WeightId to Weight, rebuilt by GetWeightConfig each time the fixed
  /// sequence has run out.
  /// </summary>
  public scg::Dictionary<int, int> Weights = new scg::Dictionary<int, int>();

  public bool cooldowning {
    get {
      return cooldown > NTPManger.Instance.time;
    }
  }

  /// <summary>
  /// Needs both an expired cooldown and at least RejectExpireTime seconds since the last rejection;
  /// for example, with RejectExpireTime 60, rejectTime 1000 and time 1030, the gap of 30 makes it
  /// false.
  /// </summary>
  public bool canPlay {
    get {
      return !cooldowning && (NTPManger.Instance.time - rejectTime >= RejectExpireTime);
    }
  }

  public int rejectTime {
    get;
    private set;
  }

  /// <summary>
  /// Shared by every grade; at 0 the rejection gap never blocks play while the clock has not gone
  /// back past rejectTime.
  /// </summary>
  public static int RejectExpireTime = 0;

  public void ReloadData(scg::Dictionary<string, System.Object> data) {
    if (DictionaryConvert.isEmpty(data)) {
      return;
    }
    DictionaryConvert.addEntriesFromDictionary(_data, data);

    cooldown = DictionaryConvert.intValue(_data, "cooldown");
    count = DictionaryConvert.intValue(_data, "count");

    // Any server reload clears a stored rejection, so SaveRejectTime only blocks play until the
    // next update.
    rejectTime = 0;
  }

  /// <summary>
  /// Records the current NTP time as the moment of rejection, which canPlay then measures against.
  /// </summary>
  public void SaveRejectTime() {
    rejectTime = NTPManger.Instance.time;
  }

  // 获取权重配置
  public UpgradeCowboyAdWeightConfig GetWeightConfig() {
    // Needs defaultGrade to have been set first; AdModuleData sets it before each reload.
    var config = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig.GetUpgradeCowboyAdConfig(defaultGrade);
    var weightKey = RepeatedFieldConvert.objectValue(config.Sequence, 0);
    // While count is below the sequence length, the key is taken in order from the sequence; for
    // example, with Sequence [3, 5] and count 1 the key is 5.
    if (this.count < config.Sequence.Count) {
      weightKey = RepeatedFieldConvert.objectValue(config.Sequence, this.count);
    }
    else {
      // Once count reaches the sequence length, for example 2 for Sequence [3, 5], the key is
      // drawn by Common.CountWeight from weights rebuilt from config.Weight.
      var weightMap = config.Weight;
      this.Weights.Clear();
      foreach (var val in weightMap) {
        this.Weights[val.Value.WeightId] = val.Value.Weight;
      }
      weightKey = Common.CountWeight(this.Weights);
    }

    // The chosen key is then looked up in config.Weight to return the entry itself.
    return MapFieldConvert.objectValue(config.Weight, weightKey);
  }
}

/// <summary>
/// @brief 广告相关的客户端本地数据
/// </summary>
public class AdModuleData {
  private scg::Dictionary<string, System.Object> _data = new scg::Dictionary<string, System.Object>(); // 数据结构AdModuleData
  public scg::Dictionary<string, System.Object> Data {
    get {
      return this._data;
    }
  }

  /// <summary>
  /// A single speedGoldLineAd record, created up front, so GetSpeedGoldLineAdData never returns
  /// null.
  /// </summary>
  private SpeedGoldLineAdData _speedGoldLineAdData = new SpeedGoldLineAdData();
  /// <summary>
  /// Per-grade records, created lazily in ReloadData the first time a grade appears in a payload.
  /// </summary>
  private scg::Dictionary<int, UpgradeCowboyAdData> _upgradeCowboyAdData = new scg::Dictionary<int, UpgradeCowboyAdData>();

  public AdModuleConfig adModuleConfig {
    get {
      return DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig;
    }
  }

  public void ReloadData(scg::Dictionary<string, System.Object> data) {
    if (DictionaryConvert.isEmpty(data)) {
      return;
    }

    // upgradeCowboyAd
    var upgradeCowboyAd = DictionaryConvert.dictionaryValue(data, "upgradeCowboyAd");
    // The "upgradeCowboyAd" sub-dictionary in _data is created even when this payload has none, so
    // later writes always have a target.
    var dUpgradeCowboyAd = DictionaryConvert.dictionaryValue(_data, "upgradeCowboyAd");
    if (ObjectConvert.isNull(dUpgradeCowboyAd)) {
      dUpgradeCowboyAd = new scg::Dictionary<string, System.Object>();
      _data["upgradeCowboyAd"] = dUpgradeCowboyAd;
    }
    if (!DictionaryConvert.isEmpty(upgradeCowboyAd)) {
      foreach (var val in upgradeCowboyAd) {
        // Grade keys come in as strings or objects and are converted to int; the original key is
        // still used when writing back into _data.
        var defaultGrade = ObjectConvert.toInt(val.Key);
        var uad = GetUpgradeCowboyAdData(defaultGrade);
        if (ObjectConvert.isNull(uad)) {
          uad = new UpgradeCowboyAdData();
          _upgradeCowboyAdData.Add(defaultGrade, uad);
        }
        // defaultGrade is set before ReloadData so that GetWeightConfig on this record uses the
        // right grade.
        uad.defaultGrade = defaultGrade;
        uad.ReloadData((scg::Dictionary<string, System.Object>)ObjectConvert.toDictionary(val.Value));
        // _data keeps the record's own Data dictionary, not a copy, so it shows later merges into
        // that record.
        dUpgradeCowboyAd[val.Key] = uad.Data;
      }
    }

    // speedGoldLineAd
    var speedGoldLineAd = DictionaryConvert.dictionaryValue(data, "speedGoldLineAd");
    // The speed record is touched only when the payload carries that key; otherwise its old state
    // is kept.
    if (!ObjectConvert.isNull(speedGoldLineAd)) {
      _speedGoldLineAdData.ReloadData(speedGoldLineAd);
      _data["speedGoldLineAd"] = _speedGoldLineAdData.Data;
    }
  }

  public SpeedGoldLineAdData GetSpeedGoldLineAdData() {
    return _speedGoldLineAdData;
  }

  public UpgradeCowboyAdData GetUpgradeCowboyAdData(int defaultGrade) {
    return DictionaryConvert.objectValue(_upgradeCowboyAdData, defaultGrade);
  }

  /// 是否可玩金条精灵线 前端使用
  public bool CanPlaySpeedGoldLineAd() {
    // A system that is still locked always reports false, whatever its cooldown.
    if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("speedGoldLineAd")) {
      return false;
    }

    return !_speedGoldLineAdData.cooldowning;
  }

  /// 西部小铺可玩按钮触发 前端使用
  public bool CanPlayUpgradeCowboyAd(int defaultGrade) {
    if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("upgradeCowboyAd")) {
      return false;
    }

    UpgradeCowboyAdData uad = GetUpgradeCowboyAdData(defaultGrade);
    if (ObjectConvert.isNull(uad)) {
      // A grade with no record yet has no cooldown or rejection, so it is playable once the system
      // is unlocked.
      return true;
    }

    return uad.canPlay;
  }
}

/// <summary>
/// @brief 联盟活动
/// </summary>
public class AllianceActivityData {
  public scg::Dictionary<string, System.Object> Data; // 数据结构AllianceActivityData
  public AllianceTradeData TradeData = new AllianceTradeData();

  /// <summary>
  /// Only the trade state is cleared; Data keeps its contents.
  /// </summary>
  public void ClearData() {
    this.TradeData.ClearData();
  }

  public void ReloadData(scg::Dictionary<string, System.Object> data) {
    if (DictionaryConvert.isEmpty(data)) {
      return;
    }

    var trade = DictionaryConvert.dictionaryValue(data, "trade");
    if (!DictionaryConvert.isEmpty(trade)) {
      this.TradeData.ReloadData(trade);
      // The incoming "trade" entry is replaced with TradeData's own dictionary before the merge
      // below, which changes the caller's dictionary.
      data["trade"] = this.TradeData.Data;
    }

    // The first payload is adopted by reference, without a copy; later payloads are merged into
    // it.
    if (ObjectConvert.isNull(Data)) {
      Data = data;
    } else {
      DictionaryConvert.addEntriesFromDictionary(Data, data);
    }
  }

  public int getCurrentMaxTradeCount() {
    return TradeData.getCurrentMaxTradeCount();
  }

  public int getCurrentFinishTradeCount() {
    return TradeData.getCurrentFinishTradeCount();
  }

  public int getLastMaxTradeCount() {
    return TradeData.getLastMaxTradeCount();
  }

  public int getLastFinishTradeCount() {
    return TradeData.getLastFinishTradeCount();
  }
}

/// <summary>
/// @brief 联盟的申请数据
/// </summary>
public class AllianceApplicationData {
  public scg::Dictionary<string, System.Object> Data; // 数据结构AllianceApplicationData
  public int UserId; // 发起玩家的ID
  public string Info; // 发起玩家的简介
  public int ApplyTime; // 申请时间

  public void ReloadData(scg::Dictionary<string, System.Object> data) {
    if (DictionaryConvert.isEmpty(data)) {
      return;
    }

    // Same adopt-or-merge rule as AllianceActivityData: the first payload becomes Data, and later
    // ones are merged into it.
    if (ObjectConvert.isNull(Data)) {
      Data = data;
    } else {
      DictionaryConvert.addEntriesFromDictionary(Data, data);
    }

    // The fields are read from the merged Data, so a key missing from this update keeps its
    // earlier value.
    UserId = DictionaryConvert.intValue(Data, "userId");
    Info = DictionaryConvert.stringValue(Data, "info");
    ApplyTime = DictionaryConvert.intValue(Data, "applyTime");
  }
}

/// <summary>
/// @brief 联盟数据缓存用
/// </summary>
public class AllianceCacheData {
  public int UpdateTime;
  public AllianceData Data;
  private int _cacheTime = 30; // 缓存时间

  public AllianceCacheData() {
    Data = new AllianceData();
  }

  /// <summary>
  /// Stale once at least _cacheTime seconds have passed since UpdateTime; for example, UpdateTime
  /// 100 becomes stale at time 130. With UpdateTime left at 0, the entry is stale from time 30
  /// onward.
  /// </summary>
  public bool Outdated {
    get {
      return UpdateTime + _cacheTime <= NTPManger.Instance.time;
    }
  }
}

#endregion


#pragma warning restore 1591, 0612, 3021
#endregion Designer generated code
