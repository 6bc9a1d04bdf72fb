/// <summary>
/// Kind of equipment skill.
/// </summary>
public enum EquipmentSkillType
{
    None,
    PartCrit,
    AllCrit,
    Cure,
}
