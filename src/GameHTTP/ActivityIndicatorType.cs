namespace GameHTTP
{
    /// <summary>
    /// How a request shows the network loading overlay while it waits: not at all, at once
    /// (Always), or the spinner only once the request's IndicatorDelay has passed (Chrysanthemum).
    /// </summary>
    public enum ActivityIndicatorType
    {
        None,
        Always,
        Chrysanthemum,
    }
}
