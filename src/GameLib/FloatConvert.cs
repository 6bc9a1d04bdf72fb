/// <summary>
/// Helpers on floats: zero tests and random scaling.
/// </summary>
public static class FloatConvert
{
    private const float Epsilon = 0.000001f;

    /// <summary>
    /// True within a millionth of zero, so rounding leftovers count as zero.
    /// </summary>
    public static bool isZero(this float value)
    {
        return value < Epsilon && value > -Epsilon;
    }

    /// <summary>
    /// True only for zero itself.
    /// </summary>
    public static bool isAbsZero(this float value)
    {
        return value == 0f;
    }

    /// <summary>
    /// Rounded to the given number of decimals, halves away from zero: 1.25 to 1 decimal gives
    /// 1.3.
    /// </summary>
    public static float toRound(this float value, int digits)
    {
        return (float)System.Math.Round((double)value, digits, System.MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// A presentation draw in [0, value).
    /// </summary>
    public static float toCCRandom01(this float value)
    {
        return value * RandomSync.CCRANDOM_0_1;
    }

    /// <summary>
    /// A battle draw in [0, value).
    /// </summary>
    public static float toWDRandom01(this float value)
    {
        return value * RandomSync.WDRANDOM_0_1;
    }
}
