/// <summary>
/// 资源通知
/// </summary>
public class ResourceNotification
{
    /// <summary>
    /// UI更新时，发出该通知
    /// </summary>
    public const string UIReload = "ResourceUIReload";

    /// <summary>
    /// 数据更新时，发出该通知
    /// </summary>
    public const string DataReload = "ResourceDataReload";
}
