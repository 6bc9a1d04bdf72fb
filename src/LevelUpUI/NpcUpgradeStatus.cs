/// <summary>
/// Phase of the level-up animation.
/// </summary>
public enum NpcUpgradeStatus
{
    None,
    Prepare,
    Play,
    DoorShow,
    NpcAnimat,
    Particle,
    Hold,
    GroundMove,
}
