using System.Collections.Generic;

/// <summary>
/// One daily quest: its config, and the player's progress read from the server's entry (id,
/// count, claim, rewardId). A quest is complete once its count reaches the config's Count; Claim
/// is set once its reward was taken. InitData gives a fresh, unclaimed quest for the day.
/// </summary>
public class DailyQuestsData
{
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public Dictionary<string, object> Data
	{
		get { return _data; }
	}

	public int Id { get; private set; }
	public DailyQuestsConfig Config { get; private set; }
	public int Count { get; private set; }
	public bool Claim { get; private set; }
	public int RewardId { get; private set; }

	public bool Complete
	{
		get { return Config != null && Count >= Config.Count; }
	}

	public void InitData(DailyQuestsConfig config)
	{
		_data.Clear();
		Config = config;
		Id = config.Id;
		Count = 0;
		Claim = false;
		RewardId = 0;
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		Id = DictionaryConvert.intValue(_data, "id", Id);
		Count = DictionaryConvert.intValue(_data, "count", 0);
		Claim = DictionaryConvert.boolValue(_data, "claim", false);
		RewardId = DictionaryConvert.intValue(_data, "rewardId", 0);
	}
}
