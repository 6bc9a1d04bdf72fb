/// <summary>
/// Result animation of a raid battle.
/// </summary>
public enum RaidBattleAniStatus
{
    Win,
    Lose,
}
