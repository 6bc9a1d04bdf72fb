/// <summary>
/// Result of a shown ad: whether the reward was earned.
/// </summary>
public delegate void OnPlayAdResultDelegate(bool rewarded);
