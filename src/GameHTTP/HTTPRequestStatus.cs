namespace GameHTTP
{
    /// <summary>
    /// Where a request stands: queued (Start), queued again after a timeout (Retry), on the wire
    /// (Sent), and its end (Success or Fail).
    /// </summary>
    public enum HTTPRequestStatus
    {
        Start,
        Retry,
        Sent,
        Success,
        Fail,
    }
}
