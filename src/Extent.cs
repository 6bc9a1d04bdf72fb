/*
 * Holds game configuration and per-player data records. RaidStageConfig and RewardConfig are
 * protocol buffer messages: MergeFrom(CodedInputStream) reads them from the binary wire format,
 * and WriteTo and CalculateSize write them back. ResourceConfig, ShareConfig and ShopProductConfig
 * are filled from loosely typed dictionaries by ReloadConfig, which can be called again to refresh
 * them. ResourceData keeps a player's stored resource count along with a FullTime timestamp, and
 * for tickets it works out a displayed count that grows over time as cooldowns elapse. That
 * calculation uses ResourceConfig's Limit, Cooldown and CooldownCount.
 */
using FairyGUI;
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Equality, hashing, cloning and serialization cover only the seven numbered fields plus unknown
/// fields. A field left at its default (0 or empty string) is skipped on the wire and ignored in
/// the hash.
/// </summary>
public sealed class RaidStageConfig : IMessage<RaidStageConfig>, IMessage, IEquatable<RaidStageConfig>, IDeepCloneable<RaidStageConfig>
{
	/// <summary>
	/// Plain field outside the message schema: it is not cloned, compared, hashed or serialized, so
	/// it must be set again after parsing or cloning.
	/// </summary>
	public int RaidId;

	/// <summary>
	/// Keeps tags this class does not recognise, so that WriteTo emits them again and a parse/write
	/// round trip does not lose data.
	/// </summary>
	private Google.Protobuf.UnknownFieldSet _unknownFields;

	public const int StageIdFieldNumber = 1;

	private int stageId_;

	public const int OrderFieldNumber = 2;

	private int order_;

	public const int StageTagFieldNumber = 3;

	public const int TitleFieldNumber = 4;

	public const int RewardIdFieldNumber = 5;

	public const int TeamLimitFieldNumber = 6;

	public const int UserLevelFieldNumber = 7;

	private string stageTag_ = string.Empty;

	private string title_ = string.Empty;

	private int rewardId_;

	private int teamLimit_;

	private int userLevel_;

	private static readonly Google.Protobuf.MessageParser<RaidStageConfig> _parser = new Google.Protobuf.MessageParser<RaidStageConfig>(() => new RaidStageConfig());

	public static Google.Protobuf.MessageParser<RaidStageConfig> Parser => _parser;

	/// <summary>
	/// Index 2 selects the third message type declared in RaidConfigReflection's file descriptor,
	/// so it has to match that file's declaration order.
	/// </summary>
	public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RaidConfigReflection.Descriptor.MessageTypes[2];

	Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor => Descriptor;

	public int StageId
	{
		get
		{
			return stageId_;
		}
		set
		{
			stageId_ = value;
		}
	}

	public int Order
	{
		get
		{
			return order_;
		}
		set
		{
			order_ = value;
		}
	}

