/// <summary>
/// Death animation of a hero.
/// </summary>
public enum HeroAniStatus
{
    None,
    DeathPrepare,
    Death,
    KoPrepare,
    Ko,
}
