/// <summary>
/// Notification names that SpeedUpAnimationData posts and listens to; each is the string its
/// poster uses.
/// </summary>
public class NotificationName
{
    public const string SpeedUpRateChangedNotification = SpeedUpPropsNotification.SpeedUpRateChanged;
    public const string ShowSpeedUpRateChangedNotification = "ShowSpeedUpRateChangedNotification";
    public const string UpgradeStarNotification = ForemanNotification.UpgradeStar;
    public const string UpgradeForemanRemoveNotification = ForemanNotification.UpgradeForemanRemove;
    public const string AssignForemanResult = "AssignForemanResult";
    public const string RemoveForemanResult = "RemoveForemanResult";
    public const string SpeedUpPropsUseResult = "SpeedUpPropsUseResult";
    public const string TimeRewardGetRewardNotification = "TimeRewardGetRewardNotification";
    public const string SpeedUpEndNotification = "SpeedUpEndNotification";
}
