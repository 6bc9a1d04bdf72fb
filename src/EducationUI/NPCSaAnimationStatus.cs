/// <summary>
/// Animation of the trade NPC.
/// </summary>
public enum NPCSaAnimationStatus
{
    Showdown,
    Hold1,
    Hold2,
}
