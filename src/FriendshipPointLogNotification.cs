/// <summary>
/// Notification names for friendship point logs.
/// </summary>
public class FriendshipPointLogNotification
{
	public const string DataReload = "FriendshipPointLogReload";

	public const string ReceiveResult = "FriendshipPointLogReceiveResult";

	public const string DonateResult = "FriendshipPointLogDonateResult";
}
