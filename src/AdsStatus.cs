/// <summary>
/// Load state of an ad unit.
/// </summary>
public enum AdsStatus
{
    Init,
    Request,
    Success,
    Failed,
}
