namespace GameHTTP
{
    /// <summary>
    /// HTTP requests (register, login) go out as soon as the connection is open; WebSocket
    /// requests wait until the connection carries the player's token.
    /// </summary>
    public enum ProtocolType
    {
        HTTP,
        WebSocket,
    }
}
