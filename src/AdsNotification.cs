/// <summary>
/// RequestAdResult follows both success and failure; PlayAdResult carries the rewarded bool as
/// data.
/// </summary>
public class AdsNotification
{

	/// <summary>
	/// 请求广告 回调 
	/// </summary>
	public const string RequestAdResult = "RequestAdResult";

	/// <summary>
	/// 播放广告 回调
	/// </summary>
	public const string PlayAdResult = "PlayAdResult";
	/// <summary>
	/// 中途逃跑
	/// </summary>
	public const string PlayAdOut = "PlayAdOut";

}
