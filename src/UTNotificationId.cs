/// <summary>
/// Integer ids used to schedule, cancel and match received notifications. Values below 1001
/// identify local notifications, and 1001 to 1006 identify server push notifications.
/// </summary>
public class UTNotificationId
{
    #region Local notification
    public const int Login = 1;
    public const int MantoUnlock = 2;

    public const int TicketRecover = 5;
    public const int CowboySkillCDRecover = 6;

    public const int EmailRewardDidNotReceive = 8;

    public const int FuseComplete = 9;

    public const int SpeedUpProps = 10;
    #endregion

    #region Push notification
    public const int CupRankUnderAttack = 1001;

    public const int LeagueUnderAttack = 1002;

    public const int ReceiveFriendRequest = 1003;

    public const int CupRankSettle = 1004;

    public const int LeagueSettle = 1005;

    public const int LeagueInstantUpgrade = 1006;
    #endregion
}
