/// <summary>
/// Phase of an interval hero skill.
/// </summary>
public enum HeroSkillIntervalStatus
{
    Prepare,
    Stay,
    Over,
}
