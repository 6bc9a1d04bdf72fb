/// <summary>
/// Notification names that some cells reach through Constant.Notification; each is the same
/// string as the notification class of its module.
/// </summary>
public class Constant
{
	public class Notification
	{
		public const string MantoChangeDecoration = MantoNotification.MantoChangeDecoration;
		public const string RaidDataReloadAll = RaidNotification.DataReloadAll;
		public const string RaidBuyRefreshResult = RaidNotification.BuyRefreshResult;
		public const string RaidBattleEndResult = RaidNotification.BattleEndResult;
	}
}
