/*
 * Holds one questionnaire: its id, reward id and title key, plus one QuestionnaireAnswerConfig per
 * entry in its "answer" list, stored by id as a string. The full config is passed down so each
 * answer can resolve its entries from the shared "answers" table.
 */
using System.Collections.Generic;

public class QuestionnaireConfig {
	public Dictionary<string, object> Data;
	private string _title;
	public int RewardId;
	public int ConfigId;
	public Dictionary<string, QuestionnaireAnswerConfig> AnswerConfigs = new Dictionary<string, QuestionnaireAnswerConfig>();
	public QuestionnaireConfig() {
	}


	public string Title {
		get {
			return Common.LocalizedStringForKey(_title);
		}
	}

	public void ReloadData(Dictionary<string, object> data , Dictionary<string, object> config) {
		if (data.isEmpty()) {
			return;
		}
		Data = data;
		ConfigId = DictionaryConvert.intValue(Data, "id");
		RewardId = DictionaryConvert.intValue(Data, "rewardId");
		_title = DictionaryConvert.stringValue(Data, "title");
		// A missing "answer" list becomes an empty one, so the loop simply does nothing.
		List<object> answerList=DictionaryConvert.listValue(Data,"answer");
		if (answerList==null) {
			answerList=new List<object>();
		}
		foreach (object item in answerList) {
			Dictionary<string, object> answerData=ObjectConvert.toDictionary(item);
			int AnswerId=DictionaryConvert.intValue(answerData, "id");
			// AnswerConfigs is never cleared: an existing answer with the same id is reloaded in
			// place, and answers left out of a newer payload stay in the map.
			QuestionnaireAnswerConfig tmpConfig=GetQuestionnaireAnswerData(AnswerId);
			if (tmpConfig==null) {
				tmpConfig=new QuestionnaireAnswerConfig();
			}
			tmpConfig.ReloadData(answerData,config);
			AnswerConfigs[ObjectConvert.toString(AnswerId)]=tmpConfig;
		}

	}
	public QuestionnaireAnswerConfig GetQuestionnaireAnswerData(int id) {
		return  DictionaryConvert.objectValue(AnswerConfigs,ObjectConvert.toString(id));
	}
}
