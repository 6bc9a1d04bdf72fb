/// <summary>
/// Animation of a grab card after a battle.
/// </summary>
public enum GrabNodeAnimeStatus
{
    Normal,
    Show,
    Standby,
    SelectedOver,
    NotSelected,
    NotSelectedOver,
}
