/// <summary>
/// A weapon or an armor the player owns.
/// </summary>
public interface IEquipmentData
{
    int Id { get; }
    int ConfigId { get; }
    EquipmentType Type { get; }
    IEquipmentConfig Config { get; }
    int Level { get; }
    int MaxLevel { get; }
    bool IsMaxLevel { get; }
    int Grade { get; }
    bool IsMaxGrade { get; }
    int Exp { get; }
    int MaxExp { get; }
    /// <summary>
    /// The only member callers may set through this interface; every other value here is read-only.
    /// </summary>
    int ForemanInstanceId { get; set; }
    bool HadSkill { get; }
    int SkillCount { get; }
    int SkillLevel { get; }
    /// <summary>
    /// These return display text, matching the config's Damage and Health, which are strings as
    /// well.
    /// </summary>
    string GetShowDamage();
    string GetShowHealth();
}
