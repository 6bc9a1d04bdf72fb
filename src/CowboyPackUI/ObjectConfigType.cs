/// <summary>
/// Resource ids under the cowboy promote node's names; the ids are ResourceData's.
/// </summary>
public class ObjectConfigType
{
    public const int GOLD = ResourceData.ResourceGold;
}
