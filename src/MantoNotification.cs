/// <summary>
/// Holds the string names of notifications for Manto features: data reloads, decoration changes,
/// unlock, activate and collect results, ad-based unlocks, greeting hiding and mileage rewards.
/// Sharing these constants keeps the names used to post and to observe each one matched.
/// </summary>
public class MantoNotification
{
    public const string DataReload = "MantoDataReload";
    public const string SingleMantoDataReload = "SingleMantoDataReload";

    public const string MantoChangeDecoration = "MantoChangeDecoration";
    public const string UnlockResult = "MantoUnlockResult";
    public const string ActivateResult = "MantoActivateResult";
    public const string CollectResult = "MantoCollectResult";

    public const string SpeedUpMantoUnlockByTypeResult = "MantoSpeedUpMantoUnlockByTypeResult";

    public const string HideSayHello = "MantoHideSayHello";
    public const string MantoFinishUnlockMantoAd = "MantoFinishUnlockMantoAd";

    public const string MantoGetMileageReward = "MantoGetMileageReward";
    public const string MantoMileageReload = "MantoMileageReload";
}
