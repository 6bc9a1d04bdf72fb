/// <summary>
/// Resource ids under the trade cell's names; the ids are ResourceData's.
/// </summary>
public class MainDataType
{
    public const int Diamonds = ResourceData.ResourceDollar;
}
