using System.Collections.Generic;

/// <summary>
/// One shared instance of each text handed in, so repeated keys take no extra memory.
/// </summary>
public static class UniqueString
{
    private static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

    /// <summary>
    /// Forgets every shared text, so they can be collected.
    /// </summary>
    public static void Clear()
    {
        _strings.Clear();
    }
}
