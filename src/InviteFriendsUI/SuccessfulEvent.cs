/// <summary>
/// Called after an invite code was accepted.
/// </summary>
public delegate void SuccessfulEvent();
