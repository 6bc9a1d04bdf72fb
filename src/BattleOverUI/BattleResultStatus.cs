/// <summary>
/// Result of a round or a battle; the result dictionaries carry it as the int "resultStatus".
/// </summary>
public enum BattleResultStatus
{
    None = 0,
    Win = 1,
    Lose = 2,
    Draw = 3,
}
