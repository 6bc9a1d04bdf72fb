/// <summary>
/// State of a fuse slot; Lock and Locked are one state under two names.
/// </summary>
public enum FuseSlotStatus
{
    Lock,
    Locked = Lock,
    Empty,
    Waiting,
    Fusing,
    Complete,
}
