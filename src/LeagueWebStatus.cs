/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum LeagueWebStatus
{
    None = 0,
    GetDefenseLogs = 1 << 0,
    GetRankList = 1 << 1,
    UpdateLogNew = 1 << 2,
    GetEnemyLastBattleInfo = 1 << 3,
    BattleBegin = 1 << 4,
}
