/*
 * Shows one mail in a popup and handles claiming and deleting it. OnInit hooks the buttons, the
 * reward list renderer and three notifications, then reload fills the view from the constructor's
 * EmailData: it marks new mail read, picks the status page, picks the layout page from mailPage by
 * mail type and applies the thanks-list, alliance and invite variants. Grab and delete only send
 * requests; their results return as GetMailReward, which plays the reward flight animation, and
 * MailDelete, which closes the window. For an invite whose sender is not cached, a lookup is sent
 * and PlayerSummaryResult later refreshes the avatar.
 */
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class EmailWindow : PopupWindow<EmailUI.EmailWindowNode>
{
    /// <summary>
    /// Package source built in the constructor from EmailBgUI and EmailUI; Dispose calls
    /// RemovePackage on it.
    /// </summary>
    BaseUISource _uiSource;

    EmailData _emailData;
    /// <summary>
    /// Names read from the nameList entry of extraData; set only in reload, and only for
    /// thanks-list mails.
    /// </summary>
    List<object> _nameList;

    /// <summary>
    /// Maps a mail type, compared with _emailData.mailType, to the emailType controller page to
    /// show. Two types share the Regular page. A type missing here leaves the title, content and
    /// layout unset, because reload does all of that inside its hasPage branch.
    /// </summary>
    private static Dictionary<int, string> mailPage = new Dictionary<int, string> {
        { 300002, Date },
        { 300004, Regular },
        { 300001, FbFans },
        { 300003, Thanks },
        { 300005, CdKeyThanks },
        { 300006, VipScore },
        { 200002, VipMiniCard },
        { 300008, InviteFriend },
        { 300009, InviteAlliance },
        { 300010, VipNormalReward },
        { 200001, VipBigCard },
        { 200003, Regular },
    };

    /// <summary>
    /// Page names of the EmailUI controllers, which must match the page names in the UI package.
    /// Delete belongs to the status controller rather than the layout, and GoldUrl replaces the
    /// gold icon URL in the reward animation.
    /// </summary>
    public const string Date = "date";
    public const string FbFans = "fbFans";
    public const string Regular = "regular";
    public const string Thanks = "thanks";
    public const string Delete = "delete";
    public const string CdKeyThanks = "cdKeyThanks";
    public const string VipScore = "vipScore";
    public const string VipMiniCard = "vipMiniCard"; //VIP小卡
    public const string InviteFriend = "inviteFriend"; //邀请邮件
    public const string InviteAlliance = "inviteAlliance"; //邀请邮件
    public const string VipNormalReward = "vipNormalReward";
    public const string VipBigCard = "vipBigCard"; //VIP大卡
    public const string GoldUrl = "ui://CommonUI/GoldIcon";

    /// <summary>
    /// Only stores the mail and the package settings; nothing is read from emailData until OnInit
    /// runs reload.
    /// </summary>
    public EmailWindow(EmailData emailData)
    {
        _uiSource = new BaseUISource(true, "EmailBgUI", "EmailUI");
        this.AddUISource(_uiSource);

        this.PackageName = "EmailUI";
        this.ResourceName = "EmailWindowNode";
        this._emailData = emailData;
    }

    protected override void OnInit()
    {
        base.OnInit();

        // The renderer is set before reload because reload assigns rewardList.numItems, which
        // renders each reward row through rewardRenderListItem.
        _mainNode.emailNode.deleteButton.onClick.Add(deleteButtonEvent);
        _mainNode.emailNode.grabButton.onClick.Add(grabButtonEvent);
        _mainNode.emailNode.closeButton.onClick.Add(CloseBtnEvent);
        _mainNode.emailNode.rewardList.itemRenderer = rewardRenderListItem;

        // Any MailDelete notification closes this window; the message is not compared with this
        // mail's id.
        NotificationCenter.Default.Register("MailDelete", this, (msg) =>
        {
            this.CloseBtnEvent();
        });

        NotificationCenter.Default.Register("GetMailReward", this, msg =>
        {
            var mailId = ObjectConvert.toInt(msg.Source, 0);
            // Ignores results for other mails and for thanks-list mails, whose status page reload
            // already fixes to Delete.
            if (mailId != this._emailData.mailId || _emailData.mailType == MailType.ThanksList)
                return;

            getMailRewardResults();
            SingletonData<NotificationManager>.Instance.ScheduleEmailRewardDidNotReceive();
        });

        NotificationCenter.Default.Register("PlayerSummaryResult", this,
            (msg) =>
            {
                // UserInfo must be a List<int> of player ids while an invite mail is open, since
                // playerIds is used below without a null check.
                var playerIds = msg.UserInfo as List<int>;
                if (_emailData == null)
                {
                    return;
                }
                var mailType = _emailData.mailType;
                if (mailType == MailType.InviteAlliance || mailType == MailType.InviteFriend)
                {
                    // Same userId lookup as in reload; 0 is used when extraData lacks the key.
                    int playerId = _emailData.extraData.intValue("userId", 0);
                    if (playerIds.Contains(playerId))
                    {
                        var emNode = _mainNode.emailNode;
                        var avatarNode = emNode.avatarNode as CommonUI.AvatarNode;
                        var playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(playerId);
                        avatarNode.Reload(playerData, false);
                    }
                }
            });

        // Runs after every handler is registered, so a reply to the player lookup sent from reload
        // has a handler waiting.
        reload();
    }

    public override void Dispose()
    {
        // Undoes the click handlers and notification registrations added in OnInit before
        // base.Dispose runs.
        var emNode = _mainNode.emailNode;
        emNode.deleteButton.onClick.Remove(deleteButtonEvent);
        emNode.closeButton.onClick.Remove(CloseBtnEvent);
        emNode.grabButton.onClick.Remove(grabButtonEvent);
        _uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister("MailDelete", this, null);
        NotificationCenter.Default.RemoveRegister("GetMailReward", this, null);
        NotificationCenter.Default.RemoveRegister("PlayerSummaryResult", this, null);
        base.Dispose();
    }

    /// <summary>
    /// Fills the view from _emailData in a fixed order: read flag, then reward list and status
    /// page, then layout page and type-specific content. Later steps overwrite earlier ones; for
    /// example, the Regular alliance branch replaces the plain title and content set just before
    /// it.
    /// </summary>
    void reload()
    {
        var emNode = _mainNode.emailNode;

        GList rewardList = emNode.rewardList;

        if (_emailData.isNew) //设置 邮件已读
        {
            // Marks the mail read on the server.
            DataHandler<EmailDataHandler>.Instance.webCheckMail(_emailData.mailId);
        }

        // The reward list is shown only while rewardStatus is true. With no rewards, or with
        // rewardStatus false, the status controller shows the Delete page. Otherwise numItems
        // renders one row per reward; three rewards, for example, render indexes 0 to 2 through
        // rewardRenderListItem.
        rewardList.visible = _emailData.rewardStatus;
        if (_emailData.rewardList.Count == 0 || _emailData.rewardStatus == false)
        {
            emNode.status.selectedPage = EmailWindow.Delete;
        }
        else
        {
            rewardList.numItems = _emailData.rewardList.Count;
        }

        int mailType = _emailData.mailType;
        string page;
        var hasPage = mailPage.TryGetValue(mailType, out page);
        if (hasPage)
        {
            emNode.emailType.selectedPage = page;
            if (mailType == MailType.ThanksList)
            {
                // Count is used below without a null check, so thanks-list mails need a nameList
                // entry.
                _nameList = _emailData.extraData.listValue("nameList");
                emNode.thanksListNode.contentLabel.text = _emailData.content;
                var sb = new StringBuilder();
                // Writes one @name line per entry plus five blank lines; for example, names A and
                // B give "@A\n@B\n" followed by five "\n", seven lines in all.
                for (int i = 0; i < _nameList.Count + 5; ++i)
                {
                    var str = i < _nameList.Count ? "@" + _nameList[i] + "\n" : "\n";
                    sb.Append(str);
                }
                emNode.thanksListNode.thanksListLabel.text = sb.ToString();
                // Thanks-list mails always end on the Delete page, overriding the reward state
                // chosen above.
                emNode.status.selectedPage = EmailWindow.Delete;
            }
            // Set for every mapped type; the alliance and invite branches below may overwrite or
            // add to these.
            emNode.mailTitle.text = _emailData.title;
            emNode.mailContent.mailContent.text = _emailData.content;

            if (mailType == MailType.Regular)
            {
                var allianceInfo = _emailData.extraData.dictionaryValue("allianceInfo");
                var name = _emailData.extraData.stringValue("allianceName");
                // Either field is enough to switch to the alliance layout. reloadAllianceInfo
                // reads allianceInfo again and skips its fields when it is absent.
                if (allianceInfo != null || name != null)
                {
                    reloadAllianceInfo();
                    if (name != null)
                    {
                        var authorName = _emailData.extraData.stringValue("authorName");
                        // Content and title are used as format strings with the alliance name as
                        // {0}, so a literal brace in them makes string.Format throw. The
                        // authorName from extraData replaces the one reloadAllianceInfo took from
                        // allianceInfo.
                        emNode.allianceAllMailContent.text = string.Format(_emailData.content, name);
                        emNode.mailTitle.text = string.Format(_emailData.title, name);
                        emNode.authorNameLabel.text = authorName;
                    }
                }
            }

            if (mailType == MailType.InviteAlliance)
            {
                var playerId = _emailData.extraData.intValue("userId", 0);
                // The invite node receives this window, the raw extraData and the mail id.
                emNode.emailInviteNode.reload(this, _emailData.extraData, _emailData.mailId);

                var avatarNode = emNode.avatarNode as CommonUI.AvatarNode;
                PlayerData playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(playerId);
                // When the sender is not cached, the avatar is first reloaded with null and
                // getPlayerInfo is sent; the PlayerSummaryResult handler reloads the avatar once
                // the data arrives.
                if (playerData == null)
                {
                    DataHandler<UserDataHandler>.Instance.getPlayerInfo(playerId); //查询玩家信息
                }
                avatarNode.Reload(playerData, false);

                // Alliance invites hide both the delete and grab buttons; friend invites keep
                // them.
                emNode.deleteButton.visible = false;
                emNode.grabButton.visible = false;
            }
            else if (mailType == MailType.InviteFriend)
            {
                // Same avatar flow as the alliance invite, without the invite node and with the
                // buttons left visible.
                var playerId = _emailData.extraData.intValue("userId", 0);
                var avatarNode = emNode.avatarNode as CommonUI.AvatarNode;
                PlayerData playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(playerId);
                if (playerData == null)
                {
                    DataHandler<UserDataHandler>.Instance.getPlayerInfo(playerId); //查询玩家信息
                }
                avatarNode.Reload(playerData, false);
            }
        }
    }

    void grabButtonEvent()
    {
        // Only sends the claim request; the window updates when the matching GetMailReward
        // notification arrives.
        DataHandler<EmailDataHandler>.Instance.webGetMailReward(_emailData.mailId);
    }

    void deleteButtonEvent()
    {
        // Only sends the delete request; the window closes on the MailDelete notification.
        DataHandler<EmailDataHandler>.Instance.webDelMail(_emailData.mailId);
    }

    /// <summary>
    /// Runs after a successful claim. It switches the status page to Delete and plays a flight
    /// animation for each dollar or gold reward; other reward keys get no animation. Resource id 2
    /// goes with resourceDollar and 1 with resourceGold, and these are the ids setRewardAnimation
    /// looks up.
    /// </summary>
    void getMailRewardResults()
    {
        _mainNode.emailNode.status.selectedPage = EmailWindow.Delete;

        foreach (ObjectKeyCount reward in _emailData.rewardList)
        {
            if (reward.Key == "resourceDollar")
            {
                setRewardAnimation(2, EducationUI.EducationNode.educationNode.statusNode.DollarNode, EducationUI.EducationNode.dollarPos);
            }
            else if (reward.Key == "resourceGold")
            {
                setRewardAnimation(1, EducationUI.EducationNode.educationNode.statusNode.GoldNode, EducationUI.EducationNode.coinPos);
            }
        }
    }

    /// <summary>
    /// Creates a temporary ResourceNode on this window at pos, using the pivot of the target status
    /// node, and asks the education node to animate from the reward list centre toward pos. The
    /// returned duration drives a sequence that disposes the temporary node afterwards.
    /// </summary>
    void setRewardAnimation(int resourcesId, CommonUI.ResourceNode resourceNode, Vector2 pos)
    {
        var emNode = _mainNode.emailNode;

        GList rewardList = emNode.rewardList;
        var resNode = CommonUI.ResourceNode.CreateInstance();
        var resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(resourcesId);
        AddChild(resNode);
        // Gold uses GoldUrl instead of its cached URL. Other ids need GetCacheData to return data,
        // because Url is read from it.
        resNode.resourceIcon.url = resourcesId == 1 ? GoldUrl : resourceData.Url;
        resNode.ResourceData = resourceData;
        resNode.SetPivot(resourceNode.pivotX, resourceNode.pivotY, resourceNode.pivotAsAnchor);
        resNode.xy = pos;
        resNode.visible = true;
        // Centre of the reward list in its own coordinates, converted into this window's space; a
        // 400 by 120 list, for example, gives (200, 60) before TransformPoint.
        var sourcePos = new Vector2(rewardList.actualWidth / 2, rewardList.actualHeight / 2);
        var targetPos = rewardList.TransformPoint(sourcePos, this);
        var objConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", resourcesId);
        // The returned value is used only as the wait before resNode is disposed.
        var delayTime = EducationUI.EducationNode.educationNode.TradeRewardAnimation(targetPos, pos, objConfig, 10);

        var sequence = this.CreateSequence();
        sequence.AppendInterval(delayTime);
        sequence.OnComplete(() =>
        {
            resNode.Dispose();
        });
    }

    void rewardRenderListItem(int index, GObject obj)
    {
        var node = obj as EducationUI.LevelRewardNode;

        // The index ranges over the count that reload assigned to rewardList.numItems.
        node.reload(_emailData.rewardList.objectValue<ObjectKeyCount>(index), true ,false);
    }

    public override void CloseBtnEvent()
    {
        // When the PlayHousekeeperAnime flag is set, this posts postmanTrigger once and clears the
        // flag, so later closes skip it.
        if (Common.BoolFromUserDefaults("PlayHousekeeperAnime"))
        {
            NotificationCenter.Default.Post("postmanTrigger");
            Common.SetBoolToUserDefaults(false, "PlayHousekeeperAnime");
        }

        base.CloseBtnEvent();
    }

    /// <summary>
    /// Switches to the alliance layout and shows the plain content. The icon, alliance name and
    /// author come from allianceInfo only when it exists.
    /// </summary>
    void reloadAllianceInfo()
    {
        var allianceInfo = _emailData.extraData.dictionaryValue("allianceInfo");
        
        var emNode = _mainNode.emailNode;
        emNode.emailType.selectedPage = "alliance";
        emNode.allianceAllMailContent.text = _emailData.content;
        if (allianceInfo != null)
        {
            // The file name embeds the symbol number: symbol 3 gives AllianceIcon3.png and a
            // missing symbol gives AllianceIcon0.png. FileUtils then resolves the name to a full
            // path.
            var iconUrl = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", allianceInfo.intValue<string, object>("symbol", 0)));
            emNode.allianceIcon.icon = iconUrl;
            emNode.allianceNameLabel.text = allianceInfo.stringValue("name");
            emNode.authorNameLabel.text = allianceInfo.stringValue("authorName");
        }
    }
}
