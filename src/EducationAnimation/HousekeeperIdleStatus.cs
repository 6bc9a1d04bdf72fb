/// <summary>
/// Idle animation of the housekeeper.
/// </summary>
public enum HousekeeperIdleStatus
{
    None,
    Idle1,
    Idle2,
    Idle3,
    ClickSay,
    AutoSay,
    LevelUp,
    Customize,
    WaitingReplace,
    Over,
}
