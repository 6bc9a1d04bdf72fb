using GameHTTP;

/// <summary>
/// Application-wide notification names that UserDataHandler listens to and posts; each is the
/// same string as the notification it stands for, so listeners of either name hear it.
/// </summary>
public class App
{
	/// <summary>
	/// The web socket (re)opened.
	/// </summary>
	public const string Opened = WebSocketNotification.Opened;
	/// <summary>
	/// A login finished.
	/// </summary>
	public const string UserLoginEnd = UserNotification.LoginEnd;
}
