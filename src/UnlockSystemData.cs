/*
 * Tracks unlock flags per system: ReloadData merges server data and makes each entry a child node
 * whose IsUnlocked comes from that entry's value.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockSystemData {



	Dictionary<string, object> _data;

	public Dictionary<string, UnlockSystemData> _childSystems;

	public UnlockSystemData(){}

	public Dictionary<string, object>  Data
	{
		get{
			return _data;
		}
	}

	public string System{
		get;
		set;
	}

	public bool IsUnlocked{
		get;
		private set;
	}

	public void ReloadData (Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty (data)) {
			return;
		}

		if (_data == null)
		{
			_data = new Dictionary<string, object> ();
		}
		DictionaryConvert.addEntriesFromDictionary (_data, data);
		//当该子系统时父级子系统
		if (_childSystems == null) {
			_childSystems = new Dictionary<string, UnlockSystemData>();
		}

		// Loops over all merged data, not only the new entries, so every child is refreshed and a
		// missing one is created with its key as System.
		foreach (KeyValuePair<string, object> ent in _data) {
			UnlockSystemData childSystems = GetChildSystem (ent.Key);

			if (childSystems == null) {
				childSystems = new UnlockSystemData ();
				childSystems.System = ent.Key;
				_childSystems.Add (ent.Key, childSystems);
			}
			childSystems.ReloadUnlocked (ObjectConvert.toBool (ent.Value));
		}
	}

	public UnlockSystemData GetChildSystem( string key )
	{
		return DictionaryConvert.objectValue (_childSystems, key, (UnlockSystemData)null);
	}

	/// <summary>
	/// Children made in ReloadData only get this flag set, and their own child maps stay null.
	/// </summary>
	public void ReloadUnlocked( bool isUnlocked )
	{
		IsUnlocked = isUnlocked;
	}
}
