/// <summary>
/// 分享通知
/// </summary>
public class ShareNotification
{
    /// <summary>
    /// 获取分享奖励
    /// </summary>
    public const string GetShareReward = "GetShareRewardNotification";

    /// <summary>
    /// 分享成功事件
    /// </summary>
    public const string ShareSuccess = "ShareSuccessNotification";

    /// <summary>
    /// 分享失败事件
    /// </summary>
    public const string ShareFailed = "ShareFailedNotification";

    /// <summary>
    /// 通缉分享回调
    /// </summary>
    public const string GetShareWantedReward = "GetShareWantedRewardNotification";

    /// <summary>
    /// 通缉次数
    /// </summary>
    public const string GetShareWantedRewardCount = "GetShareWantedRewardCountNotification";
}
