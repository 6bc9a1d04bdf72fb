/// <summary>
/// Result animation after a battle. BattlePVEResultNode and BattlePVEResultWindow name the same
/// type ResultAniStatus.
/// </summary>
public enum ResultAnimeStatus
{
    Win,
    Lose,
    Over,
}
