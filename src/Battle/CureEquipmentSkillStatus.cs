/// <summary>
/// Phase of the cure equipment skill.
/// </summary>
public enum CureEquipmentSkillStatus
{
    Prepare,
    Stay,
    Over,
}
