/// <summary>
/// What the guide gesture points at after scrolling to a floor.
/// </summary>
public enum NPCGuideStepMantoGesturesType
{
    None,
    Foreman,
    TNT,
    Manto,
}
