/*
 * Parses the role section of an alliance payload into the leader entry plus co-leader and mayor
 * entries keyed by integer user id, each held as an AllianceRoleInstanceData. AllianceData reads
 * these lists to decide roles, and stores Data back into its own payload so both share one
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceRoleData
{
    public Dictionary<string, object> Data;
    public AllianceRoleInstanceData LeaderData = new AllianceRoleInstanceData();
    public Dictionary<int, AllianceRoleInstanceData> CoLeaderList = new Dictionary<int, AllianceRoleInstanceData>();
    public Dictionary<int, AllianceRoleInstanceData> MayorList = new Dictionary<int, AllianceRoleInstanceData>();

	public AllianceRoleData()
	{
        
    }

    /// <summary>
    /// Leaves LeaderData and Data untouched, so the leader's user id still reads as before until
    /// the next reload.
    /// </summary>
    public void ClearData()
    {
        CoLeaderList.Clear();
        MayorList.Clear();
    }

    public void ReloadData (Dictionary<string, object> data)
	{
		if (false == DictionaryConvert.isEmpty (data)) {
			
			//Data
			
			if (null == Data) {
				
				Data = data;
				
			} else {
				
				DictionaryConvert.addEntriesFromDictionary (Data, data);
				
			}
			
			// An empty leader section leaves LeaderData as it was, whereas both lists below are
			// cleared and refilled on every reload.
			Dictionary<string, object> leader = DictionaryConvert.dictionaryValue (Data, "leader");
            if (false == DictionaryConvert.isEmpty(leader))
            {
                LeaderData.ReloadData(leader);
            }

            CoLeaderList.Clear();
            Dictionary<string, object> coLeader = DictionaryConvert.dictionaryValue(Data, "coLeader");
            if (false == DictionaryConvert.isEmpty(coLeader))
            {
                foreach(KeyValuePair<string,object> kv in coLeader)
                {
                    AllianceRoleInstanceData info = new AllianceRoleInstanceData();
                    // The key is the section's string key parsed as an int, not the userId inside
                    // the entry.
                    CoLeaderList[ObjectConvert.toInt(kv.Key)] = info;
                    info.ReloadData(ObjectConvert.toDictionary(kv.Value)); ;
                }
            }

            MayorList.Clear();
            Dictionary<string, object> mayor = DictionaryConvert.dictionaryValue(Data, "mayor");
            if (false == DictionaryConvert.isEmpty(mayor))
            {
                foreach (KeyValuePair<string, object> kv in mayor)
                {
                    AllianceRoleInstanceData info = new AllianceRoleInstanceData();
                    MayorList[ObjectConvert.toInt(kv.Key)] = info;
                    info.ReloadData(ObjectConvert.toDictionary(kv.Value)); ;
                }
            }
        }
	}

}
