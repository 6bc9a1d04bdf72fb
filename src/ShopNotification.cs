/// <summary>
/// Name of the notification ShopDataHandler posts for every purchase outcome.
/// </summary>
public class ShopNotification
{
    public const string BuyProductResult = "BuyProductResult";
}
