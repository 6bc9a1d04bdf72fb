/*
 * Holds the notification name that an invite row posts when it is deselected.
 */
namespace FacebookUI
{
    public class FacebookInviteNotification
    {
        public const string ChangeSelectAll = "FacebookInviteChangeSelectAllNotification";
    }
}
