/// <summary>
/// Phase of the all-crit equipment skill.
/// </summary>
public enum AllCritEquipmentSkillStatus
{
    Prepare,
    Stay,
    Over,
}
