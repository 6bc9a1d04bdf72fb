/// <summary>
/// Gold reduction of a locked floor.
/// </summary>
public enum MantoLockReduceStatus
{
    None,
    ShowAds,
    Request,
    reduceGold,
    Over,
}
