/// <summary>
/// Phase of a bullet's part-crit effect.
/// </summary>
public enum CritEffectBulletStatus
{
    None,
    Delay,
    Prepare,
    Over,
}
