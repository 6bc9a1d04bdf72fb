/// <summary>
/// Called when the player confirms a spend confirm window.
/// </summary>
public delegate void AlertWindowConfirmEvent();
