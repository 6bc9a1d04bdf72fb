/// <summary>
/// The names of the client environments a player record can belong to, and the one this build
/// runs in (which also names its chat channels).
/// </summary>
public static class ClientEnv
{
    public const string Public = "Public";
    public const string Release = "Release";

    public static string channelEnv = Public;
}
