/// <summary>
/// A leader's answer to an application; sent to the server as the int "confirm".
/// </summary>
public enum AllianceConfirmType
{
    Reject = 0,
    Accept = 1,
}
