/// <summary>
/// Groups the string constants used to name hero keys, tracks, animations and track events. Code
/// compares against these exact, case-sensitive values, so each one must match the spelling in the
/// data it is checked against. Classes with overlapping names hold different strings. For example,
/// HeroTrack.NormalAttack is "NormalAttack", while HeroAnimationTrack.NormalAttack is
/// "normalAttack", so the two cannot be swapped for each other.
/// </summary>
public class HeroOtherKeyName
{
    public const string Prepare = "prepare";

    public const string Crit = "crit";

    public const string Normal = "normal";

    public const string ShootSkill = "shootSkill";

    public const string HurtEffect = "hurtEffect";

    public const string AnimationName = "animationName";
}

/// <summary>
/// These are PascalCase labels and sit apart from the lowercase animation names below. Win and
/// Death exist in both classes, but with different casing.
/// </summary>
public class HeroTrack
{
    public const string PrepareAttack = "PrepareAttack";
    public const string CritAttack = "CritAttack";
    public const string NormalAttack = "NormalAttack";
    public const string AttackHold = "AttackHold";
    public const string Hurt = "Hurt";
    public const string Hold = "Hold";
    public const string Win = "Win";
    public const string Death = "Death";
    public const string Dizzy = "Dizzy";
    public const string Fail = "Fail";
    public const string KofDeath = "KofDeath";
    public const string KofShow = "KofShow";
    public const string SkillPrepare = "SkillPrepare";
}

public class HeroAnimationTrack
{
    public const string DeathSlow = "death";
    /// <summary>
    /// There are two death animations: the slow one is "death" and the quick one is "death2".
    /// </summary>
    public const string DeathQuick = "death2";
    public const string HoldGunHurt = "hurt";
    public const string NormalAttack = "normalAttack";
    public const string NormalAttackHold = "normalAttackHold";
    public const string NormalCritAttack = "normalCritAttack";
    public const string NormalHold = "normalHold";
    public const string NormalPrepareAttack = "normalPrepareAttack";
    public const string ShowDown = "showdown";
    /// <summary>
    /// The watch animations come in numbered sequences. For example, active runs "watch_active1",
    /// "watch_active2", then "watch_active3" for begin, hold and end.
    /// </summary>
    public const string WatchActiveBegin = "watch_active1";
    public const string WatchActiveHold = "watch_active2";
    public const string WatchActiveEnd = "watch_active3";
    public const string WatchAwake = "watch_awake";
    public const string WatchIdleHold = "watch_hold1";
    public const string WatchIdleGreet = "watch_hold2";
    public const string WatchSleepingBegin = "watch_sleeping1";
    public const string WatchSleepingHold = "watch_sleeping2";
    public const string Win = "win";
}

/// <summary>
/// Each event name ends in "Event". The shoot and skill families each cover the same three effects:
/// damage, HP recovery and buff.
/// </summary>
public class HeroTrackEvent
{
    public const string ShootDamage = "shootDamageEvent";
    public const string ShootRecoverHP = "shootRecoverHPEvent";
    public const string ShootBuff = "shootBuffEvent";
    public const string SkillDamage = "skillDamageEvent";
    public const string SkillRecoverHP = "skillRecoverHPEvent";
    public const string SkillBuff = "skillBuffEvent";
}
