/*
 * Receives websocket push messages. It drops any message with a null Answer, Module, Action or
 * Data, and any message whose Answer was already seen. The rest are routed by module and action to
 * the matching data handler, and ReceiveMessage is then posted with the module name. The
 * seen-answer list is emptied by a repeating timer and by CleanCacheData, so duplicates are caught
 * only since the last clear. A MessageData tree, loaded from the DB table "message", records view
 * markers per key and optional child key; AddViewMessage and ViewMessage change those markers and
 * save after every change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using GameLib.NotificationCenter;
using Proto;

/// <summary>
/// 走马灯消息数据管理器
/// </summary>
internal sealed class MessageDataHandler : DataHandler<MessageDataHandler>
{
    public const string MessageModuleFriend = "FriendMessage";
    public const string MessageActionAddFriend = "addFriend";
    public const string MessageActionConfirmFriend = "confirmFriend";
    public const string MessageActionDeleteFriend = "deleteFriend";
    public const string MessageActionCancelRequest = "cancelRequest";
    public const string MessageActionDonateRequest = "donateRequest";
    public const string MessageModuleMail = "MailMessage";
    public const string MessageActionPushMail = "pushMail";
    public const string MessageModuleSystem = "SystemMessage";
    public const string MessageActionMaintenanceNotice = "maintenanceNotice";
    public const string MessageModuleChampion = "CupRankMessage";
    public const string MessageActionChampionBeaten = "cupRankBeaten";
    public const string MessageModuleLeague = "LeagueMessage";
    public const string MessageActionLeagueBeaten = "leagueBeaten";
    public const string MessageModuleAlliance = "AllianceMessage";
    public const string MessageActionAllianceJoin = "join";
    public const string MessageActionAllianceModifySettings = "modifySettings";
    public const string MessageActionAllianceQuit = "quit";
    public const string MessageActionAllianceManagerRole = "managerRole";
    public const string MessageActionAllianceApplication = "application";
    public const string MessageActionAllianceStartTrade = "startTrade";
    public const string MessageActionAllianceDonateTrade = "donateTrade";
    public const string MessageActionAllianceKickMember = "kickMember";
    public const string MessageActionAllianceConfirmApplication = "confirmApplication";
    public const string MessageModuleInviteFriends= "InviteFriendsMessage";
    public const string MessageModuleInviteFriendsUpdate = "update";

    public const string AnimationModuleUnlockComplex = "UnlockComplex";
    public const string AnimationActionUnlockJunior = "Junior";
    public const string AnimationActionUnlockSenior = "Senior";
    public const string AnimationActionUnlockMaster = "Master";
    public const string AnimationModuleSuperTradeDisappear = "SuperTradeDisappear";

    /// <summary>
    /// Root of the marker tree. It is rebuilt from _userData on every user data load.
    /// </summary>
    private MessageData _messageData;

    /// <summary>
    /// Answer ids already handled. Contains on a List is a linear scan.
    /// </summary>
    private List<string> _messageAnswerList;

    public MessageDataHandler()
        : base()
    {

    }

    /// <summary>
    /// The finalizer unregisters the CleanMessage callback from the timer manager.
    /// </summary>
    ~MessageDataHandler()
    {
        SingletonData<TimerManager>.Instance.Remove(CleanMessage);
    }

    protected override void OnInit()
    {
        _dataSaveType = DataSaveType.DB;
        _tableName = "message";
        _messageAnswerList = new List<string>();
        // User data is loaded during init, which also starts the clearing timer.
        LoadUserData();
    }

    public override void CleanCacheData()
    {
        base.CleanCacheData();
        // Also empties the seen-answer list, so a repeated message that arrives afterwards is
        // processed again.
        CleanMessage(null);
    }

    protected override void OnLoadUserData()
    {
		// Removed before adding, so repeated loads never leave two CleanMessage registrations.
		SingletonData<TimerManager>.Instance.Remove(CleanMessage);
		SingletonData<TimerManager>.Instance.Add(10 * 60, 0, CleanMessage);

		_messageData = new MessageData();
		_messageData.ReloadData(_userData);
	}

	private void CleanMessage(object param)
	{
		_messageAnswerList.Clear();
	}

    public void ReceiveMessage(GameHTTP.WebSocketMessage message)
    {
        // A message missing any of these fields is dropped silently, with no notification.
        if (message.Answer == null || message.Module == null || message.Action == null || message.Data == null)
        {
            return;
        }

        if (_messageAnswerList.Contains(message.Answer))
        {
            return;
        }
        // The answer is recorded before dispatch, even when no branch below matches its module or
        // action.
        _messageAnswerList.Add(message.Answer);
        
        // An unmatched module or action reaches no handler, but ReceiveMessage is still posted at
        // the end.
        if (message.Module == MessageModuleFriend)
        {
            // 朋友相关
            if (message.Action == MessageActionAddFriend)
            {
                FriendDataHandler.Instance.AddFriendMessage(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionConfirmFriend)
            {
                FriendDataHandler.Instance.ConfirmFriendMessage(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionDeleteFriend)
            {
                FriendDataHandler.Instance.DeleteFriendMessage(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionCancelRequest)
            {
                FriendDataHandler.Instance.CancelRequestMessage(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionDonateRequest)
            {
                FriendDataHandler.Instance.DonateRequestMessage(ObjectConvert.toDictionary(message.Data));
            }
        }
        else if (message.Module == MessageModuleMail)
        {
            // 邮件相关
            if (message.Action == MessageActionPushMail)
            {
                EmailDataHandler.Instance.addMailData(ObjectConvert.toDictionary(message.Data));
                // New mail also plays a sound, queues the email reward popup and triggers the
                // popup queue.
                GameSoundManager.playSFX(CommonDefine.NewMailSFX);
                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.EmailRewardNode);
                SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
            }
        }
        else if (message.Module.Equals(MessageModuleSystem))
        {
            if (message.Action.Equals(MessageActionMaintenanceNotice))
            {
                ServerManager.Instance.ReloadServerStatus(ObjectConvert.toDictionary(message.Data));
            }
        }
        else if (message.Module == MessageModuleChampion)
        {
            if (message.Action == MessageActionChampionBeaten)
            {
                CupRankDataHandler.Instance.beatenMessage(ObjectConvert.toDictionary(message.Data));
            }
        }
        else if (message.Module == MessageModuleLeague)
        {
            if (message.Action == MessageActionLeagueBeaten)
            {
                LeagueDataHandler.Instance.beatenMessage(ObjectConvert.toDictionary(message.Data));
            }
        }
        else if (message.Module == MessageModuleAlliance)
        {
            if (message.Action == MessageActionAllianceJoin)
            {
                AllianceDataHandler.Instance.MessageActionAllianceJoin(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceModifySettings)
            {
                AllianceDataHandler.Instance.MessageActionAllianceModifySettings(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceQuit)
            {
                AllianceDataHandler.Instance.MessageActionAllianceQuit(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceManagerRole)
            {
                AllianceDataHandler.Instance.MessageActionAllianceManagerRole(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceApplication)
            {
                AllianceDataHandler.Instance.MessageActionAllianceApplication(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceStartTrade)
            {
                AllianceDataHandler.Instance.MessageActionAllianceStartTrade(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceDonateTrade)
            {
                AllianceDataHandler.Instance.MessageActionAllianceDonateTrade(ObjectConvert.toDictionary(message.Data));
            }
            else if (message.Action == MessageActionAllianceKickMember)
            {
                AllianceDataHandler.Instance.MessageActionAllianceKickMember(ObjectConvert.toDictionary(message.Data));
            }
            else if(message.Action == MessageActionAllianceConfirmApplication)
            {
                AllianceDataHandler.Instance.MessageActionAllianceConfirmApplication(ObjectConvert.toDictionary(message.Data));
            }
        }
        else if (message.Module == MessageModuleInviteFriends)
        {
            // The action is compared against MessageModuleInviteFriendsUpdate, whose value is
            // "update".
            if (message.Action == MessageModuleInviteFriendsUpdate)
            {
                InviteFriendsDataHandler.Instance.beatenMessage(ObjectConvert.toDictionary(message.Data));
            }
        }
        // Posted for every message that passes the null and duplicate checks. The payload is the
        // module name.
        NotificationCenter.Default.Post(MessageNotification.ReceiveMessage, null, message.Module);
    }

    public MessageData GetMessageData(string key, string childKey = null)
    {
        // Two-level lookup: first by key, then by childKey when one is given.
        MessageData data = _messageData.GetMessageData(key);
        if (childKey != null)
        {
            data = data.GetMessageData(childKey);
        }
        return data;
    }

    public void AddViewMessage(string key, string childKey = null)
    {
        MessageData data = GetMessageData(key, childKey);
        // The marker is added only when it is absent, but the save and the notification happen in
        // either case.
        if (!data.has)
        {
            data.AddViewMessage();
        }
        SaveUserData();
        NotificationCenter.Default.Post(MessageNotification.AddViewMessage, null, data);
    }

    public void ViewMessage(string key, string childKey = null)
    {
        MessageData data = GetMessageData(key, childKey);
        if (data.has)
        {
            // 清除消息
            data.ViewMessage();
        }
        // The node at key is fetched again after the change. When childKey is null, this is the
        // same lookup as above.
        MessageData parent = GetMessageData(key, null);
        parent.GetViewData();

        SaveUserData();
        NotificationCenter.Default.Post(MessageNotification.ViewMessage, null, data);
    }
}
