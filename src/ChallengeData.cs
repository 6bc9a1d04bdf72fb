/*
 * Keeps a player's progress for one challenge. reloadData merges server dictionaries into Data,
 * then refreshes one ChallengeConditionData per entry under the condition key.
 */
using System.Collections.Generic;

public class ChallengeData
{
    public Dictionary<string, object> Data;
    public int Id;
    public Dictionary<int, ChallengeConditionData> ConditionDic = new Dictionary<int, ChallengeConditionData>();
	
    public ChallengeData()
	{
	}

    public ChallengeConditionData GetConditionData(int conditionId)
    {
        return ConditionDic.objectValue(conditionId);
    }

    public void reloadData(Dictionary<string, object> config)
    {
        // An empty update is ignored, leaving Id and ConditionDic as they were.
        if (config.isEmpty())
        {
            return;
        }

        if (Data.isEmpty())
        {
            Data = config;
        }
        else
        {
            // Later updates merge per condition. An unknown condition key is added whole, and a
            // known one has its entries merged into the stored dictionary, so fields absent from a
            // partial update keep their earlier values.
            var newData = config.dictionaryValue("condition");
            var challengeData = Data.dictionaryValue("condition");
            foreach (var item in newData)
            {
                var dic = challengeData.dictionaryValue(item.Key);
                if(dic == null)
                {
                    challengeData[item.Key] = item.Value;
                }else
                {
                    dic.addEntriesFromDictionary(item.Value.toDictionary());
                }
            }
        }

        this.Id = Data.intValue("id");
        var conditionConfig = Data.dictionaryValue("condition");
        foreach (var item in conditionConfig)
        {
            var key = item.Key.toInt();
            // Existing condition objects are reused, so their noticed flags persist across
            // reloads; the string keys are converted to int ids.
            var data = GetConditionData(key);
            if (data == null)
            {
                data = new ChallengeConditionData();
                this.ConditionDic[key] = data;
            }

            var cond = item.Value.toDictionary();
            data.reloadData(key, cond);
        }
    }
}
