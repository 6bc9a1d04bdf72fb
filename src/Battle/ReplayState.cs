namespace Battle
{
    /// <summary>
    /// Record and replay mode of a battle; the replay rule steps through them in this order.
    /// </summary>
    public enum ReplayState
    {
        RecordOnly,
        ReplayOnly,
        RecordAndReplay,
    }
}
