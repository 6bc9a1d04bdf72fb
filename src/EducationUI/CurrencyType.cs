/// <summary>
/// Resource ids under the fuse slot's names; the ids are ResourceData's.
/// </summary>
public class CurrencyType
{
    public const int DOLLAR = ResourceData.ResourceDollar;
}
