/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum InviteFriendsStatus
{
    None = 0,
    GetReward = 1 << 0,
    InputCode = 1 << 1,
}
