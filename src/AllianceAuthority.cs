/// <summary>
/// A permission mask of the alliance: the bits of each action and role come from the alliance
/// config (AuthorityIds, Authority), so only the empty mask is named here.
/// </summary>
[System.Flags]
public enum AllianceAuthority
{
	/// <summary>
	/// No bit: an unknown action or role.
	/// </summary>
	UnknownType = 0,
}
