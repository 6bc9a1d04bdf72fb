/// <summary>
/// String keys for how an attribute is applied, add or multiply, and which attribute it is.
/// </summary>
public class AttributeValueType
{
    public const string Multiply = "multiply";
    public const string Add = "add";
}

public class AttributeType
{
    public const string Health = "health";
    public const string Damage = "damage";
    public const string HealthRate = "healthRate";
    public const string DamageRate = "damageRate";
}
