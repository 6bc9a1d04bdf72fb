/*
 * Reads the limit and the two reward ids for one direction of friendship point exchange.
 */
using System.Collections.Generic;

public class FriendshipPointConfig
{
	public Dictionary<string, object> Config { get; private set; }

	public int Limit { get; private set; }

	public int RewardId { get; private set; }

	public int FacebookRewardId { get; private set; }

	/// <summary>
	/// The config is replaced rather than merged, and missing keys become 0.
	/// </summary>
	public void ReloadConfig(Dictionary<string, object> config)
	{
		this.Config = config;
		this.Limit = DictionaryConvert.intValue(this.Config, "limit", 0);
		this.RewardId = DictionaryConvert.intValue(this.Config, "rewardId", 0);
		this.FacebookRewardId = DictionaryConvert.intValue(this.Config, "facebookRewardId", 0);
	}
}
