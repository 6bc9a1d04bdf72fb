/*
 * The listener signature that NotificationCenter.Post calls with the posted message.
 */
namespace GameLib.NotificationCenter
{
    public delegate void NotificationDelegate(NotificationMessage msg);
}
