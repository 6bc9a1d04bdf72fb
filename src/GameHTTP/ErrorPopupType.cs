namespace GameHTTP
{
    /// <summary>
    /// What the error popup offers when a request ends in an error: nothing (None, Always), an OK
    /// button (Confirm), sending the request again (Restart) or reloading the game (Reload).
    /// </summary>
    public enum ErrorPopupType
    {
        None,
        Always,
        Confirm,
        Restart,
        Reload,
    }
}
