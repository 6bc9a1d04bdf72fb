/// <summary>
/// Connection state of the chat client; Node is the idle state after a disconnect.
/// </summary>
public enum ChatConnectStatus
{
    Node = 0,
    ConnectStart,
    Connected,
    Authenticated,
    JoinedChannel,
    DropConnect,
    ExitConnect,
    Reconnect,
}
