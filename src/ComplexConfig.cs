/*
 * Holds one complex config row read from a dictionary. Unlock level and unlock state are not
 * stored; each read asks UnlockSystemDataHandler, keyed by the complex system and Id.
 */
using com.google.protobuf.datum;
using System.Collections.Generic;

public class ComplexConfig
{
	private Dictionary<string, object> _config = new Dictionary<string, object>();

	public Dictionary<string, object> Config {
		get {
			return _config;
		}
	}

	public int Id {
		get;
		private set;
	}

	public int ComplexLevel {
		get;
		private set;
	}

	public int UnlockUserLevel {
		get {
			return DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("complex", Id);
		}
	}

	public bool IsUnlocked {
		get {
			// The unlock check takes the id as a string, while GetUnlockLevel takes the int.
			return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("complex", ObjectConvert.toString(Id));
		}
	}

	public int CostId {
		get;
		private set;
	}

	public int RewardId {
		get;
		private set;
	}

	public int FuseTime {
		get;
		private set;
	}

	public void ReloadConfig(Dictionary<string, object> config) {
		// An empty config leaves all earlier values in place.
		if (DictionaryConvert.isEmpty(config)) {
			return;
		}
		_config = config;
		Id = DictionaryConvert.intValue(_config, "id");
		ComplexLevel = DictionaryConvert.intValue(_config, "complexLevel");
		CostId = DictionaryConvert.intValue(_config, "costId");
		RewardId = DictionaryConvert.intValue(_config, "rewardId");
		FuseTime = DictionaryConvert.intValue(_config, "fuseTime");
	}
}
