/// <summary>
/// The largest unit a DateTimeFormatter writes; Auto goes up to days.
/// </summary>
public enum DateTimeFormatMaxUnit
{
    Auto,
    Week,
    Hour
}
