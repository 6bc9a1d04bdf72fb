namespace GameHTTP
{
    /// <summary>
    /// A request's handler: the request as sent and the server's reply (or the client's own
    /// error reply).
    /// </summary>
    public delegate void OnResponse(HTTPRequest request, HTTPMessage message);
}
