/// <summary>
/// 技能的基础配置数据
/// </summary>
public class EquipmentSkillBasicConfig
{
    public EquipmentSkillType Type;
    public string TypeName;
    public string SkillName;

    public EquipmentSkillBasicConfig(EquipmentSkillType type, string typeName)
    {
        Type = type;
        TypeName = typeName;
        // Builds SkillName by capitalising typeName's first letter and appending
        // SkillClass.EquipmentSkill, so typeName must be non-empty; "fire" starts as "Fire".
        SkillName = typeName.Substring(0, 1).ToUpper() + typeName.Substring(1) + SkillClass.EquipmentSkill;
    }
}
