/*
 * Loads the reward table from "reward.bytes" as protobuf into ConfigRoot, whose Config map is
 * keyed by reward id; every getter indexes that map directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Google.Protobuf.Collections;

public sealed class RewardDataHandler : ConfigHandler<RewardDataHandler>
{
    public RewardConfigRoot ConfigRoot { get; private set; }

    /// <summary>
    /// 空奖励ID(按钮出现失败)
    /// </summary>
    public const int NullRewardId = 1;

    /// <summary>
    /// 领取奖励通知
    /// </summary>
    public const string RewardClaimNotification = "RewardClaimNotification";

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "reward.bytes";
    }

    /// <summary>
    /// Each load replaces ConfigRoot with a newly parsed root.
    /// </summary>
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        ConfigRoot = RewardConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }
    /// <summary>
    /// 获取首次掉落物品
    /// </summary>
    /// <param name="rewardId"></param>
    /// <returns></returns>
    public ObjectKeyCount GetFirstReward(int rewardId)
    {
        return GetRewardConfig(rewardId).FirstReward;
    }

    /// <summary>
    /// 获取掉落链表
    /// </summary>
    /// <param name="rewardId"></param>
    /// <returns></returns>
    public List<ObjectKeyCount> GetRewardList(int rewardId)
    {
        // Indexes the protobuf map directly, so an unknown reward id throws rather than returning
        // null; the entry's repeated List is converted through RepeatedFieldConvert.toList.
        return RepeatedFieldConvert.toList<ObjectKeyCount>(ConfigRoot.Config[rewardId].List, null);
    }

    /// <summary>
    /// 获取所有奖励配置
    /// </summary>
    /// <returns></returns>
    public MapField<int, RewardConfig> GetRewardConfigs()
    {
        return ConfigRoot.Config;
    }

    /// <summary>
    /// 获取奖励配置
    /// </summary>
    /// <param name="rewardId"></param>
    /// <returns></returns>
    public RewardConfig GetRewardConfig(int rewardId)
    {
        return ConfigRoot.Config[rewardId];
    }
}
