/*
 * Stores the game config dictionary and derives from it the rename cost id, the free-rename list,
 * merged level entries and the highest level found among those entries.
 */
using GameHTTP;
using UnityEngine;
using System.Collections.Generic;

public class GameUserConfig {

	public Dictionary<string, object> Config; // 游戏配置参数

	public Dictionary<string, object> LevelsData = new Dictionary<string, object>();
	public List<int> RenameFreeList = new List<int>();

	public GameUserConfig()
	{

	}

	public int RenameCostId{
		get;
		private set;
	}

	public int MaxUserLevel{
		get;
		private set;
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty (config))
			return;
		Config = config;
		RenameCostId = DictionaryConvert.intValue (Config, "renameCostId");


		// Entries are appended without clearing first, so a second reload keeps earlier items and
		// may repeat them.
		foreach( object item in DictionaryConvert.listValue(Config, "renameFreeList") ){
			RenameFreeList.Add(ObjectConvert.toInt(item));
		}

		Dictionary<string, object> levels = DictionaryConvert.dictionaryValue (Config , "levels" );
		DictionaryConvert.addEntriesFromDictionary(LevelsData, levels);

		// Only this call's levels are scanned, so an empty levels map leaves MaxUserLevel at 0.
		MaxUserLevel = 0;
		foreach( KeyValuePair<string, object> ent in levels ){
			int level = DictionaryConvert.intValue(ObjectConvert.toDictionary(ent.Value), "level");
			MaxUserLevel = Mathf.Max(MaxUserLevel, level);
		}

	}
}
