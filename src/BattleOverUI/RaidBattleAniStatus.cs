/// <summary>
/// Result animation of a raid battle; None until its setter is first given a state.
/// </summary>
public enum RaidBattleAniStatus
{
    None,
    Win,
    Lose,
}
