/// <summary>
/// Animations queued on PopupManager, one bit each, played and cleared when the home screen is free.
/// </summary>
[System.Flags]
public enum AnimationOption
{
    None = 0,
    MantoUnlock = 1 << 0,
    OrderSectionComplete = 1 << 1,
    ExpIncrease = 1 << 2,
    UnlockTab = 1 << 3,
    GuideUnlockSystem = 1 << 4,
    UnlockExchange = 1 << 5,
}
