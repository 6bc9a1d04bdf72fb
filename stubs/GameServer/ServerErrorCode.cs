// The game server's stand-in: the result codes it answers, numbered as the client's
// ServerErrorCode (src/GameHTTP/ServerErrorCode.cs) numbers them.
namespace GameServerStandIn
{
    internal enum ServerErrorCode
    {
        NO_ERROR = 0,
        NOT_FOUND_USER = 3,
        ILLEGAL_NAME = 5,
        ILLEGAL_INVITE_CODE = 25,
    }
}
