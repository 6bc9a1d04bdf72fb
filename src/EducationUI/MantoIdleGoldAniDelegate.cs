/// <summary>
/// Plays a floor's idle gold animation for the foreman just assigned.
/// </summary>
public delegate void MantoIdleGoldAniDelegate(ForemanData foremanData);
