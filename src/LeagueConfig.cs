/*
 * Parses one league tier's config dictionary into public fields and builds derived values on top
 * of them. ReloadData fills the fields. The promote, relegation and demotion sub-dictionaries are
 * read on every property access for their count and final reward id, and their reward lists are
 * looked up through the reward handler each time. IsFirst and IsLast compare LeagueId with the
 * league handler's first and last ids, and the two show flags are derived from them. The first-win
 * reward list, by contrast, is resolved once at load from the entry keyed "3".
 */
using System.Collections.Generic;
using UnityEngine;

public class LeagueConfig
{
    public Dictionary<string, object> Data;

    public int LeagueId;

    public int Level;
	
    public string LeageueName;
	
    public string ShowIconName;
	
    public int HelicopterCount;
	
    public float PlunderRate;

    public Dictionary<string, object> Promote;

    public Dictionary<string, object> Relegation;

    public Dictionary<string, object> Demotion;

    public List<ObjectKeyCount> FirstWinEnemyMaxReward;

    public string ResourceUrl 
    { 
        get 
        { 
            // The icon name is turned into a full path on every read; nothing is cached.
            return SingletonData<FileUtils>.Instance.GetFullPath(ShowIconName); 
        }
    }
	
    public int PromoteFinalRewardId
    {
        get
        {
            return DictionaryConvert.intValue(Promote, "finalRewardId");
        }
    }

    public int PromoteCount
    {
        get
        {
            return DictionaryConvert.intValue(Promote, "count");
        }
    }

    public int RelegationFinalRewardId
    {
        get
        {
            return DictionaryConvert.intValue(Relegation, "finalRewardId");
        }
    }

    public int RelegationCount
    {
        get
        {
            return DictionaryConvert.intValue(Relegation, "count");
        }
    }

    public int DemotionFinalRewardId
    {
        get
        {
            return DictionaryConvert.intValue(Demotion, "finalRewardId");
        }
    }

    public int DemotionCount
    {
        get
        {
            return DictionaryConvert.intValue(Demotion, "count");
        }
    }

    public List<ObjectKeyCount> PromoteRewardList
    {
        get
        {
            // A final reward id of 0 returns a new empty list instead of a lookup in the reward
            // handler; the same rule holds for the relegation and demotion lists below.
            if (PromoteFinalRewardId == 0)
            {
                return new List<ObjectKeyCount>();
            }

            return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(PromoteFinalRewardId);
        }
    }

    public List<ObjectKeyCount> RelegationRewardList
    {
        get
        {
            if (RelegationFinalRewardId == 0)
            {
                return new List<ObjectKeyCount>();
            }

            return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(RelegationFinalRewardId);
        }
    }

    public List<ObjectKeyCount> DemotionRewardList
    {
        get
        {
            if (DemotionFinalRewardId == 0)
            {
                return new List<ObjectKeyCount>();
            }

            return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(DemotionFinalRewardId);
        }
    }

    // 是否处于最高级
    public bool IsFirst 
    { 
        get 
        {
            return LeagueId == ConfigHandler<LeagueDataHandler>.Instance.FirstLeagueId;
        }
    }

    // 是否处于最低级
    public bool IsLast 
    { 
        get 
        {
            return LeagueId == ConfigHandler<LeagueDataHandler>.Instance.LastLeagueId;
        }
    }

    // 是否显示升级信息
    public bool IsShowPromote 
    { 
        get 
        {
            // Promotion info is hidden only in the league matching LastLeagueId, and demotion info
            // only in the one matching FirstLeagueId, so a middle league shows both.
            return !IsLast;
        }
    }

    // 是否显示降级信息
    public bool IsShowDemotion 
    { 
        get
        {
            return !IsFirst;
        }
    }

    public virtual void ReloadData(Dictionary<string, object> data)
    {
        // Empty input leaves every field unchanged; otherwise Data is replaced outright rather
        // than merged, unlike the record classes that merge updates.
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }
        
        Data = data;

        LeagueId = DictionaryConvert.intValue(Data, "id");
        Level = DictionaryConvert.intValue(Data, "level");
        LeageueName = DictionaryConvert.stringValue(Data, "name");
        HelicopterCount = DictionaryConvert.intValue(Data, "helicopterCount");
        Promote = DictionaryConvert.dictionaryValue(Data, "promote");
        Relegation = DictionaryConvert.dictionaryValue(Data, "relegation");
        Demotion = DictionaryConvert.dictionaryValue(Data, "demotion");
        ShowIconName = DictionaryConvert.stringValue(Data, "showIconName");
        PlunderRate = DictionaryConvert.floatValue(Data, "plunderRate");

        Dictionary<string, object> firstWinEnemyReward = DictionaryConvert.dictionaryValue(Data, "firstWinEnemyReward");
        // Only the "3" entry of firstWinEnemyReward is read. Its rewardId is resolved and stored
        // here, while the promote, relegation and demotion lists are resolved anew on each read.
        Dictionary<string, object> maxLevelData = DictionaryConvert.dictionaryValue(firstWinEnemyReward, "3");
        FirstWinEnemyMaxReward = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(DictionaryConvert.intValue(maxLevelData, "rewardId"));
    }
}
