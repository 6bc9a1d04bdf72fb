/// <summary>
/// The two random sources of the game: CC for presentation (animations, idle effects) and WD for
/// battle rules. Each has its own fixed seed, so a run repeats its draws.
/// </summary>
public static class RandomSync
{
    private static System.Random _cc = new System.Random(20190601);
    private static System.Random _wd = new System.Random(20190602);

    /// <summary>
    /// A draw in [0, 1).
    /// </summary>
    public static float CCRANDOM_0_1
    {
        get { return (float)_cc.NextDouble(); }
    }

    internal static float WDRANDOM_0_1
    {
        get { return (float)_wd.NextDouble(); }
    }

    /// <summary>
    /// A draw in [-1, 1).
    /// </summary>
    public static float WDRANDOM_MINUS1_1
    {
        get { return (float)(_wd.NextDouble() * 2.0 - 1.0); }
    }

    internal static int CCRandomIndex(int count)
    {
        return count <= 0 ? 0 : _cc.Next(count);
    }

    internal static int WDRandomIndex(int count)
    {
        return count <= 0 ? 0 : _wd.Next(count);
    }
}
