/// <summary>
/// State of the hero skill button.
/// </summary>
public enum HeroSkillNodeStatus
{
    NULL,
    CanUse,
    Useing,
    Cooldowning,
    NotUse,
}
