/// <summary>
/// The tab a popped-up BoostWindow opens on, by the tab index BoostWindow takes.
/// </summary>
public enum BoostWindowSubWindowStyle
{
	/// <summary>
	/// Limited packs, where the cowboy upgrade and decoration packs are.
	/// </summary>
	UPGRADE = 0,
	/// <summary>
	/// Upgrade packs, where the tier and speed-up props packs are.
	/// </summary>
	GIFT_PACK_CONTENT = 1,
	/// <summary>
	/// Memberships, which speed up production.
	/// </summary>
	GIFT_PACK_SPEED_UP_PROPS = 4,
}
