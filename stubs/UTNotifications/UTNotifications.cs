// Stand-in for UTNotifications (push and local notifications for Unity). The device shows nothing:
// scheduled local notifications are kept in a list, and no push registration id arrives, as no push
// service is reached.
using System;
using System.Collections.Generic;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public readonly string title;
        public readonly string text;
        public readonly int id;

        public ReceivedNotification(string title, string text, int id)
        {
            this.title = title;
            this.text = text;
            this.id = id;
        }
    }

    /// <summary>A local notification waiting for its time.</summary>
    public class ScheduledNotification
    {
        public readonly DateTime triggerTime;
        public readonly string title;
        public readonly string text;
        public readonly int id;

        public ScheduledNotification(DateTime triggerTime, string title, string text, int id)
        {
            this.triggerTime = triggerTime;
            this.title = title;
            this.text = text;
            this.id = id;
        }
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

        public readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();
        public int Badge { get; private set; }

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

        public void SetBadge(int bandgeNumber)
        {
            Badge = bandgeNumber;
        }

        /// <summary>A notification with the id of a waiting one takes its place.</summary>
        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
        {
            if (!NotificationsEnabled()) return;
            CancelNotification(id);
            scheduled.Add(new ScheduledNotification(DateTime.Now.AddSeconds(triggerInSeconds), title, text, id));
        }

        public void CancelNotification(int id)
        {
            scheduled.RemoveAll(n => n.id == id);
        }

        public void CancelAllNotifications()
        {
            scheduled.Clear();
        }
    }
}
