/// <summary>
/// Holds fixed string keys for friend events: data reloads, search, recommend, add, delete,
/// confirm, invite, cancel, donate and receive, share links and alliance invites. Editing a value
/// changes the key that matching code must use.
/// </summary>
public class FriendNotification
{
	/// <summary>
	/// Unlike the other constants, this value has a Friend prefix that its name lacks.
	/// </summary>
	public const string DataReload = "FriendDataReload";
	public const string PendingDataReload = "PendingDataReload";
	public const string RequestDataReload = "RequestDataReload";
	public const string SearchUserResult = "SearchUserResult";
	public const string RecommendFriendResult = "RecommendFriendResult";
	public const string AddFriendResult = "AddFriendResult";
	public const string DeleteFriendResult = "DeleteFriendResult";
	public const string ConfirmFriendResult = "ConfirmFriendResult";
	public const string InviteFriendResult = "InviteFriendResult";
	public const string CancelRequestResult = "CancelRequestResult";
	public const string DonateAll = "DonateAll";
	public const string ReceiveAll = "ReceiveAll";
	public const string GetInviteShareLink = "GetInviteShareLink";
	public const string AddFriendByShareLink = "AddFriendByShareLink";
	public const string InviteFriendJoinAlliance = "InviteFriendJoinAlliance";
}
