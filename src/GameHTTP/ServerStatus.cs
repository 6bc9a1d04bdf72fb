/// <summary>
/// The "status" the server sends under "server" at login and in maintenance notices; 0 (no
/// value named) is normal play.
/// </summary>
public enum ServerStatus
{
    WillMaintenance = 1,
    InMaintenance = 2,
}
