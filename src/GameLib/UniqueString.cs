/// <summary>
/// The pool of shared texts that the game empties before it unloads assets. No script hands a
/// text in, so the pool holds none and there is nothing to forget.
/// </summary>
public static class UniqueString
{
    public static void Clear()
    {
    }
}
