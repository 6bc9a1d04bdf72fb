/*
 * Holds one league ranking entry, built from server dictionaries that ReloadData merges, and
 * shares the merged Data with its PlayerData. The winFromUserId list is rebuilt on each reload and
 * drives both the medal count and canAttackEvent. The friend and self checks compare
 * PlayerData.userId with the friend cache and with the current user.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueUserData
{
    public Dictionary<string, object> Data;

    public PlayerData PlayerData = new PlayerData();

    // 如果是负数则代表这个人的排名在我之下
    public int Rank;

    public int LeagueId;

    public long PlunderGold;

    // 可以连续攻击
    public List<int> WinFromUserId;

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

    public bool IsMySelf
    {
        get
        {
            if(PlayerData == null)
            {
                return false;
            }

            return PlayerData.userId == DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        }
    }

    public int Medal
    {
        get
        {
            // Needs a prior non-empty ReloadData, which is what creates WinFromUserId.
            return WinFromUserId.Count;
        }
    }

    public virtual void ReloadData(Dictionary<string, object> data)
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

        PlayerData.ReloadData(Data);
        LeagueId = DictionaryConvert.intValue(Data, "leagueConfigId");
        PlunderGold = DictionaryConvert.longValue(Data, "plunderGold");

        List<object> idList = DictionaryConvert.listValue(Data, "winFromUserId");

        if(WinFromUserId == null)
        {
            WinFromUserId = new List<int>();
        }
        else
        {
            // The list is cleared and refilled rather than merged, so ids the server drops
            // disappear, and a missing key leaves the list empty.
            WinFromUserId.Clear();
        }

        if (idList != null)
        {
            foreach (object id in idList)
            {
                WinFromUserId.Add(ObjectConvert.toInt(id));
            }
        }
    }

    public bool canAttackEvent(int enemyId)
    {
        // An enemy already in the win list cannot be attacked again; e.g. the list [7, 9] allows 8
        // but not 9.
        return !WinFromUserId.Contains(enemyId);
    }
}
