/// <summary>
/// Who drives a hero.
/// </summary>
public enum HeroSmartType
{
    None,
    RealMan,
    AI,
    Replay,
    Random,
    RandomFixed,
    RandomIntense,
}
