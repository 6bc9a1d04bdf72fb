using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One opponent offered in the cup rank match list, or the friend slot. The player fields are read
/// from the whole merged record. The friend slot carries "reloadTime": while it is set the slot
/// waits for that time, then the list is fetched again; IsEmpty marks a friend slot with nobody in
/// it.
/// </summary>
public class CupRankMatchData
{
	public Dictionary<string, object> Data;

	public PlayerData PlayerData = new PlayerData();

	public bool IsEmpty;

	public int ReloadTime;

	public bool IsReloading
	{
		get { return ReloadTime > 0; }
	}

	/// <summary>
	/// Seconds until ReloadTime, never below 0.
	/// </summary>
	public int RemainingTime
	{
		get { return Mathf.Max(0, ReloadTime - NTPManger.Instance.time); }
	}

	public bool IsFriend
	{
		get
		{
			if (PlayerData == null)
			{
				return false;
			}
			FriendData friendData = DataHandler<FriendDataHandler>.Instance.GetCacheData(PlayerData.userId);
			return friendData != null;
		}
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		if (Data == null)
		{
			Data = data;
		}
		else
		{
			DictionaryConvert.addEntriesFromDictionary(Data, data);
		}
		IsEmpty = false;
		PlayerData.ReloadData(Data);
		ReloadTime = DictionaryConvert.intValue(Data, "reloadTime", 0);
	}
}
