/// <summary>
/// Notification names for speed-up prop events; SpeedUpPropsDataHandler posts DataReload for each
/// reloaded prop and UseResult after every use reply, whatever the error code.
/// </summary>
public class SpeedUpPropsNotification
{
    public const string DataReload = "SpeedUpPropsDataReload";
    public const string EffectDataReload = "SpeedUpPropEffectsDataReload";
    public const string UseResult = "SpeedUpPropsUseResult";
    public const string SpeedUpEnd = "SpeedUpEndNotification";
    public const string SpeedUpRateChanged = "SpeedUpRateChangedNotification";
    public const string ShowSpeedUpRateChanged = "ShowSpeedUpRateChangedNotification";
    public const string MantoSpeedUpRateChanged = "MantoSpeedUpRateChangedNotification";

}
