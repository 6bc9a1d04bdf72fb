/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum DailyQuestsWebStatus
{
    None = 0,
    DailyQuestsGetReward = 1 << 0,
}
