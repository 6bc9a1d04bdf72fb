/// <summary>
/// Unlock animation of a floor cell.
/// </summary>
public enum MantoAniStatus
{
    UnlockClick,
    UnlockClickEnd,
    UnlockReload,
    UnlockReloadEnd,
}
