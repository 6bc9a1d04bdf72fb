/*
 * Keeps the player's local mailbox. On load it builds one EmailData per mail from saved user data
 * merged with config, first seeding the user data from the config's initDatas when nothing is
 * saved. It then drops a mail that is no longer listed in initDatas. Later calls read the
 * in-memory emailDic or change one mail: each change updates the saved "main" entry and the
 * matching EmailData, saves, and posts LocalEmailReload so the list can refresh. OnLoadUserData
 * must run before the other methods, since it fills emailDic.
 */
using System.Collections.Generic;

using GameLib.NotificationCenter;

using UnityEngine;
public class LocalEmailDataHandler : DataHandler<LocalEmailDataHandler>
{
    /// <summary>
    /// Maps a mail id, as a string, to its EmailData; the keys match those under "main" in the user
    /// data.
    /// </summary>
    public Dictionary<string, EmailData> emailDic;
    protected override void OnInit()
    {
        // The config comes from this JSON file, and user data is stored in the database under the
        // localEmail table.
        _configRelativeURL = "localEmail.json";
        _tableName = "localEmail";
        _dataSaveType = DataSaveType.DB;
        emailDic = new Dictionary<string, EmailData>();
    }
    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }
    protected override void OnLoadUserData()
    {
        // Cleared first so a reload rebuilds the dictionary rather than adding duplicate keys,
        // which Add would reject.
        emailDic.Clear();
        // Config
        Dictionary<string, object> config = _config.dictionaryValue("config");
        // 初始化数据
        Dictionary<string, object> initDatas = _config.dictionaryValue("initDatas").deepCopy();
        // A deep copy, so seeding the user data below leaves the loaded config itself unchanged.
        Dictionary<string, object> main = initDatas.dictionaryValue("main");

        // First run: with no saved data, the copied initDatas becomes the user data and is saved
        // at once.
        if (_userData == null || _userData.Count == 0)
        {
            foreach (var item in main)
            {
                Dictionary<string, object> mail = item.Value.toDictionary();
                mail["time"] = NTPManger.Instance.time.toString();
                mail["isNew"] = true;
            }
            _userData = initDatas;
            SaveUserData();
        }


        Dictionary<string, object> emailInfo = _userData.dictionaryValue("main");

        // 普通本地邮件
        foreach (var item in emailInfo)
        {
            // The config entry with the same mail id, if any, is merged into the user entry before
            // the EmailData is built.
            Dictionary<string, object> datas = config.dictionaryValue(item.Key);
            Dictionary<string, object> data = item.Value.toDictionary();
            if (datas != null)
                data.addEntriesFromDictionary(datas);

            EmailData emailData = new EmailData();
            emailDic.Add(item.Key, emailData);
            emailData.ReloadData(data);
        }
        // 删除无效的本地email
        foreach (var item in emailDic)
        {
            // 检查问卷
            if (item.Value.mailType == MailType.Questionnaire)
            {
                bool m_isFillQuestionnaire = CheckQuestionnaire();

                if (m_isFillQuestionnaire == true)
                {
                    // The break is required because deleteEmail removes from emailDic while it is
                    // being enumerated, and continuing would throw; at most one mail is deleted
                    // per load.
                    deleteEmail(item.Value.mailId);
                    break;
                }
            }

            // A saved mail whose id is missing from initDatas' "main" is deleted.
            Dictionary<string, object> main_ = main.dictionaryValue(item.Value.mailId.toString());
            if (main_ == null)
            {
                deleteEmail(item.Value.mailId);
                break;
            }
        }
    }
    public Dictionary<string, EmailData> getEmailDatas()
    {
        return emailDic;
    }

    private bool CheckQuestionnaire()
    {
        bool m_isFillQuestionnaire = false;

        return m_isFillQuestionnaire;
    }
    /// <summary>
    /// 展示本地的邮件
    /// </summary>
    /// <returns></returns>
    public List<EmailData> getShowEmailList()
    {
        List<EmailData> emailData_List = emailDic.getValuesList();
        return emailData_List;
    }
    /// <summary>
    /// 检查本地的邮件,按时间排序，避免隐藏坑出现
    /// </summary>
    /// <returns></returns>
    public List<EmailData> getCheckEmailList()
    {
        List<EmailData> emailData_List = emailDic.getValuesList();
        // Ascending by time, so the earliest mail comes first.
        emailData_List.Sort((x, y) => x.time.CompareTo(y.time));
        return emailData_List;
    }
    /// <summary>
    /// 根据ID获取Mail
    /// </summary>
    /// <param name="emailId"></param>
    public EmailData getEmailData(int emailId)
    {
        // Returns null when no mail has this id.
        return emailDic.objectValue(emailId.toString(), null);
    }
    /// <summary>
    /// 删除email
    /// </summary>
    /// <param name="emailId"></param>
    public void deleteEmail(int emailId)
    {
        // The mail is removed from both the saved data and emailDic, so the two stay in step.
        Dictionary<string, object> main = _userData.dictionaryValue("main");
        main.Remove(emailId.toString());
        emailDic.Remove(emailId.toString());
        SaveUserData();
        // 界面返回的时候,刷新邮件列表
        NotificationCenter.Default.Post("LocalEmailReload");
    }
    public void updateNewStatus(int emailId)
    {
        Dictionary<string, object> main = _userData.dictionaryValue("main");
        Dictionary<string, object> userDic = main.dictionaryValue(emailId.toString());
        if (userDic != null)
        {
            // The saved entry and the in-memory EmailData are each updated only if present; the
            // notification is posted either way.
            userDic["isNew"] = false;
            SaveUserData();
        }
        EmailData emailData = emailDic.objectValue(emailId.toString(), null);
        if (emailData != null)
        {
            emailData.isNew = false;
        }
        // 界面返回的时候,刷新邮件列表
        NotificationCenter.Default.Post("LocalEmailReload");
    }

    public void updateGetRewardStatus(int emailId)
    {
        Dictionary<string, object> main = _userData.dictionaryValue("main");
        Dictionary<string, object> userDic = main.dictionaryValue(emailId.toString());
        if (userDic != null)
        {
            // rewardStatus true means a reward can still be claimed, as getRewardStatus reads it,
            // so false marks it as taken.
            userDic["rewardStatus"] = false;
            SaveUserData();
        }
        EmailData emailData = emailDic.objectValue(emailId.toString(), null);
        if (emailData != null)
        {
            emailData.rewardStatus = false;
        }
        // 界面返回的时候,刷新邮件列表
        NotificationCenter.Default.Post("LocalEmailReload");
    }
    /// <summary>
    /// 检查是否有本地新邮件通知
    /// </summary>
    /// <returns></returns>
    public bool checkLocalNewMail()
    {
        bool isNew = false;
        foreach (var item in emailDic)
        {
            // Stops at the first new mail; false when emailDic is empty.
            if (item.Value.isNew == true)
            {
                isNew = item.Value.isNew;
                break;
            }
        }

        return isNew;
    }

    public bool getRewardStatus()
    {
        bool canGetFlag = false;

        foreach (var item in emailDic.Values)
        {
            // True as soon as any mail still has a reward to claim.
            if (item.rewardStatus)
            {
                canGetFlag = true;
                break;
            }
        }

        return canGetFlag;
    }
}
