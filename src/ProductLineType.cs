/// <summary>
/// Source of a product line; the server sends it as the int "type".
/// </summary>
public enum ProductLineType
{
    System = 0,
    Foreman = 1,
    PVE = 2,
}
