/// <summary>
/// Pages of a floor cell's status controller for the placeholder floor beyond the open
/// ones; they follow the pages of MantoStatus (0 to 5).
/// </summary>
public enum EducationUnlockMantoState
{
    Unlock = 6,
    Finish = 7,
}
