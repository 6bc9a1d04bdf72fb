using System;

/// <summary>
/// The game's clock in Unix seconds (UTC), which every countdown compares against.
/// </summary>
public sealed class NTPManger : SingletonData<NTPManger>
{
    public static readonly DateTime UnixDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private const int SecondsPerDay = 86400;

    /// <summary>
    /// Now, in whole Unix seconds.
    /// </summary>
    public int time
    {
        get { return (int)(DateTime.UtcNow - UnixDateTime).TotalSeconds; }
    }

    /// <summary>
    /// The Unix time of the next 00:00 UTC, when the daily counters reset (the countdowns to the
    /// reset count down to it).
    /// </summary>
    public int ZeroTimeStamp
    {
        get
        {
            int now = time;
            return now - now % SecondsPerDay + SecondsPerDay;
        }
    }
}
