/// <summary>
/// Notification names of the local mail.
/// </summary>
public class LocalEmailKey
{
    public const string LocalEmailReload = EmailDataHandler.LocalEmailReload;
}
