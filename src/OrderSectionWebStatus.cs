/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum OrderSectionWebStatus
{
    None = 0,
    RefreshTrade = 1 << 0,
}
