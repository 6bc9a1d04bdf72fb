/// <summary>
/// Groups food type names as string constants, each equal to its own identifier.
/// </summary>
public class FoodType
{
    public const string level = "level";

    /// <summary>
    /// 能升技能的经验食物
    /// </summary>
    public const string skill = "skill";

    public const string grade = "grade";
    public const string tier = "tier";

    public const string equipmentMaterial = "equipmentMaterial";
}
