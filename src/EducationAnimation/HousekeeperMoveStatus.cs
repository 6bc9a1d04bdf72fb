/// <summary>
/// Move phase of the housekeeper.
/// </summary>
public enum HousekeeperMoveStatus
{
    Enter,
    Stay,
    Over,
}
