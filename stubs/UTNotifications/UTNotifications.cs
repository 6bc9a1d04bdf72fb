// Stand-in for UTNotifications (push and local notifications for Unity). The device shows nothing:
// the ids of scheduled local notifications are kept in a list, and each is logged with its title and
// text, as the device would show it; no push registration id arrives, as no push service is reached.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public readonly int id;
    }

    public class Manager
    {
        public delegate void OnSendRegistrationIdHandler(string providerName, string registrationId);
        public delegate void OnNotificationClickedHandler(ReceivedNotification notification);
        public delegate void OnNotificationsReceivedHandler(IList<ReceivedNotification> receivedNotifications);

        static Manager instance;

        public event OnSendRegistrationIdHandler OnSendRegistrationId;
        public event OnNotificationClickedHandler OnNotificationClicked;
        public event OnNotificationsReceivedHandler OnNotificationsReceived;

        readonly List<int> scheduled = new List<int>();

        bool initialized;
        bool enabled = true;

        public static Manager Instance
        {
            get
            {
                if (instance == null) instance = new Manager();
                return instance;
            }
        }

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            initialized = true;
            return true;
        }

        public bool NotificationsAllowed()
        {
            return true;
        }

        public bool NotificationsEnabled()
        {
            return initialized && enabled;
        }

        public void SetNotificationsEnabled(bool enabled)
        {
            this.enabled = enabled;
            if (!enabled) scheduled.Clear();
        }

        /// <summary>There is no app icon to put a badge on.</summary>
        public void SetBadge(int bandgeNumber)
        {
        }

        /// <summary>A notification with the id of a waiting one takes its place.</summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
        {
            if (!NotificationsEnabled()) return;
            CancelNotification(id);
            scheduled.Add(id);
            UnityEngine.Debug.Log(string.Format("UTNotifications: notification {0} in {1} s: {2}: {3}", id, triggerInSeconds, title, text));
        }

        public void CancelNotification(int id)
        {
            scheduled.Remove(id);
        }

        public void CancelAllNotifications()
        {
            scheduled.Clear();
        }
    }
}
