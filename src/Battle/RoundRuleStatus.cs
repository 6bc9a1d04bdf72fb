/// <summary>
/// Phase of a round rule.
/// </summary>
public enum RoundRuleStatus
{
    Prepare,
    PrepareOver,
    Start,
    Progress,
    StopPrepare,
    Stop,
    Over,
}
