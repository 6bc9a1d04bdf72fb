/// <summary>
/// Who controls the screen now; only User lets the player's taps through.
/// </summary>
public enum GlobalControlType
{
    User,
    Loading,
    Animation,
    Guide,
    Battle,
}
