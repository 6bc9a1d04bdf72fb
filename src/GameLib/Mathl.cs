/// <summary>
/// Whole-number helpers for counts that outgrow int (gold, resources).
/// </summary>
public static class Mathl
{
    public static long Max(long a, long b)
    {
        return a > b ? a : b;
    }

    public static long Min(long a, long b)
    {
        return a < b ? a : b;
    }

    /// <summary>
    /// The smallest whole number not below the value: 2.1 gives 3, -2.1 gives -2.
    /// </summary>
    public static long CeilToLong(double value)
    {
        return (long)System.Math.Ceiling(value);
    }
}
