/// <summary>
/// Tags a hero's skills run under; SkillManager finds and removes skills by them.
/// </summary>
public class Tag
{
    public const string Animate = "Animate";
    public const string Display = "Display";
    public const string HurtAnimeDisplay = "HurtAnimeDisplay";
    public const string ReplaySkill = "ReplaySkill";
    public const string ShootSkill = "ShootSkill";
    public const string HeroSkill = SkillClass.HeroSkill;
    public const string EquipmentSkill = SkillClass.EquipmentSkill;
}
