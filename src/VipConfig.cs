using System.Collections.Generic;

/// <summary>
/// The config of one membership slot of "vip.json" (monthly cards and the subscription): what it
/// gives and for how long. An empty config keeps the earlier values.
/// </summary>
public class VipConfig
{
	public Dictionary<string, object> Config { get; private set; }
	public int VipId { get; private set; }
	public int ProductId { get; private set; }
	public int RewardId { get; private set; }
	public int DailyRewardId { get; private set; }
	/// <summary>
	/// Seconds one purchase lasts.
	/// </summary>
	public int Duration { get; private set; }
	/// <summary>
	/// Factor on ore production while the membership runs (1 adds nothing).
	/// </summary>
	public float OreRate { get; private set; }
	/// <summary>
	/// Factor on offline rewards while the membership runs.
	/// </summary>
	public int Multiplier { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		Config = config;
		VipId = DictionaryConvert.intValue(config, "vipId", 0);
		ProductId = DictionaryConvert.intValue(config, "productId", 0);
		RewardId = DictionaryConvert.intValue(config, "rewardId", 0);
		DailyRewardId = DictionaryConvert.intValue(config, "dailyRewardId", 0);
		Duration = DictionaryConvert.intValue(config, "duration", 0);
		OreRate = DictionaryConvert.floatValue(config, "oreRate", 1f);
		Multiplier = DictionaryConvert.intValue(config, "multiplier", 1);
	}
}
