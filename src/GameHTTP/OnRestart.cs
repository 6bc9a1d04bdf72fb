namespace GameHTTP
{
    /// <summary>
    /// Sends a failed request again; the error popup's Restart button calls it with the error.
    /// </summary>
    public delegate void OnRestart(ServerErrorCode errorCode);
}
