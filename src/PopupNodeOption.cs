/// <summary>
/// Pop-ups queued on PopupManager, one bit each, shown and cleared when the home screen is free.
/// </summary>
[System.Flags]
public enum PopupNodeOption
{
    None = 0,
    GiftPack = 1 << 0,
    RateNode = 1 << 1,
    FriendRequest = 1 << 2,
    DailyRewardNode = 1 << 3,
    NotificationLink = 1 << 4,
    LoginRewardNode = 1 << 5,
    NextDayRewardTips = 1 << 6,
    MantoUnlockReward = 1 << 7,
    URLScheme = 1 << 8,
    Adventure = 1 << 9,
    BuyItems = 1 << 10,
    UpgradeCowboys = 1 << 11,
    HireCowboys = 1 << 12,
    UpgradeAllNoEnough = 1 << 13,
    EmailRewardNode = 1 << 14,
    EmailWindowNode = 1 << 15,
    CupRankNode = 1 << 16,
    CupRewardNode = 1 << 17,
    LeaguekNode = 1 << 18,
    LeagueRewardNode = 1 << 19,
    BoostNode = 1 << 20,
}
