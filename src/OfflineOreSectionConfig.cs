/*
 * Parses offline ore settings from a loosely typed dictionary: a level number and a list of time
 * sections, each with a start time, end time and rate. The outer ReloadConfig builds one
 * OfflineOreSectionLevelConfig per list element, and that object reads its own keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class OfflineOreSectionConfig
{
	public int level { get; private set; }
	public List<OfflineOreSectionLevelConfig> sections { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		this.level = DictionaryConvert.intValue(config, "level", 0);
		// The list is replaced on every reload, so a missing "sections" key leaves it empty rather
		// than null.
		sections = new List<OfflineOreSectionLevelConfig>();
	    var list = DictionaryConvert.listValue(config, "sections", null);
	    if (list == null)
	    {
	        return;
	    }
		foreach (var value in list)
		{
			var section = new OfflineOreSectionLevelConfig();
			section.ReloadConfig(ObjectConvert.toDictionary(value, null));
			sections.Add(section);
		}
	}
}

public class OfflineOreSectionLevelConfig
{
	public int startTime { get; private set; }
	public int endTime { get; private set; }
	public float rate { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		this.startTime = DictionaryConvert.intValue(config, "startTime", 0);
		this.endTime = DictionaryConvert.intValue(config, "endTime", 0);
		this.rate = DictionaryConvert.floatValue(config, "rate", 0f);
	}
}
