/// <summary>
/// State of a fuse slot; Lock, Locked and Waiting are one state under three names.
/// </summary>
public enum FuseSlotStatus
{
    Lock,
    Locked = Lock,
    Waiting = Lock,
    Empty,
    Fusing,
    Complete,
}
