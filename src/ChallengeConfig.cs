/*
 * Combines a challenge's configured conditions with the player's progress. reloadData builds one
 * ChallengeConditionConfig per configured condition and keeps them sorted by ConditionId.
 * UserData, assigned from outside, links each condition to a ChallengeConditionData by the same
 * id. The query methods first locate the current step with getCurrentConditionData, then compare
 * its Value with the player's count and claim flags.
 */
using System.Collections.Generic;
using UnityEngine;


public class ChallengeConfig
{
    public ChallengeGroupConfig Config;

    public int Id;
    public string Desc;
    public int Order;
    public string IconUrl;
    public string Type;

    public Dictionary<int, ChallengeConditionConfig> ConditionDic;
    public List<ChallengeConditionConfig> ConditionList;
    public ChallengeData UserData;

    public ChallengeConfig()
    {
    }

    public void reloadData(ChallengeGroupConfig config)
    {
        this.Config = config;
        this.Id = Config.Id;
        this.Desc = Config.Desc;
        this.Type = Config.Type;
        this.Order = Config.Order;

        string url = Config.IconUrl;
        this.IconUrl = SingletonData<FileUtils>.Instance.GetFullPath(url);

        this.ConditionDic = new Dictionary<int, ChallengeConditionConfig>();
        // Each condition gets Type, Desc and ChallengeId from the challenge before reloadData,
        // because ShowDesc relies on Type and Desc. A repeated ConditionId overwrites the earlier
        // entry.
        foreach (var item in Config.Condition)
        {
            var condConfig = item.Value;
            var data = new ChallengeConditionConfig();
            data.ChallengeId = this.Id;
            data.Type = this.Type;
            data.Desc = this.Desc;
            data.reloadData(condConfig);
            this.ConditionDic[data.ConditionId] = data;
        }

        this.ConditionList = getConditionList();
    }

    public void ChangeLanguage()
    {
        foreach (var item in ConditionList)
        {
            item.ChangeLanguage();
        }
    }

    private List<ChallengeConditionConfig> getConditionList()
    {
        var list = ConditionDic.getValuesList();
        // Ascending ConditionId order defines the step order used by every method below.
        list.Sort((x, y) => x.ConditionId.CompareTo(y.ConditionId));

        return list;
    }
    /// <summary>
    /// Returns the first step, by id, that has no progress record or is unclaimed. With ids 1, 2,
    /// 3, where 1 is claimed and 2 is unclaimed, it returns 2; when all three are claimed it
    /// returns 3. Without UserData it returns the first step.
    /// </summary>
    public ChallengeConditionConfig getCurrentConditionData()
    {
        if (UserData == null)
        {
            return ConditionList[0];
        }

        foreach (var item in ConditionList)
        {
            ChallengeConditionData conditionData;
            if (this.UserData.ConditionDic.TryGetValue(item.ConditionId, out conditionData))
            {
                if (!conditionData.claim)
                {
                    return item;
                }
            }
            else
            {
                return item;
            }
        }

        return ConditionList[ConditionList.Count - 1];
    }

    /// <summary>
    /// An unknown id falls back to the first step rather than returning null.
    /// </summary>
    public ChallengeConditionConfig getConditionData(int conditionId)
    {
        var condition = ConditionList.Find((x) => x.ConditionId == conditionId);
        if (condition == null)
        {
            return ConditionList[0];
        }

        return condition;
    }

    /// <summary>
    /// Gives the step before the current one, clamped at index 0. With the current step at index 2
    /// it returns index 1; with the current step at index 0 it returns that same first step.
    /// </summary>
    public ChallengeConditionConfig getLastCurrentConditionData()
    {
        var current = getCurrentConditionData();
        var index = ConditionList.IndexOf(current);
        if (index == IC.NotFound)
        {
            return current;
        }

        var lastIndex = Mathf.Max(0, index - 1);
        return ConditionList[lastIndex];
    }

    public long getConditionCount()
    {
        var description = getCurrentConditionData();
        return description.Value;
    }

    /// <summary>
    /// Returns zero both when UserData is missing and when the current step has no progress record.
    /// </summary>
    public long getUserConditionCount()
    {
        if (UserData == null)
        {
            return 0;
        }

        var description = getCurrentConditionData();
        ChallengeConditionData conditionData;
        if (this.UserData.ConditionDic.TryGetValue(description.ConditionId, out conditionData))
        {
            return conditionData.count;
        }

        return 0;
    }

    public bool getCurrentConditionClaim()
    {
        if (UserData == null)
        {
            return false;
        }

        var description = getCurrentConditionData();
        ChallengeConditionData conditionData;
        if (this.UserData.ConditionDic.TryGetValue(description.ConditionId, out conditionData))
        {
            return conditionData.claim;
        }

        return false;
    }

    /// <summary>
    /// True only when the current step has an unclaimed record whose count reaches Value, e.g.
    /// count 50 against Value 50. With ignoreNotice false, a step already marked by noticeClaim
    /// also yields false.
    /// </summary>
    public bool canClaim(bool ignoreNotice = true)
    {
        if (UserData == null)
        {
            return false;
        }

        var description = getCurrentConditionData();
        ChallengeConditionData conditionData;
        if (this.UserData.ConditionDic.TryGetValue(description.ConditionId, out conditionData))
        {
            if (conditionData.claim)
            {
                return false;
            }
            if (!ignoreNotice && conditionData.noticed)
            {
                return false;
            }
            return conditionData.count >= description.Value;
        }
        return false;
    }

    /// <summary>
    /// Marks the current step as noticed so canClaim(false) stops reporting it; a step without a
    /// progress record is left alone.
    /// </summary>
    public void noticeClaim()
    {
        if (UserData == null)
        {
            return;
        }

        var description = getCurrentConditionData();
        ChallengeConditionData conditionData;
        if (this.UserData.ConditionDic.TryGetValue(description.ConditionId, out conditionData))
        {
            conditionData.noticed = true;
        }
    }

    /// <summary>
    /// Completion is judged only by the claim flag of the highest-id step.
    /// </summary>
    public bool allCompleteAndClaim()
    {
        if (UserData == null)
        {
            return false;
        }

        var description = ConditionList[ConditionList.Count - 1];
        ChallengeConditionData conditionData;
        if (this.UserData.ConditionDic.TryGetValue(description.ConditionId, out conditionData))
        {
            return conditionData.claim;
        }
        return false;
    }
}
