/// <summary>
/// Keys of the user's dictionaries and of the user requests' params.
/// </summary>
public class UserKey
{
    /// <summary>
    /// VisitData.ReloadData tests this same string as a literal to decide whether a reply carries a
    /// player summary, and UserAvatarData's results put the user id, as an int, under it. Changing
    /// the constant does not change those literals.
    /// </summary>
    public const string UserId = "userId";
    public const string Country = "country";
    public const string Avatar = "avatar";
    public const string NationalFlag = "nationalFlag";
    public const string PlatformId = "platformId";
    public const string SocketToken = "socketToken";
    public const string Env = "env";
    public const string Offline = "offline";
    /// <summary>
    /// VisitData reads a visited player's per-module records ("manto", "weapon", "armor",
    /// "foreman") under this same string, written there as a literal.
    /// </summary>
    public const string UserData = "userData";
    public const string ChestViewAdSpeedUpCount = "chestViewAdSpeedUpCount";
    public const string SystemLanguage = "systemLanguage";
    public const string PhoneDevice = "phoneDevice";
    public const string PhoneSystemVer = "phoneSystemVer";
    public const string Email = "email";
    public const string TimeZone = "timeZone";
}
