/// <summary>
/// Source of damage done to a hero; NoMiss damage skips the miss roll.
/// </summary>
public enum BattleDamageType
{
    Normal,
    NoMiss,
    DeBuff,
    SkillAttackDamage,
}
