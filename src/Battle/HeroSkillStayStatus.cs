/// <summary>
/// What a hero skill does in its stay phase, one bit each.
/// </summary>
[System.Flags]
public enum HeroSkillStayStatus
{
    None = 0,
    NeedStay = 1 << 0,
    NeedResumeShoot = 1 << 1,
    NeedResumeHeroSkill = 1 << 2,
    NeedResumeHeroSkillEffect = 1 << 3,
    NeedStopShoot = 1 << 4,
    NeedChangeBaseAttackSource = 1 << 5,
    Play2 = 1 << 6,
}
