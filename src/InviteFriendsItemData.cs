/*
 * Wraps one invite-friends reward row. ReloadData merges server data that supplies Id and Count,
 * and ReloadConfig sets a config that supplies the target, the limit and the localized text. Desc
 * caches its formatted string until ChangeLanguage clears it. CanGetReward compares the claimed
 * Count and the handler's InviteCount against the config to pick a reward status. Config must be
 * set before Desc or CanGetReward is read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public sealed class InviteFriendsItemData
{
    string _desc;
    
    public int Id
    {
        get;
        private set;
    }

    public int Count
    {
        get;
        private set;
    }

    public Dictionary<string, object> Data
    {
        get;
        private set;
    }

    public InviteFriendsItemConfig Config
    {
        get;
        private set;
    }
    
    public string Desc
    {
        get
        {
            if (_desc == null)
            {
                // Config id 1 shows the localized text unformatted; any other id inserts
                // Config.Count into the format string.
                if (Config.Id == 1)
                {
                    _desc = Common.LocalizedStringForKey(Config.Desc, true);
                }
                else
                {
                    _desc = string.Format(Common.LocalizedStringForKey(Config.Desc, true), Config.Count);
                }
            }

            return _desc;
        }
    }

    public InviteFriendsItemRewardStatus CanGetReward
    {
        get
        {
            // A claimed count at or above the limit means the reward is already taken; e.g. Limit
            // 3 and Count 3 give Got before any other check runs.
            if (Count >= Config.Limit)
            {
                return InviteFriendsItemRewardStatus.Got;
            }

            // 不能领取1. 邀请人数小于奖励次数，2. 邀请第三方人数小于活动可领取次数
            if ((Config.Id == 1 && Count >= DataHandler<InviteFriendsDataHandler>.Instance.InviteCount))
            {
                return InviteFriendsItemRewardStatus.CanNotGet;
            }

            // Otherwise the reward becomes claimable once total invites reach the config target;
            // e.g. InviteCount 5 and Config.Count 5 give CanGet.
            if (DataHandler<InviteFriendsDataHandler>.Instance.InviteCount >= Config.Count)
            {
                return InviteFriendsItemRewardStatus.CanGet;
            }

            return InviteFriendsItemRewardStatus.CanNotGet;
        }
    }

    public void ReloadConfig(InviteFriendsItemConfig config)
    {
        Config = config;
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }
        
        // The first non-empty payload becomes Data and later ones merge into it, so keys missing
        // from an update keep their earlier values.
        if (DictionaryConvert.isEmpty(Data))
        {
            Data = data;
        }
        else
        {
            DictionaryConvert.addEntriesFromDictionary(Data, data);
        }

        Id = DictionaryConvert.intValue(Data, "id");
        Count = DictionaryConvert.intValue(Data, "count");
    }

    public void ChangeLanguage()
    {
        // Clearing the cache makes the next Desc read localize again.
        _desc = null;
    }
}
