/// <summary>
/// How a skill ends, as flags that can be combined. The hero and equipment skill data set the
/// count, damage and time conditions under one name and the battle reads them under another:
/// Shoot/NormalAttack/ShootCount/Count/NextShot are the shot count, Damage/DamageAttack the damage
/// count, Time/Duration the duration.
/// </summary>
[System.Flags]
public enum BattleSkillOverType
{
    None = 0,
    Default = None,
    Shoot = 1,
    NormalAttack = Shoot,
    ShootCount = Shoot,
    Count = Shoot,
    NextShot = Shoot,
    Damage = 2,
    DamageAttack = Damage,
    Time = 4,
    Duration = Time,
}
