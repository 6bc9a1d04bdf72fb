/// <summary>
/// Holds item id 1, which getInviteFriendsItemData filters out, and the notification names
/// InviteFriendsDataHandler posts as literals.
/// </summary>
public class InviteFriendsItemId
{
	public const int Id1 = 1;
}

public class InviteFriendsNotification
{
	public const string GetReward = "InviteFriendsGetReward";

	public const string InputCode = "InviteFriendsInputCode";

	public const string DataReload = "InviteFriendsDataReload";

	public const string DataReloadAll = "InviteFriendsDataReloadAll";
}
