/// <summary>
/// Reloads the daily rewards window after a reward was claimed.
/// </summary>
public delegate void DailyRewardReloadEvent();
