/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// No request kind of the orders is named yet; None is the empty set.
/// </summary>
[System.Flags]
public enum OrderWebStatus
{
    None = 0,
}
