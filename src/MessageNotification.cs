/// <summary>
/// Notification names posted by MessageDataHandler when a message is received, added or viewed.
/// </summary>
public class MessageNotification
{
    public const string ReceiveMessage = "ReceiveMessage";
    public const string AddViewMessage = "AddViewMessage";
    public const string ViewMessage = "ViewMessage";
}
