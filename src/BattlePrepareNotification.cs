using UnityEngine;

/// <summary>
/// Notification names for changes to the foreman line-up while preparing a battle.
/// </summary>
public class BattlePrepareNotification
{
    /// <summary>
    /// 添加出战经理人通知
    /// </summary>
    public const string AddForeman = "BattlePrepareAddForemanNotification";

    /// <summary>
    /// 移除出战经理人通知
    /// </summary>
    public const string RemoveForeman = "BattlePrepareRemoveForemanNotification";

    /// <summary>
    /// 刷新经理人列表通知
    /// </summary>
    public const string ReloadFormanList = "ReloadFormanListNotification";

}
