/// <summary>
/// Phase of a battle; None until the battle node first sets Prepare.
/// </summary>
public enum BattleStatus
{
    None,
    Prepare,
    Start,
    Progress,
    Stop,
    Over,
}
