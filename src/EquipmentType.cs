/// <summary>
/// Kind of equipment.
/// </summary>
public enum EquipmentType
{
    None,
    Weapon,
    Armor,
}
