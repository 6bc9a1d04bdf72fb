/// <summary>
/// The notification a player opened the game from, by the id it was scheduled or pushed with
/// (the UTNotificationId values); PopupManager turns it into the screen to show.
/// </summary>
public enum NotificationPush
{
    AccumulatedAwards = UTNotificationId.Login,
    HusbandProductOverflow = UTNotificationId.MantoUnlock,
    EmailNotice = UTNotificationId.EmailRewardDidNotReceive,
    FreeCarMission = UTNotificationId.FuseComplete,
    ChampionSearchPlayer = UTNotificationId.CupRankUnderAttack,
    LeagueSecond = UTNotificationId.LeagueUnderAttack,
    MatesRequest = UTNotificationId.ReceiveFriendRequest,
    ChampionDuelOpen = UTNotificationId.CupRankSettle,
    ArenaRankChange = UTNotificationId.LeagueSettle,
    ArenaKingdomReset = UTNotificationId.LeagueInstantUpgrade,
    GloryPlayer = 2001,
    ArenaExtraRewardReminder = 2002,
}
