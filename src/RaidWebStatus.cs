/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum RaidWebStatus
{
    None = 0,
    RaidWebStatusEnd = 1 << 0,
    RaidWebStatusBuyRefresh = 1 << 1,
}
