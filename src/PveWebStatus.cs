/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum PveWebStatus
{
    None = 0,
    End = 1 << 0,
    Collect = 1 << 1,
}
