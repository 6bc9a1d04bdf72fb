/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum CdKeyWebStatus
{
    None = 0,
    Exchange = 1 << 0,
    GetAll = 1 << 1,
}
