/// <summary>
/// An object the player holds a count of.
/// </summary>
public interface IObjectCount
{
    long count { get; }

    bool CheckEnough(long cost);

    long GetLackCount(long cost);
}
