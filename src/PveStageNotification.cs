/// <summary>
/// Notification names for the PVE stage flow. PveDataHandler posts BattleBegin with no arguments,
/// and posts BattleEnd and Collect with the request and response once a reply arrives.
/// </summary>
public class PveStageNotification
{
    //执行战斗
    public const string BattleEnd     = "PveStageBattleEndNotification";
    public const string Collect       = "PveStageBattleCollectNotification";
    public const string BattleBegin   = "PveStageBattleBeginNotification";
    public const string ShowStageInfo = "showBattleNotification";
    public const string HideStageInfo = "hideBattleNotification";
    public const string MoveStage     = "moveStageNotification";
    public const string HideAdventureMap     = "hideAdventureMapNotification";
    public const string ReloadBattleEnter = "reloadBattleEnterNotification";
}
