/// <summary>
/// How a DateTimeFormatter writes a span: Normal "1d 2h", Space "1 week" / "3 days",
/// Colon "01:02:03".
/// </summary>
public enum DateTimeFormatType
{
    Normal,
    Space,
    Colon
}
