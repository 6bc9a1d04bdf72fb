/*
 * Player progress on one condition: reloadData merges incoming fields into Data, then reads claim
 * and count from the merged set.
 */
using System.Collections.Generic;
using UnityEngine;


public class ChallengeConditionData
{
    public int conditionId { get; private set; }
    public bool claim { get; private set; }
    public long count { get; private set; }
    /// <summary>
    /// noticed is not read from Data, so reloads leave it unchanged.
    /// </summary>
    public bool noticed { get; set; }

    public Dictionary<string, object> Data = new Dictionary<string, object>();
    public void reloadData(int id, Dictionary<string, object> data)
    {
        Data.addEntriesFromDictionary<string, object>(data);
        conditionId = id;
        claim = Data.boolValue("claim");
        count = Data.longValue("count");
    }


}
