/// <summary>
/// Helpers on whole numbers: IndexOf results and random picks.
/// </summary>
public static class IntConvert
{
    /// <summary>
    /// True for the -1 that IndexOf returns when nothing is found.
    /// </summary>
    public static bool isNotFound(this int index)
    {
        return index == -1;
    }

    /// <summary>
    /// A presentation draw in [0, count); 0 when count is not positive.
    /// </summary>
    public static int toCCRandomIndex(this int count)
    {
        return RandomSync.CCRandomIndex(count);
    }

    /// <summary>
    /// A battle draw in [0, count); 0 when count is not positive.
    /// </summary>
    public static int toWDRandomIndex(this int count)
    {
        return RandomSync.WDRandomIndex(count);
    }
}
