/// <summary>
/// Phase of a round rule; None until the rule first sets Prepare.
/// </summary>
public enum RoundRuleStatus
{
    None,
    Prepare,
    PrepareOver,
    Start,
    Progress,
    StopPrepare,
    Stop,
    Over,
}
