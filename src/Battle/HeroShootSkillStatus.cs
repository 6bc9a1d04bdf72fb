/// <summary>
/// Phase of a shoot skill.
/// </summary>
public enum HeroShootSkillStatus
{
    None,
    Prepare,
    Stay,
    Over,
}
