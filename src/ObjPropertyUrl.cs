using UnityEngine;

/// <summary>
/// UI icon URLs for object properties.
/// </summary>
public class ObjPropertyUrl
{
    /// <summary>
    /// 攻击
    /// </summary>
    public const string damage = "ui://CommonUI/DamageIcon";
    /// <summary>
    /// 血量
    /// </summary>
    public const string health = "ui://CommonUI/HealthIcon";
    /// <summary>
    /// 子弹数量
    /// </summary>
    public const string bulletCount = "ui://CommonUI/BulletCountIcon";
    /// <summary>
    /// 子弹填充速度
    /// </summary>
    public const string bulletFillTime = "ui://CommonUI/BulletFillTimeIcon";
    /// <summary>
    /// 经验
    /// </summary>
    public const string exp = "ui://CommonUI/TradeExpIcon";

}
