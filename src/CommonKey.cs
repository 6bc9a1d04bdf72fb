/// <summary>
/// Keys shared by several handlers.
/// </summary>
public class CommonKey
{
    public const string Config = "config";
    public const string ResourceDollar = ShopProductType.dollar;
}
