/*
 * Holds one role holder's user id and mail send time, read from a dictionary that is kept on the
 * first load and merged into on later loads. Empty payloads change nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceRoleInstanceData
{
    public Dictionary<string, object> Data;
    public int UserId;

    public int SendMailTime;

    public AllianceRoleInstanceData()
	{
        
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
			
			UserId = DictionaryConvert.intValue (Data, "userId");
            SendMailTime = DictionaryConvert.intValue(Data, "sendMailTime");
        }
	}

}
