/*
 * Reads the friend settings and builds fresh FriendshipPointConfig objects from the "donate" and
 * "receive" sub-dictionaries. Each reload makes new instances, so callers holding the old ones
 * keep the old values. A missing sub-dictionary is passed on as null.
 */
using System.Collections.Generic;

public class FriendConfig
{
	public Dictionary<string, object> Config { get; private set; }

	public FriendshipPointConfig DonateConfig { get; private set; }

	public FriendshipPointConfig ReceiveConfig { get; private set; }

	public int InviteRewardId { get; private set; }

	public int AcceptRewardId { get; private set; }

	public int Max { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		this.Config = config;
		this.InviteRewardId = DictionaryConvert.intValue(this.Config, "inviteRewardId", 0);
		this.AcceptRewardId = DictionaryConvert.intValue(this.Config, "acceptRewardId", 0);
		this.Max = DictionaryConvert.intValue(this.Config, "max", 0);
		this.DonateConfig = new FriendshipPointConfig();
		this.DonateConfig.ReloadConfig(DictionaryConvert.dictionaryValue(this.Config, "donate", null));
		this.ReceiveConfig = new FriendshipPointConfig();
		this.ReceiveConfig.ReloadConfig(DictionaryConvert.dictionaryValue(this.Config, "receive", null));
	}
}