	public string StageTag
	{
		get
		{
			return stageTag_;
		}
		set
		{
			// CheckNotNull throws on null, so StageTag is never null and the Length checks in
			// WriteTo, CalculateSize and GetHashCode can run without a null guard.
			stageTag_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	public string Title
	{
		get
		{
			return title_;
		}
		set
		{
			title_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
		}
	}

	public int RewardId
	{
		get
		{
			return rewardId_;
		}
		set
		{
			rewardId_ = value;
		}
	}

	public int TeamLimit
	{
		get
		{
			return teamLimit_;
		}
		set
		{
			teamLimit_ = value;
		}
	}

	public int UserLevel
	{
		get
		{
			return userLevel_;
		}
		set
		{
			userLevel_ = value;
		}
	}

	public RaidStageConfig()
	{
	}

	/// <summary>
	/// Copies field by field; sharing the string references is fine because strings are immutable.
	/// </summary>
	public RaidStageConfig(RaidStageConfig other)
		: this()
	{
		stageId_ = other.stageId_;
		order_ = other.order_;
		stageTag_ = other.stageTag_;
		title_ = other.title_;
		rewardId_ = other.rewardId_;
		teamLimit_ = other.teamLimit_;
		userLevel_ = other.userLevel_;
		// Unknown fields are cloned instead of shared, so that a later merge into the copy does
		// not change the source.
		_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
	}

	public RaidStageConfig Clone()
	{
		return new RaidStageConfig(this);
	}

	public override bool Equals(object other)
	{
		return Equals(other as RaidStageConfig);
	}

	/// <summary>
	/// Reference checks come first, then fields in declaration order, stopping at the first
	/// mismatch; unknown fields have to match as well.
	/// </summary>
	public bool Equals(RaidStageConfig other)
	{
		if (object.ReferenceEquals(other, null))
		{
			return false;
		}
		if (object.ReferenceEquals(other, this))
		{
			return true;
		}
		if (StageId != other.StageId)
		{
			return false;
		}
		if (Order != other.Order)
		{
			return false;
		}
		if (StageTag != other.StageTag)
		{
			return false;
		}
		if (Title != other.Title)
		{
			return false;
		}
		if (RewardId != other.RewardId)
		{
			return false;
		}
		if (TeamLimit != other.TeamLimit)
		{
			return false;
		}
		if (UserLevel != other.UserLevel)
		{
			return false;
		}
		return Equals(_unknownFields, other._unknownFields);
	}

	/// <summary>
	/// Starts at 1 and XORs in only the non-default fields. Two instances that differ only in
	/// fields left at their defaults therefore hash the same, which agrees with Equals.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = 1;
		if (StageId != 0)
		{
			hash ^= StageId.GetHashCode();
		}
		if (Order != 0)
		{
			hash ^= Order.GetHashCode();
		}
		if (StageTag.Length != 0)
		{
			hash ^= StageTag.GetHashCode();
		}
		if (Title.Length != 0)
		{
			hash ^= Title.GetHashCode();
		}
		if (RewardId != 0)
		{
			hash ^= RewardId.GetHashCode();
		}
		if (TeamLimit != 0)
		{
			hash ^= TeamLimit.GetHashCode();
		}
		if (UserLevel != 0)
		{
			hash ^= UserLevel.GetHashCode();
		}
		if (_unknownFields != null)
		{
			hash ^= _unknownFields.GetHashCode();
		}
		return hash;
	}

	public override string ToString()
	{
		return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
	}

	/// <summary>
	/// Each tag is (field number &lt;&lt; 3) | wire type. For example, StageId is field 1 with
	/// varint type 0, giving tag 8, and StageTag is field 3 with length-delimited type 2, giving
	/// 26.
	/// </summary>
	public void WriteTo(Google.Protobuf.CodedOutputStream output)
	{
		if (StageId != 0)
		{
			output.WriteRawTag(8);
			output.WriteInt32(StageId);
		}
		if (Order != 0)
		{
			output.WriteRawTag(16);
			output.WriteInt32(Order);
		}
		if (StageTag.Length != 0)
		{
			output.WriteRawTag(26);
			output.WriteString(StageTag);
		}
		if (Title.Length != 0)
		{
			output.WriteRawTag(34);
			output.WriteString(Title);
		}
		if (RewardId != 0)
		{
			output.WriteRawTag(40);
			output.WriteInt32(RewardId);
		}
		if (TeamLimit != 0)
		{
			output.WriteRawTag(48);
			output.WriteInt32(TeamLimit);
		}
		if (UserLevel != 0)
		{
			output.WriteRawTag(56);
			output.WriteInt32(UserLevel);
		}
		if (_unknownFields != null)
		{
			_unknownFields.WriteTo(output);
		}
	}

	/// <summary>
	/// Each present field costs one tag byte, because every field number here is below 16 and so
	/// its tag fits in a single varint byte, plus the encoded value. The result must match exactly
	/// what WriteTo emits.
	/// </summary>
	public int CalculateSize()
	{
		int size = 0;
		if (StageId != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(StageId);
		}
		if (Order != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Order);
		}
		if (StageTag.Length != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(StageTag);
		}
		if (Title.Length != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(Title);
		}
		if (RewardId != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(RewardId);
		}
		if (TeamLimit != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(TeamLimit);
		}
		if (UserLevel != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(UserLevel);
		}
		if (_unknownFields != null)
		{
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	/// <summary>
	/// Only non-default values overwrite, so merging can never reset a field back to 0 or empty.
	/// Unknown fields are combined rather than replaced.
	/// </summary>
	public void MergeFrom(RaidStageConfig other)
	{
		if (other != null)
		{
			if (other.StageId != 0)
			{
				StageId = other.StageId;
			}
			if (other.Order != 0)
			{
				Order = other.Order;
			}
			if (other.StageTag.Length != 0)
			{
				StageTag = other.StageTag;
			}
			if (other.Title.Length != 0)
			{
				Title = other.Title;
			}
			if (other.RewardId != 0)
			{
				RewardId = other.RewardId;
			}
			if (other.TeamLimit != 0)
			{
				TeamLimit = other.TeamLimit;
			}
			if (other.UserLevel != 0)
			{
				UserLevel = other.UserLevel;
			}
			_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}
	}

	/// <summary>
	/// ReadTag returns 0 at the end of the input, which ends the loop. A repeated tag overwrites
	/// the earlier value, so the last occurrence wins.
	/// </summary>
	public void MergeFrom(Google.Protobuf.CodedInputStream input)
	{
		uint tag;
		while ((tag = input.ReadTag()) != 0)
		{
			switch (tag)
			{
			// Any unrecognised tag is stored in _unknownFields together with its value, and the
			// stream then moves past it.
			default:
				_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
				break;
			case 8u:
				StageId = input.ReadInt32();
				break;
			case 16u:
				Order = input.ReadInt32();
				break;
			case 26u:
				StageTag = input.ReadString();
				break;
			case 34u:
				Title = input.ReadString();
				break;
			case 40u:
				RewardId = input.ReadInt32();
				break;
			case 48u:
				TeamLimit = input.ReadInt32();
				break;
			case 56u:
				UserLevel = input.ReadInt32();
				break;
			}
		}
	}
}
/// <summary>
/// Holds one resource type's static settings, read from a config dictionary.
/// </summary>
public class ResourceConfig
{
	private Dictionary<string, object> _config;

	private string _fullUrl;

	public long Limit;

	public int Id
	{
		get;
		private set;
	}

	private string Url
	{
		get;
		set;
	}

	public int Cooldown
	{
		get;
		private set;
	}

	public int CooldownCount
	{
		get;
		private set;
	}

	public ObjectConfig ObjectConfig
	{
		get;
		private set;
	}

	/// <summary>
	/// Resolved the first time it is read and then cached. ReloadConfig does not clear the cache,
	/// so the path resolved first is kept.
	/// </summary>
	public string FullUrl
	{
		get
		{
			if (string.IsNullOrEmpty(_fullUrl))
			{
				// Urls with the cache prefix go through UIPackage.NormalizeURL; any other url is
				// treated as a file path and expanded by FileUtils.
				if (Url.StartsWith(CacheUtils.URL_PREFIX))
				{
					_fullUrl = UIPackage.NormalizeURL(Url);
				}
				else
				{
					_fullUrl = SingletonData<FileUtils>.Instance.GetFullPath(Url);
				}
			}
			return _fullUrl;
		}
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		// A null or empty dictionary is ignored and the previous values stay in place.
		if (!DictionaryConvert.isEmpty(config))
		{
			_config = config;
			Id = DictionaryConvert.intValue(_config, "id");
			Url = DictionaryConvert.stringValue(_config, "url");
			// Read with 1 as the default; RecoverTimes divides by this value.
			CooldownCount = DictionaryConvert.intValue(_config, "count", 1);
			Cooldown = DictionaryConvert.intValue(_config, "cooldown");
			ObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", Id);
			Limit = DictionaryConvert.longValue(_config, "limit");
		}
	}
}
/// <summary>
/// Runtime state of one player resource. Count is the stored value, while ShowCount and count also
/// include ticket recovery based on the current NTP time.
/// </summary>
public class ResourceData : IObjectCount, IReloadData, IObject
{
	public const int ResourceGold = 1;

	public const int ResourceDollar = 2;

	public const int ResourceExp = 3;

	public const int ResourceTicket = 4;

	public const int ResourceFriendshipPoint = 5;

	public const int ResourceHonor = 6;

	public const int SpeedUpFuseTicket0 = 7;

	public const string ZeroTimeForPopupBoostWindowMark = "ZeroTimeForPopupBoostWindowMark";

	public const string TodayPopupBoostWindowCountMark = "TodayPopupBoostWindowCountMark";

	public const int _costDollarCountForPopup = 3;

	public const int _popupBoostWindowMaxCount = 3;

	/// <summary>
	/// Accumulates every update passed to ReloadData; the typed properties are re-read from this
	/// merged dictionary.
	/// </summary>
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public int Id
	{
		get;
		private set;
	}

	public long Count
	{
		get;
		private set;
	}

	/// <summary>
	/// The lowercase form returns the displayed count, which differs from Count for tickets.
	/// </summary>
	public long count => ShowCount;

	public int FullTime
	{
		get;
		private set;
	}

	public ResourceConfig Config
	{
		get;
		private set;
	}

	public Dictionary<string, object> Data => _data;

	public long Limit => Config.Limit;

	/// <summary>
	/// Seconds left until FullTime, never negative.
	/// </summary>
	public int RemainingTime => Mathf.Max(0, FullTime - NTPManger.Instance.time);

	/// <summary>
	/// Only the ticket resource applies time-based recovery; every other id returns the stored
	/// Count unchanged.
	/// </summary>
	public long ShowCount
	{
		get
		{
			if (Id == ResourceTicket)
			{
				return CheckRecover();
			}
			return Count;
		}
	}

	public string Url => Config.FullUrl;

	public ObjectConfig GetObjectData => Config.ObjectConfig;

	public void ReloadData(Dictionary<string, object> data)
	{
		if (!DictionaryConvert.isEmpty(data))
		{
			// The new entries are merged into _data before the fields are read, so a partial
			// update leaves keys it does not mention at their earlier values.
			DictionaryConvert.addEntriesFromDictionary(_data, data);
			Id = DictionaryConvert.intValue(_data, "id");
			Count = DictionaryConvert.longValue(_data, "count");
			FullTime = DictionaryConvert.intValue(_data, "fullTime");
			Config = DataHandler<ResourceDataHandler>.Instance.GetCacheConfig(Id);
			// After a ticket update the recovery notification is scheduled again, because FullTime
			// may have changed.
			if (Id == ResourceTicket)
			{
				SingletonData<NotificationManager>.Instance.ScheduleTicketRecover();
			}
		}
	}

	public bool CheckEnough(long cost)
	{
		return GetLackCount(cost) <= 0;
	}

	/// <summary>
	/// Uses ShowCount, so tickets that have recovered but are not yet stored still count toward
	/// affordability. Example: cost 5 with ShowCount 3 gives 2; cost 2 gives 0.
	/// </summary>
	public long GetLackCount(long cost)
	{
		return Mathl.Max(0L, cost - ShowCount);
	}

	/// <summary>
	/// Number of cooldown ticks needed to refill from count to Limit, rounded up and floored at 0.
	/// Example: Limit 10, count 5, CooldownCount 2 gives ceil(2.5) = 3.
	/// </summary>
	public int RecoverTimes(long count)
	{
		int times = Mathf.CeilToInt((float)(Limit - count) / (float)Config.CooldownCount);
		return Mathf.Max(0, times);
	}

	/// <summary>
	/// FullTime marks the last tick, so stepping back (ticks − 1) cooldowns gives the first tick.
	/// Example: FullTime 1000, 3 ticks, Cooldown 60 gives 1000 − 120 = 880.
	/// </summary>
	public int NextTime()
	{
		int nextTime = FullTime - Mathf.Max(0, RecoverTimes(Count) - 1) * Config.Cooldown;
		return Mathf.Max(0, nextTime);
	}

	public int NextRemainingTime()
	{
		int nextTime = NextTime();
		return Mathf.Max(0, nextTime - NTPManger.Instance.time);
	}

	/// <summary>
	/// With no cooldown, or when already at or above Limit, the stored Count is returned as it is.
	/// </summary>
	public long CheckRecover()
	{
		if (Config.Cooldown == 0)
		{
			return Count;
		}
		if (Count >= Limit)
		{
			return Count;
		}
		// Ticks still pending before FullTime are rounded up, so a partly elapsed cooldown has not
		// yet granted anything. Example: FullTime 1000, now 900, Cooldown 60 gives ceil(1.67) = 2.
		long pendingTimes = Mathf.CeilToInt((float)(FullTime - NTPManger.Instance.time) / (float)Config.Cooldown);
		pendingTimes = Mathl.Max(0L, pendingTimes);
		// Ticks already elapsed are the needed ticks minus those pending. Continuing the example
		// with Limit 10, Count 4, CooldownCount 2: (3 − 2) × 2 = 2, so ShowCount is 6, and 10 once
		// now reaches 1000.
		long recovered = (RecoverTimes(Count) - pendingTimes) * Config.CooldownCount;
		recovered = Mathl.Min(Limit, recovered);
		long showCount = Count + recovered;
		showCount = Mathl.Min(Limit, showCount);
		return showCount;
	}
}
/// <summary>
/// Reward bundle message: an id plus a repeated list of ObjectKeyCount entries.
/// </summary>
public sealed class RewardConfig : IMessage<RewardConfig>, IMessage, IEquatable<RewardConfig>, IDeepCloneable<RewardConfig>
{
	public const int EmptyRewardId = 1;

	private Google.Protobuf.UnknownFieldSet _unknownFields;

	public const int IdFieldNumber = 1;

	private int id_;

	public const int ListFieldNumber = 2;

	private readonly Google.Protobuf.Collections.RepeatedField<ObjectKeyCount> list_ = new Google.Protobuf.Collections.RepeatedField<ObjectKeyCount>();

	private static readonly Google.Protobuf.MessageParser<RewardConfig> _parser = new Google.Protobuf.MessageParser<RewardConfig>(() => new RewardConfig());

	/// <summary>
	/// Tag 18 is field 2 with the length-delimited wire type; each list element is written as a
	/// nested message.
	/// </summary>
	private static readonly Google.Protobuf.FieldCodec<ObjectKeyCount> _repeated_list_codec = Google.Protobuf.FieldCodec.ForMessage(18u, ObjectKeyCount.Parser);

	public static Google.Protobuf.MessageParser<RewardConfig> Parser => _parser;

	public static Google.Protobuf.Reflection.MessageDescriptor Descriptor => RewardConfigReflection.Descriptor.MessageTypes[0];

	Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor => Descriptor;

	public int Id
	{
		get
		{
			return id_;
		}
		set
		{
			id_ = value;
		}
	}

	public Google.Protobuf.Collections.RepeatedField<ObjectKeyCount> List => list_;

	/// <summary>
	/// The RepeatedField indexer throws when List is empty.
	/// </summary>
	public ObjectKeyCount FirstReward => List[0];

	public RewardConfig()
	{
	}

	public RewardConfig(RewardConfig other)
		: this()
	{
		id_ = other.id_;
		// The list is cloned, so changes to the copy's list do not affect the source.
		list_ = other.list_.Clone();
		_unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
	}

	public RewardConfig Clone()
	{
		return new RewardConfig(this);
	}

	public override bool Equals(object other)
	{
		return Equals(other as RewardConfig);
	}

	public bool Equals(RewardConfig other)
	{
		if (object.ReferenceEquals(other, null))
		{
			return false;
		}
		if (object.ReferenceEquals(other, this))
		{
			return true;
		}
		if (Id != other.Id)
		{
			return false;
		}
		if (!list_.Equals(other.list_))
		{
			return false;
		}
		return Equals(_unknownFields, other._unknownFields);
	}

	public override int GetHashCode()
	{
		int hash = 1;
		if (Id != 0)
		{
			hash ^= Id.GetHashCode();
		}
		// The list hash is always mixed in, even when the list is empty, because a repeated field
		// has no skipped default.
		hash ^= list_.GetHashCode();
		if (_unknownFields != null)
		{
			hash ^= _unknownFields.GetHashCode();
		}
		return hash;
	}

	public override string ToString()
	{
		return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
	}

	public void WriteTo(Google.Protobuf.CodedOutputStream output)
	{
		if (Id != 0)
		{
			output.WriteRawTag(8);
			output.WriteInt32(Id);
		}
		list_.WriteTo(output, _repeated_list_codec);
		if (_unknownFields != null)
		{
			_unknownFields.WriteTo(output);
		}
	}

	public int CalculateSize()
	{
		int size = 0;
		if (Id != 0)
		{
			size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Id);
		}
		size += list_.CalculateSize(_repeated_list_codec);
		if (_unknownFields != null)
		{
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	public void MergeFrom(RewardConfig other)
	{
		if (other != null)
		{
			if (other.Id != 0)
			{
				Id = other.Id;
			}
			// Appends the other instance's entries instead of replacing the list, so merging twice
			// duplicates them.
			list_.Add(other.list_);
			_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
		}
	}

	public void MergeFrom(Google.Protobuf.CodedInputStream input)
	{
		uint tag;
		while ((tag = input.ReadTag()) != 0)
		{
			switch (tag)
			{
			default:
				_unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
				break;
			case 8u:
				Id = input.ReadInt32();
				break;
			case 18u:
				// Each tag 18 adds one more element; elements from earlier reads are kept.
				list_.AddEntriesFrom(input, _repeated_list_codec);
				break;
			}
		}
	}
}
/// <summary>
/// Settings for the share feature: the reward id, a limit count, and the order counts and PvE stage
/// ids under appearCondition.
/// </summary>
public class ShareConfig
{
	private Dictionary<string, object> _config;

	public int rewardId;

	public int getRewardLimit;

	public List<int> completeOrderCountList = new List<int>();

	public List<int> pveStageIdList = new List<int>();

	/// <summary>
	/// Unlike the other configs, there is no empty-input guard here; every value is read straight
	/// from config.
	/// </summary>
	public void ReloadConfig(Dictionary<string, object> config)
	{
		_config = config;
		rewardId = DictionaryConvert.intValue(config, "shareRewardId");
		getRewardLimit = DictionaryConvert.intValue(config, "getRewardLimitCount");
		Dictionary<string, object> appearCondition = DictionaryConvert.dictionaryValue(config, "appearCondition");
		List<object> completeOrderCounts = DictionaryConvert.listValue(appearCondition, "completeOrderCount");
		List<object> pveStageIds = DictionaryConvert.listValue(appearCondition, "pveStageIds");
		// Both lists are cleared before they are refilled, so a reload replaces their contents
		// instead of appending.
		completeOrderCountList.Clear();
		foreach (object item in completeOrderCounts)
		{
			completeOrderCountList.Add(ObjectConvert.toInt(item));
		}
		pveStageIdList.Clear();
		foreach (object item in pveStageIds)
		{
			pveStageIdList.Add(ObjectConvert.toInt(item));
		}
	}
}
public class ShopLevelRewardConfig
{
	public int Level
	{
		get;
		set;
	}

	public int RewardId
	{
		get;
		set;
	}
}
/// <summary>
/// One shop product's settings, read from a config dictionary. Rewards can be fixed through
/// RewardId or depend on the player's level through LevelRewards.
/// </summary>
public class ShopProductConfig
{
	public Dictionary<string, object> Config
	{
		get;
		private set;
	}

	public int ProductId
	{
		get;
		private set;
	}

	public string Type
	{
		get;
		private set;
	}

	public int Order
	{
		get;
		private set;
	}

	public bool Visible
	{
		get;
		private set;
	}

	public int CostId
	{
		get;
		private set;
	}

	public int RewardId
	{
		get;
		private set;
	}

	public string Title
	{
		get;
		private set;
	}

	public string Desc
	{
		get;
		private set;
	}

	public float Price
	{
		get;
		private set;
	}

	public string Url
	{
		get;
		private set;
	}

	public ProductType ProductType
	{
		get;
		private set;
	}

	public string ProductIdentifier
	{
		get;
		private set;
	}

	/// <summary>
	/// Recomputed on every read by asking the object handler whether the cost identified by CostId
	/// can be paid.
	/// </summary>
	public ServerErrorCode CheckResourceEnough => ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(CostId);

	public Dictionary<int, ShopLevelRewardConfig> LevelRewards
	{
		get;
		private set;
	}

	/// <summary>
	/// A non-zero fixed RewardId takes priority. Otherwise the reward is looked up by the player's
	/// current level, and 0 is returned when that level has no entry.
	/// </summary>
	public int LevelRewardId
	{
		get
		{
			if (RewardId != 0)
			{
				return RewardId;
			}
			ShopLevelRewardConfig levelReward = GetLevelReward(DataHandler<UserDataHandler>.Instance.GameUserData.userLevel);
			if (ObjectConvert.isNull(levelReward))
			{
				return 0;
			}
			return levelReward.RewardId;
		}
	}

	public ShopLevelRewardConfig GetLevelReward(int level)
	{
		return DictionaryConvert.objectValue(LevelRewards, level);
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		Config = config;
		ProductId = DictionaryConvert.intValue(Config, "productId");
		Type = DictionaryConvert.stringValue(Config, "type");
		Order = DictionaryConvert.intValue(Config, "order");
		Visible = DictionaryConvert.boolValue(Config, "visible");
		CostId = DictionaryConvert.intValue(Config, "costId");
		RewardId = DictionaryConvert.intValue(Config, "rewardId");
		Title = DictionaryConvert.stringValue(Config, "title");
		Desc = DictionaryConvert.stringValue(Config, "desc");
		Price = DictionaryConvert.floatValue(Config, "price");
		Url = DictionaryConvert.stringValue(Config, "url");
		ProductIdentifier = DictionaryConvert.stringValue(Config, "productIdentifier");
		// The stored integer is cast straight to the Unity Purchasing ProductType enum.
		ProductType = (ProductType)DictionaryConvert.intValue(Config, "productType");
		// A new dictionary is created on every reload, so levels from an earlier config do not
		// carry over.
		LevelRewards = new Dictionary<int, ShopLevelRewardConfig>();
		Dictionary<string, object> dictionary = DictionaryConvert.dictionaryValue(Config, "levelRewards");
		if (!DictionaryConvert.isEmpty(dictionary))
		{
			// Keys are level strings converted to int and values are reward ids. Dictionary.Add
			// throws if two keys convert to the same level.
			foreach (KeyValuePair<string, object> item in dictionary)
			{
				ShopLevelRewardConfig shopLevelRewardConfig = new ShopLevelRewardConfig();
				shopLevelRewardConfig.Level = ObjectConvert.toInt(item.Key);
				shopLevelRewardConfig.RewardId = ObjectConvert.toInt(item.Value);
				LevelRewards.Add(shopLevelRewardConfig.Level, shopLevelRewardConfig);
			}
		}
	}
}
