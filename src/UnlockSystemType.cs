/// <summary>
/// Kind of unlock system entry.
/// </summary>
public enum UnlockSystemType
{
    System,
    Parent,
}
