/*
 * Holds a single answer option read from a config dictionary: its id, a title localization key and
 * a type string. The two constants name the type values "custom" and "select".
 */
using System.Collections.Generic;

public class QuestionnaireBtreeAnswerConfig {
	public Dictionary<string, object> Data;
	public const string AnswerTypeCustom="custom";
	public const string AnswerTypeSelect="select";
	public int ConfigId;
	private string _title;
	public string Type;

	public QuestionnaireBtreeAnswerConfig() {
	}

	public string Title {
		get {
			// Localized on every read from the stored key.
			return Common.LocalizedStringForKey(_title);
		}
	}

	public void ReloadData(Dictionary<string, object> data) {
		// An empty payload keeps all the earlier values.
		if (data.isEmpty()) {
			return;
		}
		Data = data;
		ConfigId = DictionaryConvert.intValue(Data, "id");
		_title = DictionaryConvert.stringValue(Data, "title");
		Type = DictionaryConvert.stringValue(Data, "type");
	}



}
