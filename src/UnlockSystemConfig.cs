/*
 * Parses a tree of unlock-system configs: a dictionary with an unlockId is a leaf System whose
 * condition comes from the unlock-system handler, and any other dictionary is a Parent whose every
 * entry becomes a child config. GetChildSystemConfig looks up children by key.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockSystemConfig  {

	public UnlockSystemConfig(){}



	public Dictionary<string, object> Config{
		get;
		private set;
	}

	public UnlockSystemType Type{
		get;
		private set;
	}

	public string Key{
		get;
		set;
	}

	public int UnlockId{
		get;
		private set;
	}

	public bool HideUnlockUI{
		get;
		private set;
	}

	public bool TriggerGuide{
		get;
		private set;
	}

	public UnlockConditionConfig UnlockConditionConfig{
		get;
		private set;
	}

	public Dictionary<string, UnlockSystemConfig> Configs{
		get;
		private set;
	}
		
	public void ReloadConfig(Dictionary<string, object> config)
	{
		Config = config;
		object value;
		// The presence of unlockId alone decides the node kind; a parent's entries are each parsed
		// recursively, so nested parents build deeper trees.
		if( Config.TryGetValue("unlockId", out value ) ){
			Type = UnlockSystemType.System;
			Configs = null;
			UnlockId = ObjectConvert.toInt (value);
			HideUnlockUI = DictionaryConvert.boolValue (Config, "hideUnlockUI");
			TriggerGuide = DictionaryConvert.boolValue (Config, "triggerGuide");
			UnlockConditionConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig( UnlockId );
		}else{
			Type = UnlockSystemType.Parent;
			UnlockId = 0;
			HideUnlockUI = false;
			TriggerGuide = false;
			UnlockConditionConfig = null;
			Configs = new Dictionary<string, UnlockSystemConfig> ();
			foreach (KeyValuePair<string, object> ent in Config) {
				UnlockSystemConfig config1 = new UnlockSystemConfig ();
				config1.Key = ent.Key;
				config1.ReloadConfig (ObjectConvert.toDictionary (ent.Value));
				// Configs is new and its keys come from one dictionary, so Add never meets a
				// duplicate key.
				Configs.Add (ent.Key, config1);
			}

		}
	}

	public UnlockSystemConfig GetChildSystemConfig( string key )
	{
		// Leaf nodes have no children and return null.
		if (Type == UnlockSystemType.System) {
			return null;
		}
		return DictionaryConvert.objectValue (Configs, key, (UnlockSystemConfig)null);
	}
}
