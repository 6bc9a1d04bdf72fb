/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum CupRankWebStatus
{
    None = 0,
    UpdateLogNew = 1 << 0,
    BattleBegin = 1 << 1,
    GetDefenseLogs = 1 << 2,
    GetMatchList = 1 << 3,
    GetRankList = 1 << 4,
    GetEnemyLastBattleInfo = 1 << 5,
}
