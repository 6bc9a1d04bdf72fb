/*
 * Reads one unlock condition from a config dictionary and sets its type by which key is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnlockConditionConfig  {

	public UnlockConditionConfig(){}



	public Dictionary<string, object> Config{
		get;
		private set;
	}

	public int UnlockId{
		get;
		private set;
	}

	public UnlockConditionType Type{
		get;
		private set;
	}

	public int MantoId{
		get;
		private set;
	}

	public int Level{
		get;
		private set;
	}

	public int Exp{
		get;
		private set;
	}



	public void ReloadConfig(Dictionary<string, object> config)
	{
		Config = config;
		UnlockId = DictionaryConvert.intValue (Config, "unlockId", 0);
		object value;
		// The key checks are ordered: mantoId wins over exp and level, and exp wins over level, so
		// a config with both exp and level becomes LevelAndExp. With none of them, Type and the
		// other fields keep their earlier values.
		if( Config.TryGetValue("mantoId", out value ) ){
			MantoId = ObjectConvert.toInt(value, 0);
			Type = UnlockConditionType.MantoId;
		}else if( Config.TryGetValue("exp", out value ) ){
			Level = DictionaryConvert.intValue(Config, "level", 0);
			Exp = ObjectConvert.toInt(value, 0);
			Type = UnlockConditionType.LevelAndExp;
		}else if( Config.TryGetValue("level", out value ) ){
			Level = ObjectConvert.toInt(value, 0);
			Type = UnlockConditionType.Level;
		}else{
			//nothing to do
		}
	}
}
