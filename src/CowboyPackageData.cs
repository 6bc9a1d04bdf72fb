/*
 * Holds the player's state for one cowboy package. Server updates are merged into one dictionary,
 * the counters are re-read from it, and the matching CowboyPackageConfig is fetched by Id.
 * CowboyPackageConfig reads BuyCount and SiphonCount through the handler cache to price purchases
 * and pick siphon sections.
 */
using com.google.protobuf.datum;
using System.Collections.Generic;
using UnityEngine;

public class CowboyPackageData : IReloadData
{
	private Dictionary<string, object> _data;

	public CowboyPackageData() {
		_data = new Dictionary<string, object>();
	}

	public Dictionary<string, object> Data {
		get {
			return _data;
		}
	}

	public int Id {
		get;
		private set;
	}

	public int Count {
		get;
		private set;
	}

	public int BuyCount {
		get;
		private set;
	}

	public int SiphonCount {
		get;
		private set;
	}

	public int SiphonRewardProgress {
		get;
		private set;
	}

	public int SiphonRewardCount {
		get;
		private set;
	}

	public CowboyPackageConfig Config {
		get;
		private set;
	}

	public void ReloadData(Dictionary<string, object> data) {
		if (DictionaryConvert.isEmpty(data)) {
			return;
		}
		// Merging keeps keys that a partial update omits, so counters missing from the new payload
		// keep their earlier values.
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		Id = DictionaryConvert.intValue(_data, "id");
		Count = DictionaryConvert.intValue(_data, "count");
		BuyCount = DictionaryConvert.intValue(_data, "buyCount");
		SiphonCount = DictionaryConvert.intValue(_data, "siphonCount");
		SiphonRewardProgress = DictionaryConvert.intValue(_data, "siphonRewardProgress");
		SiphonRewardCount = DictionaryConvert.intValue(_data, "siphonRewardCount");
		Config = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData(Id);
	}
}
