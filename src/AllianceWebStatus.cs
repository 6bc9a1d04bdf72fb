/// <summary>
/// Requests in flight, one bit each; the handler adds, removes and tests them as flags.
/// </summary>
[System.Flags]
public enum AllianceWebStatus
{
    None = 0,
    GetAllianceInfo = 1 << 0,
    CreateAlliance = 1 << 1,
    GetRecommendAlliance = 1 << 2,
    JoinAlliance = 1 << 3,
    SearchAlliance = 1 << 4,
    QuitAlliance = 1 << 5,
    ModifyAlliance = 1 << 6,
    ChangeAllianceRole = 1 << 7,
    ConfirmAllianceApplication = 1 << 8,
    SendAllianceMail = 1 << 9,
    StartTrade = 1 << 10,
    DonateTrade = 1 << 11,
    ClaimTradeReward = 1 << 12,
    KickMember = 1 << 13,
}
