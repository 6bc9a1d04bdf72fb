/// <summary>
/// Keys of the server's replies.
/// </summary>
public class ServerKey
{
    public const string ChangeObject = "changeObject";
    public const string UserId = "userId";
}
