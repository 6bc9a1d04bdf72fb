/*
 * Keeps a PVE stage's chapter, stage and passed flag, read from a dictionary that accumulates
 * across reloads.
 */
using System.Collections.Generic;

public class PveData
{
	public Dictionary<string, object> Data;
    public int ChapterId;
	public int StageId;
	public bool Passed;

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}

		if (Data == null)
		{
			// The first reload keeps the caller's dictionary itself, so later merges write into
			// that same object.
			Data = data;
		}
		else
		{
		    DictionaryConvert.addEntriesFromDictionary(Data, data);
		}

	    ChapterId = DictionaryConvert.intValue(Data ,"chapterId", 0);
	    StageId = DictionaryConvert.intValue(Data, "stageId", 0);
		Passed = DictionaryConvert.boolValue(Data, "passed", false);
	}
}
