/// <summary>
/// What a hero skill does while it runs, one bit each; the skills combine them and the base
/// skill tests them.
/// </summary>
[System.Flags]
public enum HeroSkillState
{
    None = 0,
    SkillStatus = 1 << 0,
    AnimeType = 1 << 1,
    ShootEffect = 1 << 2,
    ClearDeBuff = 1 << 3,
    RemoveAllDebuff = 1 << 4,
    SkillDamageRate = 1 << 5,
    PauseShoot = 1 << 6,
    PauseHeroSkill = 1 << 7,
    PauseUnitHurtAnimation = 1 << 8,
    IngoreHurt = 1 << 9,
    IngoreHurtRate = 1 << 10,
    AddBullet = 1 << 11,
    MissRate = 1 << 12,
    Beheaded = 1 << 13,
    SaStateEvent = 1 << 14,
    SkillTakeEffectStatus = 1 << 15,
    ShootBulletEffect = 1 << 16,
}
