/// <summary>
/// Phase of the part-crit equipment skill.
/// </summary>
public enum PartCritEquipmentSkillStatus
{
    None,
    Prepare,
    Stay,
    Over,
}
