/// <summary>
/// The success code under the names some callers compare a reply's ErrorCode with.
/// </summary>
public static class ErrorCode
{
    public const ServerErrorCode ERROR_SUCCEED = ServerErrorCode.NO_ERROR;
    public const ServerErrorCode None = ServerErrorCode.NO_ERROR;
    public const ServerErrorCode Ok = ServerErrorCode.NO_ERROR;
    public const ServerErrorCode NONE = ServerErrorCode.NO_ERROR;
    public const ServerErrorCode Success = ServerErrorCode.NO_ERROR;
}
