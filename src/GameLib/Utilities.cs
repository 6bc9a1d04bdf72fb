using System.Collections.Generic;

/// <summary>
/// Text helpers for the social platform's request ids.
/// </summary>
public static class Utilities
{
    /// <summary>
    /// The items joined with commas: ["1", "2"] gives "1,2"; null gives an empty string.
    /// </summary>
    public static string ToCommaSeparateList(IEnumerable<string> items)
    {
        if (items == null)
        {
            return string.Empty;
        }
        return string.Join(",", items);
    }
}
