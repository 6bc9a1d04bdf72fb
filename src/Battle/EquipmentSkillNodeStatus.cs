/// <summary>
/// State of the equipment skill button.
/// </summary>
public enum EquipmentSkillNodeStatus
{
    NULL,
    CanUse,
    Useing,
    Cooldowning,
    NotUse,
}
