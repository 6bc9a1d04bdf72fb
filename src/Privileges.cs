/// <summary>
/// Membership privilege ids under the names the reward windows use.
/// </summary>
public class Privileges
{
	/// <summary>
	/// Ads of the free rewards may be skipped.
	/// </summary>
	public const int adRewards = PrivilegeId.PrivilegeSkipAd;
}
