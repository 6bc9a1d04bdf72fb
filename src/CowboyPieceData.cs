/*
 * Holds the player's count of one cowboy piece and forwards display and cost questions to its
 * CowboyPieceConfig. ReloadData fetches that config by Id from CowboyPieceDataHandler's cache, and
 * each forwarding property needs Config to be set.
 */
using com.google.protobuf.datum;
using System.Collections.Generic;

public class CowboyPieceData
{
	public CowboyPieceConfig Config;

	public int Id;

	public int Count;

	public Dictionary<string, object> Data = new Dictionary<string, object>();

	/// <summary>
	/// True once the owned count reaches the needed count: 10 owned of 10 needed can compose, 9
	/// cannot.
	/// </summary>
	public bool CanCompose {
		get {
			return Count >= Config.NeedCount;
		}
	}

	public ForemanConfig ForemanConfig {
		get {
			return Config.ForemanConfig;
		}
	}

	public long NeedGold {
		get {
			return Config.NeedGold;
		}
	}

	public long NeedCount {
		get {
			return Config.NeedCount;
		}
	}

	public ObjectConfig ObjectConfig {
		get {
			return Config.ObjectConfig;
		}
	}

	public bool IsGradePiece {
		get {
			return Config.IsGradePiece;
		}
	}

	public int ShowGrade {
		get {
			return Config.ShowGrade;
		}
	}

	public string ShowName {
		get {
			return Config.ShowName;
		}
	}

	public string ShowDesc {
		get {
			return Config.ShowDesc;
		}
	}

	public void ReloadData(Dictionary<string, object> data) {
		if (DictionaryConvert.isEmpty(data)) {
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(Data, data);
		Id = DictionaryConvert.intValue(Data, "id");
		Count = DictionaryConvert.intValue(Data, "count");
		Config = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(Id);
	}
}
