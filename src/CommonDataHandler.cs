/*
 * Reads the "config" object of common.json into typed properties. Most are ints; a few are
 * dictionaries and one is a list. The nested "timeCost" section supplies time and timeCostId. The
 * id is resolved through CostDataHandler into a cached first cost, so the cost table must already
 * be loaded when this config loads. The only derived value is fbFriendGoldBoostCount, which is
 * computed on each read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用配置
/// </summary>
public sealed class CommonDataHandler : ConfigHandler<CommonDataHandler>
{
    /// <summary>
    /// Key names for the various flags. This class does not read them itself.
    /// </summary>
    public const string isFbLikeKey = "isFbLike";
    public const string isFbShareKey = "isFbShare";
    public const string isInsFollowKey = "isInsFollow";
    public const string isFbInviteKey = "isFbInvite";
    public const string isVipEffectKey = "isVipEffect";
    public const string isViewAdKey = "isViewAd";
    public const string isUsingDollarKey = "isUsingDollar";
    public const string isUsingSpeedupTicket = "isUsingSpeedupTicket";

    /// <summary>
    /// First cost entry of timeCostId. It is resolved once at load and returned by
    /// GetTimeCostConfig.
    /// </summary>
    private ObjectKeyCount _timeCostKeyCount;

    public CommonDataHandler()
        : base()
    {
    }
    public int adsMultiple { get; private set; } // 加速广告倍数
    public int oreNodeLimit { get; private set; } // 矿场可储存次数
    public int goldNodeLimit { get; private set; } // 金场可储存次数
    public Dictionary<string, object> saveTimeData { get; private set; } // 离线时间长的奖励
    public int fbLoginReward { get; private set; } // facebook登录奖励
    public int fbAttentionReward { get; private set; } // facebook关注奖励
    public int insAttentionReward { get; private set; } // ins关注奖励
    public int betaReward { get; private set; } // 参与beta测试奖励
    public int fbFansReward { get; private set; } // facebook点赞奖励
    public int vipDailyReward { get; private set; } // vip领奖的奖励
    public int chestViewAds { get; private set; } // 宝箱里500个铜钱的广告奖励倍数
    public int inviteReward { get; private set; } // 成功邀请好友奖励
    public int inviteCodeReward { get; private set; } // 填写邀请码奖励
    public int inviteLimitCount { get; private set; } // 邀请次数限制
    public int foremanCarryCount { get; private set; } // 一次性最多可以帮每走供货车几个
    public int speedUpFreeFinishComplexCount { get; private set; } // 剩余多少时间以下，可免费加速完成建筑

    public int timeCostId { get; private set; } // 加速与分钟有关
    public int time { get; private set; } // 加速与分钟有关
    public int fbFriendGoldBoostPercent { get; private set; } // 每邀请1个好友，奖励的收益百分比
    public int fbFriendGoldBoostLimit { get; private set; } // 最多可获得收益的百分比
    public int fbFriendGoldBoostCount // 最多可帮抓些好友
    {
        // Integer division of limit by percent. For example, limit 50 and percent 10 give 5, and
        // limit 55 also gives 5. fbFriendGoldBoostPercent must be non-zero, since integer division
        // by zero throws.
        get { return ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostLimit / ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostPercent; }
    }
    public int fbShareRewardLimitCount { get; private set; } // 每天可分享的次数
    public int fbShareReward { get; private set; } // 每次分享奖励
    public int loadingTipsMaxIndex { get; private set; } // 加载界面的tips显示的索引最大值
    public List<object> popupStarterPackMantoIdList { get; private set; } // 哪些城镇可以弹出联盟升级礼包
    public Dictionary<string, object> VipSpecialLevel { get; private set; } // Vip特殊显示等级
    public int nextDayRewardMantoId { get; private set; } // 第二天奖励所在城镇
    public int nextDayRewardIndex { get; private set; } // 第二天奖励 index

    protected override void OnInit()
    {
        _configRelativeURL = "common.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // Every value below is read from the "config" object inside _config.
        Dictionary<string, object> dic = DictionaryConvert.dictionaryValue(_config, "config");

        Dictionary<string, object> timeDic = DictionaryConvert.dictionaryValue(dic, "timeCost");
        // time and timeCostId come from the nested "timeCost" object, not from the top level.
        time = DictionaryConvert.intValue(timeDic, "time");
        timeCostId = DictionaryConvert.intValue(timeDic, "timeCostId");

        adsMultiple = DictionaryConvert.intValue(dic, "adsMultiple");
        oreNodeLimit = DictionaryConvert.intValue(dic, "oreNodeLimit");
        goldNodeLimit = DictionaryConvert.intValue(dic, "goldNodeLimit");
        saveTimeData = DictionaryConvert.dictionaryValue(dic, "saveTime");
        fbLoginReward = DictionaryConvert.intValue(dic, "fbLoginReward");
        fbAttentionReward = DictionaryConvert.intValue(dic, "fbAttentionReward");
        insAttentionReward = DictionaryConvert.intValue(dic, "insAttentionReward");
        betaReward = DictionaryConvert.intValue(dic, "betaReward");
        fbFansReward = DictionaryConvert.intValue(dic, "fbFansReward");
        vipDailyReward = DictionaryConvert.intValue(dic, "vipDailyReward");
        chestViewAds = DictionaryConvert.intValue(dic, "chestViewAds");
        inviteReward = DictionaryConvert.intValue(dic, "inviteReward");
        inviteCodeReward = DictionaryConvert.intValue(dic, "inviteCodeReward");
        inviteLimitCount = DictionaryConvert.intValue(dic, "inviteLimitCount");
        // This is the only read here that passes an explicit default, which is 3.
        foremanCarryCount = DictionaryConvert.intValue(dic, "foremanCarryCount", 3);
        speedUpFreeFinishComplexCount = DictionaryConvert.intValue(dic, "speedUpFreeFinishComplexCount");
        fbFriendGoldBoostPercent = DictionaryConvert.intValue(dic, "fbFriendGoldBoostPercent");
        fbFriendGoldBoostLimit = DictionaryConvert.intValue(dic, "fbFriendGoldBoostLimit");
        VipSpecialLevel = DictionaryConvert.dictionaryValue(dic, "VipSpecialLevel");
        fbShareRewardLimitCount = DictionaryConvert.intValue(dic, "fbShareRewardLimitCount");
        fbShareReward = DictionaryConvert.intValue(dic, "fbShareReward");
        loadingTipsMaxIndex = DictionaryConvert.intValue(dic, "loadingTipsMaxIndex");
        // The JSON key is "popupStarterPackMantoId", without the List suffix that the property
        // has.
        popupStarterPackMantoIdList = DictionaryConvert.listValue(dic, "popupStarterPackMantoId");
        nextDayRewardMantoId = DictionaryConvert.intValue(dic, "nextDayRewardMantoId");
        nextDayRewardIndex = DictionaryConvert.intValue(dic, "nextDayRewardIndex");

        // GetFirstCost indexes CostDataHandler's parsed root. An id missing from the cost table
        // throws here and aborts the rest of this load.
        _timeCostKeyCount = CostDataHandler.Instance.GetFirstCost(timeCostId);
    }

    public ObjectKeyCount GetTimeCostConfig()
    {
        return _timeCostKeyCount;
    }
}
