/*
 * Notification names the decoration handler posts for cache reloads, per item and per list, and
 * for buy, assign and remove results.
 */
using GameLib.NotificationCenter;

public class DecorationNotification
{
	public const string DataReload              = "DecorationDataReload";
	public const string DataReloadList          = "DecorationDataReloadList";
	public const string BuyResult               = "BuyDecorationResult";
	public const string AssignDecorationResult  = "AssignDecorationResult";
	public const string RemoveDecorationResult  = "RemoveDecorationResult";
}
