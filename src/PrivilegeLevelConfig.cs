using System.Collections.Generic;

/// <summary>
/// What one membership privilege gives from a membership level on: a count (extra uses) or a
/// modulus (percent), and rewards. Title is the localization key of its description. The VIP
/// window also builds one by hand for the challenge rewards of a level.
/// </summary>
public class PrivilegeLevelConfig
{
	public int PrivilegeId;
	public int VipLevel;
	public int Order;
	public int Count;
	public int Modulus;
	public int RewardId;
	public string Title;
	public List<ObjectKeyCount> GetRewardList = new List<ObjectKeyCount>();

	public void ReloadConfig(int privilegeId, Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		PrivilegeId = privilegeId;
		VipLevel = DictionaryConvert.intValue(config, "vipLevel", 0);
		Order = DictionaryConvert.intValue(config, "order", 0);
		Count = DictionaryConvert.intValue(config, "count", 0);
		Modulus = DictionaryConvert.intValue(config, "modulus", 0);
		RewardId = DictionaryConvert.intValue(config, "rewardId", 0);
		Title = DictionaryConvert.stringValue(config, "title", Title);
		GetRewardList = RewardId == 0 ? new List<ObjectKeyCount>() : ConfigHandler<RewardDataHandler>.Instance.GetRewardList(RewardId);
	}
}
