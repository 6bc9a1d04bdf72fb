/// <summary>
/// Kind of equipment offered for sale.
/// </summary>
public enum SellObjectType
{
    weapon,
    armor,
}
