/// <summary>
/// Life state of a hero.
/// </summary>
public enum HeroStatus
{
    Alive,
    Death,
    Invincible,
}
