/// <summary>
/// Class names of the battle's skills and damage objects, and the suffixes that turn a config's
/// type name into one ("cure" + EquipmentSkill is CureEquipmentSkill); DataUtils.getObject makes
/// the objects by these names.
/// </summary>
public class SkillClass
{
	public const string EquipmentSkill = "EquipmentSkill";
	public const string HeroSkill = "HeroSkill";
	public const string NormalShootSkill = "NormalShootSkill";
	public const string CiritShootSkill = "CritShootSkill";
	public const string SingleDamageObject = "SingleDamageObject";
	public const string MutiplyTimesDamageObject = "MutiplyTimesDamageObject";
}
