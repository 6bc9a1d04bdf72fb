/// <summary>
/// Phase of the all-crit equipment skill; None until its setter is first given a state.
/// </summary>
public enum AllCritEquipmentSkillStatus
{
    None,
    Prepare,
    Stay,
    Over,
}
