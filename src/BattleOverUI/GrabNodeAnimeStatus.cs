/// <summary>
/// Animation of a grab card after a battle; None until its setter is first given a state.
/// </summary>
public enum GrabNodeAnimeStatus
{
    None,
    Normal,
    Show,
    Standby,
    SelectedOver,
    NotSelected,
    NotSelectedOver,
}
