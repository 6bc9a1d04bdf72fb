/// <summary>
/// String names for raid notifications, shared by posters and listeners. RaidId below holds the
/// three integer raid ids as constants.
/// </summary>
public class RaidNotification
{
    public const string DataReload = "RaidDataReload";
    public const string DataReloadAll = "RaidDataReloadAll";
    public const string BattleEndResult = "RaidBattleEndResult";
    public const string BuyRefreshResult = "RaidBuyRefreshResult";
    //战斗开始
    public const string BattleBegin = "RaidBattleBegin";
}

//秘境的id
public class RaidId {
    public const int RaidId1 = 1;
    public const int RaidId2 = 2;
    public const int RaidId3 = 3;
}
