/*
 * Connects the UTNotifications plugin to game state. Awake subscribes to the plugin's
 * registration, click and receive events, and when notifications are allowed it initializes the
 * plugin and cancels everything pending. A clicked notification or a push registration id that
 * arrives before login is held in a field, and HandleLogin replays it once UserDataHandler reports
 * login finished. The Schedule methods cancel a local notification by id; only the speed-up one
 * schedules it again. A successful token bind to the server is remembered per user in user
 * defaults.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameHTTP;

public sealed class NotificationManager:SingletonData<NotificationManager>
{
    public const string WebSocketModulePush = "Push";
    public const string WebSocketActionBindPushToken = "bindPushToken";

    /// <summary>
    /// Prefix of the per-user flag key built by HasRegisterRemoteNotificationKey.
    /// </summary>
    const string RegisterRemoteNotificationKey = "RegisterRemoteNotificationKey";

    const int LocalNotificationLoginTime = 60 * 60 * 8;
    const int LocalNotificationEmailRewardDidNotReceiveTime = 60;
    const int RegisterMantoId = 5;

    #region Receive notification
    /// <summary>
    /// The pending click waits here until a finished login lets HandleClickNotification run it.
    /// _registrationId likewise holds a push id received before login.
    /// </summary>
    UTNotifications.ReceivedNotification _clickedNotification;
    string _registrationId;
    #endregion

    public void HandleLogin()
    {
        // When notifications are disallowed, nothing is rescheduled or replayed. Otherwise the
        // stored registration id is cleared after one attempt, even if
        // OnDidRegisterForRemoteNotification returns early.
        if(!GetNotificationsAllowed())
        {
            return;
        }

        OnDidRegisterLocalNotification();

        HandleClickNotification();
        if(_registrationId != null)
        {
            OnDidRegisterForRemoteNotification(_registrationId);
            _registrationId = null;
        }
    }

    public void HandleClickNotification()
    {
        // Needs both a pending notification and a finished login. Before login the notification
        // stays stored for HandleLogin, and it is cleared only after PopupManager has its id.
        if(_clickedNotification == null)
        {
            return;
        }

        if(!UserDataHandler.Instance.FinishLogin)
        {
            return;
        }
        ReceiveNotification(_clickedNotification);
        PopupManager.Instance.AddNotificationId(_clickedNotification.id);
        PopupManager.Instance.TriggerPopupOption(true);
        _clickedNotification = null;
    }

    public void ShowRegisterWhenMantoUnlock(MantoData mantoData)
    {
        // Only the Manto whose id equals RegisterMantoId triggers the alert.
        if(mantoData.id != RegisterMantoId)
        {
            return;
        }

        ShowRegisterAlertNode("RegisterNotificationWhenMantoUnlockDesc");
    }

    public void ScheduleLogin()
    {
        // The literal ids match UTNotificationId: 1 Login, 2 MantoUnlock, 5 TicketRecover, 6
        // CowboySkillCDRecover, 8 EmailRewardDidNotReceive, 9 FuseComplete. These methods only
        // cancel.
        CancelNotification(1);
    }

    public void ScheduleMantoUnlock()
    {
        Debug.Log("ScheduleMantoUnlock");
        CancelNotification(2);
    }



    public void ScheduleTicketRecover()
    {
        Debug.Log("ScheduleTicketRecover");
        CancelNotification(5);
    }

    public void ScheduleFuseComplete()
    {
        Debug.Log("ScheduleFuseComplete");
        CancelNotification(9);
    }

    public void ScheduleSpeedUpPropsComplete()
    {
        Debug.Log("ScheduleSpeedUpPropsComplete");
        CancelNotification(UTNotificationId.SpeedUpProps);

        // Remaining time is the last prop recovery time minus the NTP clock. For example, 1500 -
        // 1200 = 300 is scheduled 300 units ahead. Zero or less leaves the notification cancelled.
        var time = SpeedUpPropsDataHandler.Instance.GetLastPropRecoverTime() - NTPManger.Instance.time;
        if(time <= 0)
        {
            return;
        }

        Debug.Log("ScheduleSpeedUpPropsComplete remainTime " + time);
        CreateScheduledNotifications(time, string.Empty, "RegisterNotificationWhenAllSpeedUpPropsCompleteDesc", UTNotificationId.SpeedUpProps);
    }

    public void SchedulCowboySkillCDRecover()
    {
        Debug.Log("SchedulCowboySkillCDRecover");
        CancelNotification(6);
    }

    public void judgmentEmailRewardDidNotReceive()
    {
        // Requires a finished login and both email lists loaded. ScheduleEmailRewardDidNotReceive
        // itself has no such guard.
        if(!UserDataHandler.Instance.FinishLogin)
        {
            return;
        }

        if(EmailDataHandler.Instance.getEmailDatas() == null)
        {
            return;
        }
        if(LocalEmailDataHandler.Instance.getEmailDatas() == null)
        {
            return;
        }
        ScheduleEmailRewardDidNotReceive();
    }

    public void ScheduleEmailRewardDidNotReceive()
    {
        Debug.Log("ScheduleEmailReward");
        CancelNotification(8);
    }

    public void ReceiveNotification(UTNotifications.ReceivedNotification notification)
    {
        Debug.Log("ReceiveNotification : " + notification.id);

        // The ids are tested independently but are distinct, so at most one branch runs.
        // MantoUnlock and the push ids from 1001 up match none and are only logged.
        if(notification.id == UTNotificationId.Login)
        {
            ScheduleLogin();
        }

        if(notification.id == UTNotificationId.TicketRecover)
        {
            ScheduleTicketRecover();
        }

        if(notification.id == UTNotificationId.CowboySkillCDRecover)
        {
            SchedulCowboySkillCDRecover();
        }

        if(notification.id == UTNotificationId.EmailRewardDidNotReceive)
        {
            ScheduleEmailRewardDidNotReceive();
        }

        if(notification.id == UTNotificationId.FuseComplete)
        {
            ScheduleFuseComplete();
        }

        if(notification.id == UTNotificationId.SpeedUpProps)
        {
            ScheduleSpeedUpPropsComplete();
        }
    }

    // 注册后，通知初始化
    // 需要登录的
    public void OnDidRegisterLocalNotification()
    {
        // The login notification is handled every time; the rest run only after login has
        // finished.
        ScheduleLogin();
        if(UserDataHandler.Instance.FinishLogin)
        {
            ScheduleMantoUnlock();

            ScheduleTicketRecover();

            SchedulCowboySkillCDRecover();

            ScheduleEmailRewardDidNotReceive();

            ScheduleFuseComplete();

            ScheduleSpeedUpPropsComplete();
        }
    }

    public bool ShowRegisterAlertNode(string content = null)
    {
        return true;
    }

    #region Notification callback
    protected override void OnInit()
    {
    }
    #endregion

    public void Awake()
    {
        // The events are subscribed whether or not notifications are allowed. Only initialization
        // and the cancel-all depend on permission.
        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;
        _manager.OnSendRegistrationId += SendRegistrationId;
        _manager.OnNotificationClicked += OnNotificationClicked;
        _manager.OnNotificationsReceived += OnNotificationsReceived;

        if(GetNotificationsAllowed())
        {
            Initialize();
            CancelAllNotifications();
        }
    }

    void Initialize()
    {
        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;

        bool isInitialized = _manager.Initialize(true, 0, false);

        Debug.Log("UTNotifications Initialize: " + isInitialized);

        bool areNotificationsEnabled = _manager.NotificationsEnabled();
        Debug.Log("UTNotifications enabled: " + areNotificationsEnabled);

        // The badge is reset only when Initialize reports success. The enabled flag is logged but
        // not acted on.
        if(isInitialized)
        {
            SetBadge(0);
        }
    }

    void SetBadge(int count)
    {
        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;
        _manager.SetBadge(count);
    }

    public bool GetNotificationsAllowed()
    {
        return UTNotifications.Manager.Instance.NotificationsAllowed();
    }

    void SendRegistrationId(string providerName, string registrationId)
    {
        // The identifier is computed only for the log line. Local schedules are refreshed first,
        // then the token is bound now if login finished, or kept for HandleLogin otherwise.
        var ident = ModuleManager.GenerateGlobalUniqueIdentifier();
        UnityEngine.Debug.Log("Identifier " + ident + " providerName " + providerName + " registrationId " + registrationId);

        // register
        OnDidRegisterLocalNotification();

        Debug.Log("login status: " + UserDataHandler.Instance.FinishLogin);
        if(UserDataHandler.Instance.FinishLogin)
        {
            OnDidRegisterForRemoteNotification(registrationId);
        }
        else
        {
            _registrationId = registrationId;
        }
    }

    void OnNotificationClicked(UTNotifications.ReceivedNotification notification)
    {
        // Stored before handling, so a click that arrives before login survives until HandleLogin.
        _clickedNotification = notification;
        Debug.Log("Click Notification id: " + _clickedNotification.id);
        HandleClickNotification();
    }

    void OnNotificationsReceived(IList<UTNotifications.ReceivedNotification> receivedNotifications)
    {
        // Only the first notification of a batch is processed, and an empty batch is ignored.
        if(receivedNotifications.Count > 0)
        {
            UTNotifications.ReceivedNotification notification = receivedNotifications[0];
            Debug.Log("OnNotificationsReceived id: " + notification.id);
            ReceiveNotification(notification);
        }
    }

    public void UnregistersNotification()
    {
        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;
        _manager.SetNotificationsEnabled(false);

        Common.RemoveObjectFromUserDefaults(RegisterRemoteNotificationKey);
    }

    public void CancelAllNotifications()
    {
        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;
        // Unlike CancelNotification, this skips the permission check and also clears the badge.
        _manager.CancelAllNotifications();
        SetBadge(0);
        Debug.Log("CancelAllNotifications");
    }

    public void CancelNotification(int id)
    {
        // Does nothing when the OS disallows notifications.
        if(!GetNotificationsAllowed())
        {
            return;
        }

        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;
        _manager.CancelNotification(id);
    }

    void RegisterNotifications()
    {
        Initialize();
    }

    public void CreateScheduledNotifications(int time, string title, string text, int id)
    {
        Debug.Log("CreateScheduledNotifications in time: " + time);

        if(!GetNotificationsAllowed())
        {
            return;
        }

        // The title argument is overwritten with the localized AppName. text is a localization key
        // resolved here.
        title = Common.LocalizedStringForKey("AppName", true);

        Debug.Log("Manager.Instance.ScheduleNotification in time: " + time);

        UTNotifications.Manager _manager = UTNotifications.Manager.Instance;
        _manager.ScheduleNotification(time, title, Common.LocalizedStringForKey(text, false), id);
    }

    public void OnDidRegisterForRemoteNotification(string token)
    {
        // Requires a non-empty token and a non-zero userId. A token that arrives before the user
        // id is set is dropped with a warning.
        if(string.IsNullOrEmpty(token))
        {
            Debug.LogWarning("OnDidRegisterForRemoteNotification token is null");
            return;
        }

        int userId = UserDataHandler.Instance.GameUserData.userId;
        if(userId == 0)
        {
            Debug.LogWarning("OnDidRegisterForRemoteNotification userId is null");
            return;
        }

        var request = WebSocketRequest.CreateRequest(WebSocketModulePush, WebSocketActionBindPushToken, BindPushTokenHander);
        // Sent as module Push, action bindPushToken, with no activity indicator.
        // BindPushTokenHander records the result.
        request.IndicatorType = ActivityIndicatorType.None;
        request.SetParams("token", token);
        request.RequestStart();
    }

    public void BindPushTokenHander(HTTPRequest request, HTTPMessage response)
    {
        // Only ErrorCode.None sets the flag. On failure it stays unset, so
        // HasRegisterRemoteNotification keeps returning false.
        if(response.ErrorCode == ErrorCode.None)
        {
            Common.SetBoolToUserDefaults(true, HasRegisterRemoteNotificationKey());
        }
    }

    // 已经注册
    public bool HasRegisterNotification()
    {
        // True only while the OS allows notifications and this user's earlier bind succeeded.
        return GetNotificationsAllowed() && HasRegisterRemoteNotification();
    }

    // 是否远程推送版，已经注册
    public bool HasRegisterRemoteNotification()
    {
        return Common.BoolFromUserDefaults(HasRegisterRemoteNotificationKey());
    }

    public string HasRegisterRemoteNotificationKey()
    {
        // The key is per user: userId 42 gives "RegisterRemoteNotificationKey+42", so each account
        // on a device reads its own flag.
        var key = string.Format("{0}+{1}", RegisterRemoteNotificationKey, UserDataHandler.Instance.GameUserData.userId);
        return key;
    }
}
