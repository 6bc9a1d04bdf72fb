/*
 * Reads three lists of string names from a parameter dictionary and turns each name into its hash
 * code. A missing or empty list becomes null. Each Exist flag is true only when its array has at
 * least one entry.
 */
using System.Collections.Generic;

public class SkillConfigObject {

	public int[] canInterrupt;
	public int[] canPause;
	public int[] canPreventBy;
	public bool canInterruptExist;
	public bool canPauseExist;
	public bool canPreventByExist;

	public SkillConfigObject(Dictionary<string,object> parameters)
	{
		canInterrupt = getList((List<object>)DictionaryConvert.listValue(parameters,"canInterrupt",null));
		canPause = getList((List<object>)DictionaryConvert.listValue(parameters,"canPause",null));
		canPreventBy = getList((List<object>)DictionaryConvert.listValue(parameters,"canPreventBy",null));
		canInterruptExist = canInterrupt != null && canInterrupt.Length > 0;
		canPauseExist = canPause != null && canPause.Length > 0;
        canPreventByExist = canPreventBy != null && canPreventBy.Length > 0;
	}

	private int[] getList(List<object> os)
	{
		if (os == null || os.Count == 0) 
		{
			return null;
		}
		List<int> list = new List<int>();
		// Each element is cast to string, so a non-string element throws InvalidCastException.
		foreach (string s in os)
		{
			list.Add(s.GetHashCode());
		}
		return list.ToArray();
	}
}
