/// <summary>
/// The reply format under the names the battle node uses: WebSocketMessage.Error.None is the
/// success code.
/// </summary>
public static class MsgFormat
{
    public static class WebSocketMessage
    {
        public static class Error
        {
            public const ServerErrorCode None = ServerErrorCode.NO_ERROR;
        }
    }
}
