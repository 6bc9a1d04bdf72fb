/// <summary>
/// Kind of battle. The battle result carries it to the server and back as the int
/// "battleModeType".
/// </summary>
public enum BattleModeType
{
    None = 0,
    PVE,
    League,
    CupRank,
    Trial,
    Raid1,
    Raid2,
    Raid3,
    // The battle list's header entry: the unlock list puts it first, as None.
    RankingMatch = None,
    Test = Raid3 + 1,
}
