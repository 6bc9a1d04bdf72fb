/// <summary>
/// How the last shown ad ended.
/// </summary>
public enum AdsPlayStatus
{
    Show,
    Rewarded,
    Rejected,
    ClosedEarly,
}
