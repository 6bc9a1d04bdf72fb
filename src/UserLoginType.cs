/// <summary>
/// How the user logs in.
/// </summary>
public enum UserLoginType
{
    Normal,
    Custom,
}
