/// <summary>
/// Notification name strings for cup-rank events: battle begin and end results, fetches of rank,
/// defense-log and match lists, jumps into a match or defense-log battle, and the enemy's last
/// battle info.
/// </summary>
public class CupRankNotification
{
    public const string BattleBeginResult = "CupRankBattleBeginResult";
    public const string BattleEndResult = "CupRankBattleEndResult";

    public const string GetRankList = "GetCupRankListNotification";
    public const string GetDefenseLogList = "GetCupRankDefenseLogListNotification";
    public const string GetDefenseLogListByMessage = "GetDefenseLogListByMessageNotification";
    public const string GetMatchList = "GetCupRankMatchListNotification";

    public const string GotoMatchBattle = "CupRankGotoMatchBattle";
    public const string GotoDefenseLogBattle = "CupRankGotoDefenseLogBattle";

    public const string GetEnemyLastBattleInfo = "CupRankGetEnemyLastBattleInfo";
}
