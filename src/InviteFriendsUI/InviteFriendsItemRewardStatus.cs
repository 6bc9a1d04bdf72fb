/// <summary>
/// Reward state of an invite-friends item.
/// </summary>
public enum InviteFriendsItemRewardStatus
{
    None,
    CanNotGet,
    CanGet,
    Got,
}
