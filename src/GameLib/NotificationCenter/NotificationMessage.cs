using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
    /// <summary>
    /// What a listener receives: the object that posted the notification and its payload.
    /// Messages are pooled; a posted message goes back to the pool after its listeners ran unless
    /// the poster asked to keep it.
    /// </summary>
    public sealed class NotificationMessage
    {
        private static readonly Stack<NotificationMessage> _pool = new Stack<NotificationMessage>();

        public object Source { get; private set; }

        public object UserInfo { get; private set; }

        private NotificationMessage()
        {
        }

        internal static NotificationMessage Get(object source, object userInfo)
        {
            NotificationMessage msg = _pool.Count > 0 ? _pool.Pop() : new NotificationMessage();
            msg.Source = source;
            msg.UserInfo = userInfo;
            return msg;
        }

        internal static void Release(NotificationMessage msg)
        {
            msg.Source = null;
            msg.UserInfo = null;
            _pool.Push(msg);
        }

        /// <summary>
        /// Empties the pool, so the pooled messages can be collected.
        /// </summary>
        public static void Clear()
        {
            _pool.Clear();
        }
    }
}
