/// <summary>
/// Unlock animation of a floor cell. A new cell is at None, so its first unlock's UnlockClick is a
/// change of state.
/// </summary>
public enum MantoAniStatus
{
    None,
    UnlockClick,
    UnlockClickEnd,
    UnlockReload,
    UnlockReloadEnd,
}
