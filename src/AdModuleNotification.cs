/// <summary>
/// Notification names posted by AdModuleDataHandler: DataReload after counters reset or cache data
/// is applied, the others after each websocket reply.
/// </summary>
public class AdModuleNotification
{
    public const string DataReload = "AdModuleDataReload";
    public const string GetTradeAdRewardsResult = "GetTradeAdRewardsResult";
    public const string GetSpinMantoRewardResult = "GetSpinMantoRewardResult";
    public const string SpeedGoldLineAdResult = "SpeedGoldLineAdResult";
    public const string UpgradeCowboyAdResult = "UpgradeCowboyAdResult";
}
