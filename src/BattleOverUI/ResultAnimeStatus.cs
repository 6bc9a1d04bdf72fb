/// <summary>
/// Result animation after a battle; None until its setter is first given a state. BattlePVEResultNode
/// and BattlePVEResultWindow name the same type ResultAniStatus.
/// </summary>
public enum ResultAnimeStatus
{
    None,
    Win,
    Lose,
    Over,
}
