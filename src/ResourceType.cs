/// <summary>
/// Resource ids as some callers name them; the ids are ResourceData's.
/// </summary>
public class ResourceType
{
    public const int Gold = ResourceData.ResourceGold;
    public const int cash = ResourceData.ResourceDollar;
    public const int Exp = ResourceData.ResourceExp;
}
