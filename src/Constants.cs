/// <summary>
/// Notification names that some windows reach through Constants; each is the same string as the
/// notification class of its module.
/// </summary>
public class Constants
{
	public const string AllianceJoinNotification = AllianceNotification.Join;
	public const string CowboyPackageDataReload = CowboyPackageNotification.DataReload;
	public const string PveStageBattleCollectNotification = PveStageNotification.Collect;
	public const string RaidDataReload = RaidNotification.DataReload;
}
