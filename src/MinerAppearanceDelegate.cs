/// <summary>
/// Plays a miner's appearance for the foreman just assigned.
/// </summary>
public delegate void MinerAppearanceDelegate(ForemanData foremanData);
