using UnityEngine;

/// <summary>
/// Keys for sell result notifications.
/// </summary>
public class ObjectNotification
{
     /// <summary>
     /// 卖出商品结果 key=SellProductResult
     /// </summary>
    public const string SellProductResult = "SellProductResult";

    /// <summary>
    /// 卖出武器结果 key=SellWeaponResult
    /// </summary>
    public const string SellWeaponResult = "SellWeaponResult";

    /// <summary>
    /// 卖出□甲结果 key=SellArmorResult
    /// </summary>
    public const string SellArmorResult = "SellArmorResult";

}
