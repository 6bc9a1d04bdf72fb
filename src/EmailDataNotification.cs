/*
 * String names for mail notifications: reload, reward claim, delete, and mailbox and mail checks.
 */
using Google.Protobuf.Collections;

public class EmailDataNotification
{
	public const string Reload = "MailReload";
	public const string GetMailReward = "GetMailReward";
	public const string Delete = "MailDelete";
	public const string CheckMailBox = "CheckMailBox";
	public const string CheckMail = "CheckMail";
}
