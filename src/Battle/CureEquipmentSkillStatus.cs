/// <summary>
/// Phase of the cure equipment skill; None until its setter is first given a state.
/// </summary>
public enum CureEquipmentSkillStatus
{
    None,
    Prepare,
    Stay,
    Over,
}
