/*
 * Holds one recommended alliance entry taken from a server dictionary. The first payload is kept
 * as Data and later ones are merged into it, after which id, name, contribution, symbol and member
 * count are read back out of Data.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceRecommendData
{
    public Dictionary<string, object> Data;

    public int AllianceId;
    public string Name;
	public int TotalContribution;
    public int SymbolId;
    public int MemberCount;

    public AllianceRecommendData()
	{
        
    }

	public void ReloadData (Dictionary<string, object> data)
	{
        // A payload that DictionaryConvert.isEmpty reports as empty leaves every field unchanged.
        if (false == DictionaryConvert.isEmpty(data))
        {
            //Data

            if (null == Data)
            {
                Data = data;
            }
            else
            {
                DictionaryConvert.addEntriesFromDictionary(Data, data);
            }


            AllianceId = DictionaryConvert.intValue(Data, "allianceId");
            Name = DictionaryConvert.stringValue(Data, "name");
            TotalContribution = DictionaryConvert.intValue(Data, "totalContribution");
            SymbolId = DictionaryConvert.intValue(Data, "symbol");
            MemberCount = DictionaryConvert.intValue(Data, "memberCount");
        }
	}

}
