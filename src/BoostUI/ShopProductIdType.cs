/// <summary>
/// Shop product ids of the vip cards; the ids are ShopProductId's.
/// </summary>
public enum ShopProductIdType
{
    VIP1 = ShopProductId.vip,
    VIP3 = ShopProductId.vip3,
}
