/// <summary>
/// Animation of a miner.
/// </summary>
public enum MinerStatus
{
    None,
    Appearance,
    Idel,
    Mining,
}
