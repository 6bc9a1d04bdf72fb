/*
 * Keeps the player's mail in memory, keyed by mail id as a string, and talks to the Mail
 * web-socket module to check, read, claim, delete and fetch mail. Requests carry the mail id as a
 * parameter, and each handler reads it back from the request, updates the dictionary and posts a
 * notification for the UI. Failed responses post nothing. webCheckMailBox loads the whole response
 * through addMailData, which also posts MailReload.
 */
using System.Collections.Generic;
using GameHTTP;
using Proyecto26;
using UnityEngine;
using Wanderer;

public class EmailDataHandler : DataHandler<EmailDataHandler>
{
    /// <summary>
    /// Keyed by the mail id string; int ids are converted with ToString for lookups.
    /// </summary>
    private Dictionary<string, EmailData> _emailDic;

    public const string WebSocketModuleMail = "Mail";
    public const string WebSocketActionGetMailReward = "getMailReward";
    public const string WebSocketActionCheckMail = "checkMail";
    public const string WebSocketActionDelMail = "delMail";
    public const string WebSocketActionSendBetaReward = "sendBetaReward";
    public const string WebSocketActionCheckMailBox = "checkMailBox";
    /// <summary>
    /// MailReload has the same value as the literal string the methods below post.
    /// </summary>
    public const string MailReload = "MailReload";
    public const string LocalEmailReload = "LocalEmailReload";

    public EmailDataHandler()
    {
    }

    protected override void OnInit()
    {
        _tableName = "email";

        _emailDic = new Dictionary<string, EmailData>();
    }

    public List<EmailData> getShowEmailList()
    {
        return _emailDic.getValuesList();
    }

    public EmailData getEmailData(int emailId)
    {
        return _emailDic.objectValue(emailId.ToString(), null);
    }


    /// <summary>
    /// Clears the new flag, and posts MailReload even when the id is unknown.
    /// </summary>
    public void updateNewStatus(int emailId)
    {
        EmailData emailData = _emailDic.objectValue(emailId.ToString(), null);
        if (emailData != null)
        {
            emailData.isNew = false;
        }
        GameLib.NotificationCenter.NotificationCenter.Default.Post("MailReload");
    }


    /// <summary>
    /// True as soon as any mail has rewardStatus set; false for an empty box.
    /// </summary>
    public bool getRewardStatus()
    {
        bool isReward = false;
        foreach (var emailData in _emailDic.Values)
        {
            if (emailData.rewardStatus)
            {
                isReward = true;
                break;
            }
        }
        return isReward;
    }


    /// <summary>
    /// Clears the reward flag, and posts MailReload even when the id is unknown.
    /// </summary>
    public void updateRewardStatus(int emailId)
    {
        EmailData emailData = _emailDic.objectValue(emailId.ToString(), null);
        if (emailData != null) {
            emailData.rewardStatus = false;
        }
        GameLib.NotificationCenter.NotificationCenter.Default.Post("MailReload");
    }


    /// <summary>
    /// Returns the live dictionary, so changes made by callers alter the cache.
    /// </summary>
    public Dictionary<string, EmailData> getEmailDatas()
    {
        return _emailDic;
    }

    /// <summary>
    /// Same early-exit scan as getRewardStatus, but over the isNew flag.
    /// </summary>
    public bool checkNewMail()
    {
        bool hashEmail = false;
        foreach (var kvp in _emailDic)
        {
            if (kvp.Value.isNew)
            {
                hashEmail = kvp.Value.isNew;
                break;
            }
        }
        return hashEmail;
    }

    /// <summary>
    /// Each key is a mail id and each value holds its fields. An existing entry is replaced by a
    /// new EmailData rather than refreshed, other entries are kept, and an empty input posts
    /// nothing.
    /// </summary>
    public void addMailData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }

        foreach (var kvp in data)
        {
            EmailData emailData = new EmailData();
            emailData.ReloadData(kvp.Value.toDictionary());
            _emailDic[kvp.Key] = emailData;
            if (emailData.isNew)
            {
                Common.Log("获得新邮件");
            }
        }
        GameLib.NotificationCenter.NotificationCenter.Default.Post("MailReload");
    }


    public void webCheckMail(int mailId)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleMail, WebSocketActionCheckMail, webHandlerCheckMail);
        request.SetParams("mailId", mailId);
        request.RequestStart();
    }

    void webHandlerCheckMail(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode != ServerErrorCode.NO_ERROR)
        {
            return;
        }
        // The id is read back from the request parameters, because the response data is not used.
        var id = request.Params.stringValue("mailId");
        updateNewStatus(id.toInt());
        GameLib.NotificationCenter.NotificationCenter.Default.Post("CheckMail");
    }


    public void webGetMailReward(int mailId)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleMail, WebSocketActionGetMailReward, webHandlerGetMailReward);
        request.SetParams("mailId", mailId);
        request.RequestStart();
    }

    void webHandlerGetMailReward(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> responseData = response.Data.toDictionary();
            Dictionary<string, object> changeObject = responseData.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            // On success the server's changeObject is applied first, then the mail's reward flag
            // is cleared and GetMailReward is posted with the id.
            int mailId = request.Params.intValue("mailId");
            updateRewardStatus(mailId);

            GameLib.NotificationCenter.NotificationCenter.Default.Post("GetMailReward", mailId);
        }
    }


    public void webDelMail(int mailId)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleMail, WebSocketActionDelMail, webHandlerDelMail);
        request.SetParams("mailId", mailId);
        request.RequestStart();
    }

    void webHandlerDelMail(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            // The string form of the id matches the dictionary key; MailReload and MailDelete are
            // posted only when the id is present in the parameters.
            string mailId = request.Params.stringValue("mailId");
			if (mailId != null) {
                _emailDic.Remove(mailId);
                GameLib.NotificationCenter.NotificationCenter.Default.Post("MailReload");
                GameLib.NotificationCenter.NotificationCenter.Default.Post("MailDelete");
            }
        }
    }


    public void webSendBetaReward()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleMail, WebSocketActionSendBetaReward, webHandlerSendBetaReward);
        request.RequestStart();
    }

    /// <summary>
    /// Success and failure are handled the same way: nothing changes locally.
    /// </summary>
    void webHandlerSendBetaReward(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode != ServerErrorCode.NO_ERROR)
        {
            return;
        }
    }


    public void webCheckMailBox(bool chrysanthemumTurn = true)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleMail, WebSocketActionCheckMailBox, webHandlerCheckBoxMailBox);
        // Chooses the activity indicator shown while waiting; pass false for a silent check.
        request.IndicatorType = chrysanthemumTurn ? ActivityIndicatorType.Chrysanthemum : ActivityIndicatorType.None;
        request.RequestStart();
    }

    void webHandlerCheckBoxMailBox(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode != ServerErrorCode.NO_ERROR)
        {
            return;
        }
        Dictionary<string, object> responseData = response.Data.toDictionary();
        // The whole response data is treated as the mail dictionary, so every top-level key
        // becomes a mail id.
        addMailData(responseData);

        GameLib.NotificationCenter.NotificationCenter.Default.Post("CheckMailBox");
    }
}
