/// <summary>
/// The user notifications under the names UserDataHandler posts them by; each is the same string
/// as its UserNotification counterpart.
/// </summary>
public class UserDataNotification : UserNotification
{
	public const string UserLoginSuccessful = LoginSuccessful;
	public const string UserRegisterEnd = RegisterEnd;
	public const string PlayerSummaryResult = SummaryResult;
	public const string PlayerVisitResult = VisitResult;
	public const string UserShowLoginNotification = ShowLogin;
	public const string UserShowCustomLoginNotification = ShowCustomLogin;
	public const string UserLoginWithFacebookLoginFail = FacebookLoginFail;
}
