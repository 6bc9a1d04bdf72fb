/// <summary>
/// Unlock animation of the trade node.
/// </summary>
public enum FuseUnlockAniStatus
{
    None,
    UnlockTab,
    UnlockBuilding,
    UnlockComplex,
}
