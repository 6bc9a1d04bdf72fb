/// <summary>
/// The config of a weapon or an armor.
/// </summary>
public interface IEquipmentConfig
{
    int Id { get; }
    EquipmentType Type { get; }
    int DefaultGrade { get; }
    int SkillId { get; }
    EquipmentSkillEduConfig SkillConfig { get; }
    string Damage { get; }
    string Health { get; }
    string HeadFGUIUrl { get; }
    ObjectConfig GetObjectData { get; }
}
