/*
 * Notification names that WestShopDataHandler posts for slot reloads, new refresh times, and
 * refresh and buy results.
 */
using GameLib.NotificationCenter;

public class WestShopNotification
{
	/// <summary>
	/// 用户数据刷新
	/// </summary>
	public const string DataReload = "WestShopDataReload";
    public const string WestShopRefreshDataReload = "WestShopRefreshDataReload";
    /// <summary>
    /// 刷新返回
    /// </summary>
    public const string RefreshResult = "RefreshResult";
    public const string BuyResult = "BuyResult";
}
