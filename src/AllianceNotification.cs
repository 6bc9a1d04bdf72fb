/// <summary>
/// Notification names for alliance events, one per alliance action or data reload. Most start with
/// "Alliance" and end with "Notification". The last two start with a lowercase word instead, so
/// listeners must use these constants rather than build names from that pattern.
/// </summary>
public class AllianceNotification
{
    public const string GetInfo = "AllianceGetInfoNotification";
    public const string Create = "AllianceCreateNotification";
    public const string Recommend = "AllianceRecommendNotification";
    public const string Join = "AllianceJoinNotification";
    public const string Search = "AllianceSearchNotification";
    public const string Quit = "AllianceQuitNotification";
    public const string ModifySettings = "AllianceModifySettingsNotification";
    public const string ChangeRole = "AllianceChangeRoleNotification";
    public const string ConfirmApplication = "AllianceConfirmApplicationNotification";
    public const string SendMail = "AllianceSendMailNotification";
    public const string ReloadUserData = "AllianceReloadUserDataNotification";
    public const string KickMember = "AllianceKickMemberNotification";
    public const string StartTrade = "AllianceStartTradeNotification";
    public const string DonateTrade = "AllianceDonateTradeNotification";
    public const string ClaimTradeReward = "AllianceClaimTradeRewardNotification";
    public const string Symbol = "AllianceSymbolNotification";
    public const string JoinByShareLink = "joinByShareLinkNotification";
    public const string GetInviteShareLink = "getInviteShareLinkNotification";
}
