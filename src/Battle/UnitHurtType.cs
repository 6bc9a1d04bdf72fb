/// <summary>
/// Where a hurt animation plays.
/// </summary>
public enum UnitHurtType
{
    Inner,
    Outer,
}
