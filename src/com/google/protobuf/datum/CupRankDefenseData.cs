/*
 * Holds one cup-rank defense record merged from server dictionaries, with its opponent in
 * PlayerData. It also derives the time since the record and checks for a friend against
 * FriendDataHandler's cache.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.google.protobuf.datum
{
	public class CupRankDefenseData
	{
		public Dictionary<string, object> Data;

		public PlayerData PlayerData = new PlayerData();

		public int Rank;

		public bool IsVictory;

		public bool IsNew;

		public int ChangeCup;
		
		public int RecordTime;

		public int Id;

		public bool CanRevenge;

		public bool IsDelete;

        public CupRankDefenseData()
        {
        }

        /// <summary>
        /// Current time minus RecordTime, floored at 0 by Mathf.Max, so this returns 0 or the positive
        /// time since the record, as in LeagueDefenseData.
        /// </summary>
        public int RemainingTime
        {
            get
            {
               return Mathf.Max(0, NTPManger.Instance.time - RecordTime);
            }
        }
        
		public bool IsFriend
		{
			get
			{
				// Without player data there is no user id to look up, so the record does not count
				// as a friend.
				if (PlayerData == null)
				{
					return false;
				}
				FriendData friendData = DataHandler<FriendDataHandler>.Instance.GetCacheData(PlayerData.userId);
				return friendData != null;
			}
		}

		public virtual void ReloadData(Dictionary<string, object> data)
		{
			if (DictionaryConvert.isEmpty(data))
			{
				return;
			}
			// The first payload is adopted by reference rather than copied, so later merges also
			// write into the dictionary the caller first passed.
			if (Data == null)
			{
				Data = data;
			}
			else
			{
				DictionaryConvert.addEntriesFromDictionary(Data, data);
			}
			// PlayerData reads from the whole merged record, not from a nested map.
			PlayerData.ReloadData(Data);
			Id = DictionaryConvert.intValue(Data, "id");
			IsVictory = DictionaryConvert.boolValue(Data, "victory");
			CanRevenge = DictionaryConvert.boolValue(Data, "revenge");
			IsNew = DictionaryConvert.boolValue(Data, "isNew");
			IsDelete = DictionaryConvert.boolValue(Data, "delete");
			Rank = DictionaryConvert.intValue(Data, "rank");
			ChangeCup = DictionaryConvert.intValue(Data, "changeCup");
			// Read from the time key; RemainingTime measures from it.
			RecordTime = DictionaryConvert.intValue(Data, "time");
		}
	}
}
