/*
 * Tracks the daily friendship point donate and receive counts and two id logs: users already
 * donated to, and users whose gifts are waiting to be collected. Config must be set before any
 * limit or reward getter is used. ReloadData rebuilds both logs from the server. The cache methods
 * adjust logs and counts locally, and each one except clearData posts "FriendshipPointLogReload".
 */
using System;
using System.Collections.Generic;
using GameLib.NotificationCenter;

public class FriendshipPointData : IReloadData
{
	public FriendConfig Config { get; set; }

	public int donateConfigCount { get
		{
			return this.Config.DonateConfig.Limit;
		} }

	public int receiveConfigCount { get
		{
			return this.Config.ReceiveConfig.Limit;
		} }

	public int donateRewardId { get
		{
			return this.Config.DonateConfig.RewardId;
		} }

	public int donateFacebookRewardId { get
		{
			return this.Config.DonateConfig.FacebookRewardId;
		} }

	public int receiveRewardId { get
		{
			return this.Config.ReceiveConfig.RewardId;
		} }

	public int receiveFacebookRewardId { get
		{
			return this.Config.ReceiveConfig.FacebookRewardId;
		} }

	/// <summary>
	/// A reward id of 0 means no reward and yields an empty list instead of a lookup.
	/// </summary>
	public List<ObjectKeyCount> donateRewardList { get
		{
			if (this.donateRewardId == 0)
			{
				return new List<ObjectKeyCount>();
			}
			return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(this.donateRewardId);
		} }

	public List<ObjectKeyCount> donateFacebookRewardList { get
		{
			if (this.donateFacebookRewardId == 0)
			{
				return new List<ObjectKeyCount>();
			}
			return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(this.donateFacebookRewardId);
		} }

	public List<ObjectKeyCount> receiveRewardList { get
		{
			if (this.receiveRewardId == 0)
			{
				return new List<ObjectKeyCount>();
			}
			return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(this.receiveRewardId);
		} }

	public List<ObjectKeyCount> receiveFacebookRewardList { get
		{
			if (this.receiveFacebookRewardId == 0)
			{
				return new List<ObjectKeyCount>();
			}
			return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(this.receiveFacebookRewardId);
		} }

	public Dictionary<string, object> Data { get
		{
			return this._data;
		} }

	public int donateCount;

	public int receiveCount;

	private Dictionary<string, object> _data = new Dictionary<string, object>();

	private List<int> _donateLogs = new List<int>();

	private List<int> _receiveLogs = new List<int>();

	/// <summary>
	/// Merges the update, then rebuilds both logs from the stored lists. An absent list leaves its
	/// log empty, and entries that fail to convert become 0.
	/// </summary>
	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(this._data, data);
		this.donateCount = DictionaryConvert.intValue(this._data, "donateCount", 0);
		this.receiveCount = DictionaryConvert.intValue(this._data, "receiveCount", 0);
		this._donateLogs.Clear();
		this._receiveLogs.Clear();
		List<object> donateLogs = DictionaryConvert.listValue(this._data, "donateLog", null);
		if (donateLogs != null)
		{
			foreach (object donateLog in donateLogs)
			{
				this._donateLogs.Add(ObjectConvert.toInt(donateLog, 0));
			}
		}
		List<object> receiveLogs = DictionaryConvert.listValue(this._data, "receiveLog", null);
		if (receiveLogs != null)
		{
			foreach (object receiveLog in receiveLogs)
			{
				this._receiveLogs.Add(ObjectConvert.toInt(receiveLog, 0));
			}
		}
	}

	/// <summary>
	/// Adds pending gift senders, skipping ids already present. receiveCount is not changed here.
	/// </summary>
	public void addReceiveCacheData(List<object> receiveLog)
	{
		if (receiveLog != null)
		{
			foreach (object log in receiveLog)
			{
				int log2 = ObjectConvert.toInt(log, 0);
				if (!this._receiveLogs.Contains(log2))
				{
					this._receiveLogs.Add(log2);
				}
			}
		}
		NotificationCenter.Default.Post("FriendshipPointLogReload", null, null, false);
	}

	/// <summary>
	/// Collecting from a user removes that user's first log entry and counts toward the daily
	/// receive limit.
	/// </summary>
	public void removeReceiveCacheData(int userId)
	{
		this._receiveLogs.Remove(userId);
		this.receiveCount++;
		NotificationCenter.Default.Post("FriendshipPointLogReload", null, null, false);
	}

	/// <summary>
	/// Records donation targets without duplicates. donateCount rises by one per call, whatever the
	/// list holds, even when it is null.
	/// </summary>
	public void addDonateCacheData(List<object> donateLog)
	{
		if (donateLog != null)
		{
			foreach (object log in donateLog)
			{
				int log2 = ObjectConvert.toInt(log, 0);
				if (!this._donateLogs.Contains(log2))
				{
					this._donateLogs.Add(log2);
				}
			}
		}
		this.donateCount++;
		NotificationCenter.Default.Post("FriendshipPointLogReload", null, null, false);
	}

	public void removeDonateCacheData(int userId)
	{
		this._donateLogs.Remove(userId);
		NotificationCenter.Default.Post("FriendshipPointLogReload", null, null, false);
	}

	/// <summary>
	/// Empties the stored data and both logs. The counts are kept and no notification is posted.
	/// </summary>
	public void clearData()
	{
		this._data.Clear();
		this._donateLogs.Clear();
		this._receiveLogs.Clear();
	}

	/// <summary>
	/// Daily reset: both counts and the donate log are cleared, but the receive log is kept, so
	/// uncollected gifts survive.
	/// </summary>
	public void passZeroTime()
	{
		this.donateCount = 0;
		this.receiveCount = 0;
		this._donateLogs.Clear();
		NotificationCenter.Default.Post("FriendshipPointLogReload", null, null, false);
	}

	/// <summary>
	/// Only checks whether this user was already donated to; checkIsMaxDonate covers the daily cap.
	/// </summary>
	public bool checkCanDonate(int userId)
	{
		return !this._donateLogs.Contains(userId);
	}

	public bool checkCanReceive(int userId)
	{
		return this._receiveLogs.Contains(userId);
	}

	/// <summary>
	/// With a limit of 0 the cap counts as already reached.
	/// </summary>
	public bool checkIsMaxDonate()
	{
		return this.donateCount >= this.donateConfigCount;
	}

	public bool checkIsMaxReceive()
	{
		return this.receiveCount >= this.receiveConfigCount;
	}
}
