/*
 * Notification names the daily quest handler posts after data reload, reward claims and the daily
 * reset.
 */
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;

public class DailyQuestsNotification
{
	public const string DataReload        = "DailyQuestsDataReload";
	public const string GetRewardResult   = "DailyQuestsGetReward";
	public const string PassZeroTime      = "DailyQuestsPassZeroTime";
}
