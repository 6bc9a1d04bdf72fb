public class LocalEmailNotification
{
	/// <summary>
	/// 重载本地邮件
	/// </summary>
	public const string DataReload = "LocalEmailReload";
}
