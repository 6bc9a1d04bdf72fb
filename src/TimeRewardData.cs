using System.Collections.Generic;

/// <summary>
/// One entry of the timed reward table: the reward to give and the seconds to wait after it
/// before the next one shows.
/// </summary>
public class TimeRewardData
{
	public int Id { get; private set; }
	public int RewardId { get; private set; }
	public int Time { get; private set; }
	public int Weight { get; private set; }

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		Id = DictionaryConvert.intValue(data, "id", 0);
		RewardId = DictionaryConvert.intValue(data, "rewardId", 0);
		Time = DictionaryConvert.intValue(data, "time", 0);
		Weight = DictionaryConvert.intValue(data, "weight", 0);
	}
}
