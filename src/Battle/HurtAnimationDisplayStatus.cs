/// <summary>
/// Hurt animation mixing of a hero.
/// </summary>
public enum HurtAnimationDisplayStatus
{
    Stay,
    Mix,
    MixOver,
}
