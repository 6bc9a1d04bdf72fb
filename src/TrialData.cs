/*
 * Holds one trial layer's server state: merges incoming data, then reads the layer id and passed
 * flag and looks up the layer's TrialConfig.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrialData{
	public Dictionary<string, object> Data;
	public int LayerId;
	public bool Passed;
	public TrialConfig Config;

	public TrialData()
	{

	}

	public void ReloadData (Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty (data)) {
			return;
		}
		if (Data == null) {
			// The first non-empty dictionary is stored as Data itself rather than copied.
			Data = data;
		} else {
			DictionaryConvert.addEntriesFromDictionary(Data, data);
		}
		LayerId = DictionaryConvert.intValue (Data, "layerId");
		Passed = DictionaryConvert.boolValue (Data, "passed");
		Config = DataHandler<TrialDataHandler>.Instance.getLayerData (LayerId);
	}
}
