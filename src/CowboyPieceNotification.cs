/// <summary>
/// Notification names that CowboyPieceDataHandler posts when piece data reloads and when a compose
/// finishes.
/// </summary>
public class CowboyPieceNotification
{
    public const string DataReload = "CowboyPieceDataReload";
    public const string ComposeResult = "CowboyPieceComposeResult";
}
