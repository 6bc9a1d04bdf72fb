/// <summary>
/// Name strings for fuse slot events, posted through NotificationCenter.Default by
/// FuseSlotDataHandler after data reloads and server replies.
/// </summary>
public class FuseSlotNotification
{
    public const string DataReload        = "FuseSlotDataReload";
    public const string AddComplexResult  = "AddComplexResult";
    public const string CollectComplexResult = "CollectComplexResult";

    public const string UnlockFuseSlotResult   = "UnlockFuseSlotResult";
    public const string SpeedUpFuseResult = "SpeedUpFuseResult";
    public const string FuseCompleteResult = "FuseCompleteResult";
}
