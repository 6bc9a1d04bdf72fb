/// <summary>
/// Check-point animation of a PVE stage cell.
/// </summary>
public enum CheckPionAniStatus
{
    Play,
    Over,
}
