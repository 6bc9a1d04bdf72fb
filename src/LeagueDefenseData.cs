/*
 * Holds one defense record from a league battle log, merged from server dictionaries by
 * ReloadData. The same merged Data feeds both the nested PlayerData and the record's own fields,
 * so each reload refreshes both from the keys gathered so far. Derived properties give the
 * attacker's cup change, the time elapsed since the record, and whether the opponent is in the
 * friend cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeagueDefenseData
{
    public Dictionary<string, object> Data;

    public PlayerData PlayerData = new PlayerData();

    public int Rank;

    public bool IsVictory;

    public bool IsNew;

    public int RecordTime;

    public int Id;

    public bool CanRevenge;
    
    public bool IsDelete;

    public long PlunderGold;

    public int VictoryCount;

    // 刚进来，此时为0，第一个界面会给0
    public bool NotInLeague;

    // 进攻方的cup变化
    public int ChangeCup
    {
        get
        {
            // A victory gives +1 and a loss gives -1; no other amount is produced.
            return IsVictory ? 1 : -1;
        }
    }

    public int RemainingTime
    {
        get
        {
            // Current NTP time minus the record time, clamped at 0; e.g. a time of 1000 and a
            // record of 940 give 60, and a record time later than now gives 0.
            return Mathf.Max(0, NTPManger.Instance.time - RecordTime);
        }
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

    public virtual void ReloadData(Dictionary<string, object> data)
    {
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }

        // Null Data takes the first payload as is; later payloads merge into it, so fields absent
        // from an update keep their old values.
        if (Data == null)
        {
            Data = data;
        }
        else
        {
            DictionaryConvert.addEntriesFromDictionary(Data, data);
        }

        PlayerData.ReloadData(Data);
        Id = DictionaryConvert.intValue(Data, "id");
        IsVictory = DictionaryConvert.boolValue(Data, "victory");
        CanRevenge = DictionaryConvert.boolValue(Data, "revenge");
        IsNew = DictionaryConvert.boolValue(Data, "isNew");
        IsDelete = DictionaryConvert.boolValue(Data, "delete");
        Rank = DictionaryConvert.intValue(Data, "rank");
        RecordTime = DictionaryConvert.intValue(Data, "time");
        PlunderGold = DictionaryConvert.longValue(Data, "plunderGold");
        NotInLeague = DictionaryConvert.boolValue(Data, "notInLeague");
        VictoryCount = DictionaryConvert.intValue(Data, "victoryCount");
        
    }
}
