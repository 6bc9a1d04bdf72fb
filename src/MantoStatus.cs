/// <summary>
/// State of a floor (manto). The server sends it as the int "status" and the floor cell's status
/// controller has one page per value in this order. Lock, Locked and Locking are one state under
/// three names, and Running is the activated (producing) floor.
/// </summary>
public enum MantoStatus
{
    None = 0,
    Undiscovered = 1,
    Lock = 2,
    Locked = Lock,
    Locking = Lock,
    Unlocking = 3,
    Unlocked = 4,
    Activate = 5,
    Running = Activate,
}
