/// <summary>
/// Tab of the weapon node.
/// </summary>
public enum WeaponNodeTab
{
    WesternShop,
    Decoration,
}
