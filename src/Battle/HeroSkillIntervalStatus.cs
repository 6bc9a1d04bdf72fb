/// <summary>
/// Phase of an interval hero skill; None until its setter is first given a state.
/// </summary>
public enum HeroSkillIntervalStatus
{
    None,
    Prepare,
    Stay,
    Over,
}
