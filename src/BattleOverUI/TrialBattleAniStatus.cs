/// <summary>
/// Result animation of a trial battle.
/// </summary>
public enum TrialBattleAniStatus
{
    Win,
    Lose,
}
