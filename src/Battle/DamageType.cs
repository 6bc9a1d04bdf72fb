/// <summary>
/// Kind of a damage object.
/// </summary>
public enum DamageType
{
    None,
}
