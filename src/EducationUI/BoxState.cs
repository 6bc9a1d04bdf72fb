/// <summary>
/// State of the entry combo box.
/// </summary>
public enum BoxState
{
    hidden,
    playShow,
    show,
    playHide,
}
