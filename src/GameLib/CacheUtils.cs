/// <summary>
/// Marks the addresses that name an item of a UI package rather than a file.
/// </summary>
public static class CacheUtils
{
    public const string URL_PREFIX = "ui://";
}
