/// <summary>
/// Notification name strings for gift pack data reloads and pack buy, buy-check and refresh
/// results.
/// </summary>
public class GiftPackNotification 
{
    public const string DataReload          = "GiftPackDataReload";
    public const string CheckCanBuyPackResult = "CheckCanBuyPackResult";
    public const string BuyPackResult = "BuyPackResult";
    public const string RefreshPackResult = "RefreshPackResult";
}
