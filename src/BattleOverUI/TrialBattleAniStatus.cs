/// <summary>
/// Result animation of a trial battle; None until its setter is first given a state.
/// </summary>
public enum TrialBattleAniStatus
{
    None,
    Win,
    Lose,
}
