/// <summary>
/// String values compared with ShopProductConfig.Type; ShopDataHandler filters products by a type
/// string and skips spend logging for giftPack.
/// </summary>
public class ShopProductType
{
    public const string vip = "vip";
    public const string cdKey = "cdKey";
    public const string package = "cowboyPackage";
    public const string dollar = "resourceDollar";
    public const string gold = "resourceGold";
    public const string ticket = "resourceTicket";
    public const string speedUpProps = "speedUpProps";
    public const string giftPack = "giftPack";
}

/// <summary>
/// Fixed integer product ids; ShopDataHandler.GetConfigData(int) converts an id to its string form
/// to find the catalog entry.
/// </summary>
public class ShopProductId
{
    public const int vip = 1;
    public const int cdKey = 2;
    public const int vip3 = 3;
    public const int cdKey3 = 4;
    public const int vip4 = 5;

    public const int speedupFuseTicket = 401;
    public const int speedupProps2 = 401;
    public const int speedupProps4 = 402;
}
