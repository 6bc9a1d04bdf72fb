/// <summary>
/// Called after a pop-up window has left the stage.
/// </summary>
public delegate void OnRemovedFromStageEvent();
