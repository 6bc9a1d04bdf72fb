/// <summary>
/// Check-point animation of a PVE stage cell; None until a cleared stage's unlock plays.
/// </summary>
public enum CheckPionAniStatus
{
    None,
    Play,
    Over,
}
