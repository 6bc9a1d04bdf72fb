/// <summary>
/// Phase of a battle.
/// </summary>
public enum BattleStatus
{
    Prepare,
    Start,
    Progress,
    Stop,
    Over,
}
