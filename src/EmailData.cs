using System.Collections.Generic;

/// <summary>
/// One mail of the mailbox, server or local, read from its dictionary. isNew and rewardStatus are
/// cleared by the handlers once the mail is read or its reward claimed; rewardStatus true means a
/// reward is still to be claimed.
/// </summary>
public class EmailData
{
	public Dictionary<string, object> Data { get; private set; }

	public int mailId { get; private set; }
	public int mailType { get; private set; }
	public string title { get; private set; }
	public string content { get; private set; }
	public string url { get; private set; }
	/// <summary>
	/// Send time in seconds, kept as the string the mail carries.
	/// </summary>
	public string time { get; private set; }
	public bool isNew { get; set; }
	public bool rewardStatus { get; set; }
	public List<ObjectKeyCount> rewardList { get; private set; }
	/// <summary>
	/// Extra fields of some mail types (the sender's userId, allianceInfo, allianceName, nameList);
	/// null when the mail has none.
	/// </summary>
	public Dictionary<string, object> extraData { get; private set; }

	public EmailData()
	{
		rewardList = new List<ObjectKeyCount>();
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		Data = data;
		mailId = DictionaryConvert.intValue(data, "mailId", 0);
		mailType = DictionaryConvert.intValue(data, "mailType", 0);
		title = DictionaryConvert.stringValue(data, "title", null);
		content = DictionaryConvert.stringValue(data, "content", null);
		url = DictionaryConvert.stringValue(data, "url", null);
		time = DictionaryConvert.stringValue(data, "time", null);
		isNew = DictionaryConvert.boolValue(data, "isNew", false);
		rewardStatus = DictionaryConvert.boolValue(data, "rewardStatus", false);
		extraData = DictionaryConvert.dictionaryValue(data, "extraData", null);

		rewardList.Clear();
		List<object> rewards = DictionaryConvert.listValue(data, "rewardList");
		if (rewards != null)
		{
			foreach (object reward in rewards)
			{
				rewardList.Add(new ObjectKeyCount(ObjectConvert.toDictionary(reward)));
			}
		}
	}
}
