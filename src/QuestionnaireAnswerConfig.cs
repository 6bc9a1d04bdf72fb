/*
 * Holds one questionnaire answer. Its own answer config is resolved from the shared config's
 * "answers" table by the answer's "id", and each id in its "btree" list is resolved the same way
 * into a keyed QuestionnaireBtreeAnswerConfig. Reloading rebuilds both, and an empty payload
 * leaves everything as it was.
 */
using System.Collections.Generic;

public class QuestionnaireAnswerConfig {
	public Dictionary<string, object> Data;
	public QuestionnaireBtreeAnswerConfig ConfigData;
	private string _btrrTitle;
	public Dictionary<string, QuestionnaireBtreeAnswerConfig> BtreeAnswerConfigData=new Dictionary<string,QuestionnaireBtreeAnswerConfig>();

	public QuestionnaireAnswerConfig() {
	}

	public string BtreeTitle {
		get {
			// Stays empty until ReloadData has stored a title key; otherwise the key is localized
			// on every read.
			if (_btrrTitle!=null) {
				return Common.LocalizedStringForKey(_btrrTitle);
			}
			return string.Empty;
		}
	}

	public void ReloadData(Dictionary<string, object> data,Dictionary<string, object> config) {
		if (data.isEmpty()) {
			return;
		}
		Data = data;

		// Looks up this answer's own entry under config["answers"][id as a string], for example id
		// 12 reads key "12".
		int CurrentAnswerId=DictionaryConvert.intValue(Data,"id");
		Dictionary<string, object> answersConfigData=GetAnswersConfigData(CurrentAnswerId,config);
		ConfigData=new QuestionnaireBtreeAnswerConfig();
		ConfigData.ReloadData(answersConfigData);
		_btrrTitle = DictionaryConvert.stringValue(Data, "btreeTitle");
		// The map is cleared first, so ids that were removed from "btree" do not survive a reload.
		BtreeAnswerConfigData.Clear();
		List<object> BtreeAnswerList=DictionaryConvert.listValue(Data, "btree");
		if (BtreeAnswerList==null) {
			BtreeAnswerList=new List<object>();
		}
		foreach (object item in BtreeAnswerList) {
			int BtreeAnswerId=ObjectConvert.toInt(item);
			Dictionary<string, object> BtreeAnswersConfigData=GetAnswersConfigData(BtreeAnswerId,config);
			// Just after the Clear this finds an entry only for an id repeated in the list; that
			// entry is then reloaded again and kept under the same key.
			QuestionnaireBtreeAnswerConfig BtreeAnswerConfigData=GetQuestionnaireAnswerConfigData(BtreeAnswerId);
			if (BtreeAnswerConfigData==null) {
				BtreeAnswerConfigData=new QuestionnaireBtreeAnswerConfig();
			}
			BtreeAnswerConfigData.ReloadData(BtreeAnswersConfigData);
			// `this.` is needed because a local variable with the same name hides the field.
			this.BtreeAnswerConfigData[ObjectConvert.toString(BtreeAnswerId)]=BtreeAnswerConfigData;
		}
	}
	public QuestionnaireBtreeAnswerConfig GetQuestionnaireAnswerConfigData(int id) {
		return  DictionaryConvert.objectValue(BtreeAnswerConfigData, ObjectConvert.toString(id));
	}

	public Dictionary<string, object> GetAnswersConfigData(int answerId, Dictionary<string, object> config) {
		Dictionary<string, object> answersConfig=config.dictionaryValue("answers");
		return answersConfig.dictionaryValue(ObjectConvert.toString(answerId));
	}
}
