/*
 * Keeps a questionnaire's server state: each non-empty payload is merged into one accumulated
 * dictionary, and getReward is re-read from the merged result.
 */
using System.Collections.Generic;

public class QuestionnaireData {
	public bool getReward;
	public int questionnaireId;
	private Dictionary<string,object> _data=new Dictionary<string, object>();

	public QuestionnaireData() {
	}

	public Dictionary<string, object> Data {
		get {
			return _data;
		}
	}
	public void ReloadData(Dictionary<string, object> data) {
		if (data.isEmpty()) {
			return;
		}
		// Merges rather than replaces, so a partial payload keeps keys from earlier ones.
		_data.addEntriesFromDictionary(data);
		getReward=DictionaryConvert.boolValue(_data,"getReward");
	}
}
