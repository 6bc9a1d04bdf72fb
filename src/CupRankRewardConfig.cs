using System.Collections.Generic;

/// <summary>
/// The rewards of a cup rank tier, read from the reward config by FinalRewardId.
/// </summary>
public sealed partial class CupRankRewardConfig
{
    public List<ObjectKeyCount> RewardList
    {
        get { return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(FinalRewardId); }
    }
}
