/// <summary>
/// Narrowing of battle record values to the sizes the replay bytes use. Values outside a size
/// wrap as a plain cast does; nothing is clamped.
/// </summary>
public static class ProtocolConvert
{
    public static byte toProByte(this int value)
    {
        return (byte)value;
    }

    public static short toProShort(this int value)
    {
        return (short)value;
    }

    public static int toProInt(this byte value)
    {
        return value;
    }

    /// <summary>
    /// A time at the given scale, rounded: 1.23 at scale 100 gives 123.
    /// </summary>
    public static ushort toProUShort(this float value, int scale)
    {
        return (ushort)System.Math.Round(value * scale);
    }

    /// <summary>
    /// The reverse of toProUShort: 123 at scale 100 gives 1.23.
    /// </summary>
    public static float toProFloat(this ushort value, int scale)
    {
        return value / (float)scale;
    }
}
