/*
 * Shows a welcome mail offering rewards for liking the game's Facebook page and following its
 * Instagram account. OnInit fills the texts, marks the mail read, and either hides each reward
 * badge or shows it from rewardList[0] (Facebook) or rewardList[1] (Instagram). A button click
 * sets its isGet flag and opens the URL. When the app regains focus, OnApplicationFocus requests
 * the matching dollar reward and sets isPause. The per-frame update then waits for the user data
 * flag to turn true and runs showRewardAnimation, which clears the flags.
 */
using UnityEngine;
using System.Collections.Generic;
using EmailUI;
using EducationUI;
using FairyGUI;
using CommonUI;
using DG.Tweening;
using GameLib.NotificationCenter;

public class EmailWelcomeWindow : PopupWindow<EmailWelcomeNode>
{
    public const string HideReward                              = "hideReward";
    public const string slectedImage                            = "<img src='ui://CommonUI/SelectedIcon' width='62' height='69'/>";
    /// <summary>
    /// Set by a button click only while that reward is not yet granted; showRewardAnimation clears
    /// both flags.
    /// </summary>
    public bool isGetFbReward                                   = false, isGetInsReward = false;
    /// <summary>
    /// update does nothing while this is false. It becomes true once a reward request has been sent
    /// on regaining focus.
    /// </summary>
    bool isPause                                                = false;
    GameUserData _gameUserData;
    BaseUISource _uiSource;
    Dictionary<int, CommonUI.ResourceNode> _resourceNodes;
    EmailData _emailData;
    public EmailWelcomeWindow():base()
    {
        _uiSource = new BaseUISource(true, "EmailBgUI", "EmailUI");
        AddUISource(_uiSource);
        PackageName = "EmailUI";
        ResourceName = "EmailWelcomeNode";
    }

    public EmailWelcomeWindow(EmailData emailData):base()
    {
        _uiSource = new BaseUISource(true, "EmailBgUI", "EmailUI");
        AddUISource(_uiSource);
        PackageName = "EmailUI";
        ResourceName = "EmailWelcomeNode";
        _emailData = emailData;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.facebookLikeBtn.title1.text = Common.LocalizedStringForKey("LIKE");
        _mainNode.facebookLikeBtn.title2.text = Common.LocalizedStringForKey("LIKE");
        _mainNode.facebookLikeBtn.onClick.Add(facebookLikeBtnEvent);
        _mainNode.instagramFollowBtn.onClick.Add(instagramShowBtnEvent);
        _mainNode.richTitle1.text = slectedImage + Common.LocalizedStringForKey("GET GAME UPDATES.");
        _mainNode.richTitle2.text = slectedImage + Common.LocalizedStringForKey("JOIN HOLIDAY EVENTS.");
        _mainNode.richTitle3.text = slectedImage + Common.LocalizedStringForKey("DISCUSS WITH WOLRDWIDE PLAYERS.");
        _mainNode.title.text = _emailData.title;
        // Clears the new mark in LocalEmailDataHandler so the mail stops being counted as new.
        if (_emailData.isNew)
        {
            DataHandler<LocalEmailDataHandler>.Instance.updateNewStatus(_emailData.mailId);
        }


        _gameUserData = DataHandler<UserDataHandler>.Instance.GameUserData;
        if (_gameUserData.fbAttentionReward)
        {
            _mainNode.facebookLikeBtn.status.selectedPage = HideReward;
        }
        else
        {
            // Requires rewardList to hold at least one entry when the Facebook reward is not
            // granted, and two entries for Instagram below.
            var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_emailData.rewardList[0].Key);
            var rewardNode = _mainNode.facebookLikeBtn.rewardNode as CommonUI.RewardNode;
            rewardNode.resourceIcon.url = objectConfig.FullUrl;
            rewardNode.text = string.Format("X{0}", _emailData.rewardList[0].Count);
        }

        if (_gameUserData.insAttentionReward)
        {
            _mainNode.instagramFollowBtn.status.selectedPage = HideReward;
        }
        else
        {
            var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_emailData.rewardList[1].Key);
            var rewardNode = _mainNode.instagramFollowBtn.rewardNode as CommonUI.RewardNode;
            rewardNode.resourceIcon.url = objectConfig.FullUrl;
            rewardNode.text = string.Format("X{0}", _emailData.rewardList[1].Count);
        }

        // Both subscriptions are undone in Dispose; update runs once per frame through AddUpdate.
        GlobalController.Instance.OnFocus += OnApplicationFocus;
        Timers.inst.AddUpdate(update);
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        // GlobalController.Instance is not touched while the game is quitting.
        if (!GlobalController.beingQuit)
        {
            GlobalController.Instance.OnFocus -= OnApplicationFocus;
        }

        Timers.inst.Remove(update);
        base.Dispose();
    }

    public override void CloseBtnEvent()
    {
        // EmailBoxWindow reloads on MailReload, so posting it before closing refreshes the mailbox
        // with this mail's new status.
        NotificationCenter.Default.Post(EmailDataHandler.MailReload);
        base.CloseBtnEvent();
    }

    void facebookLikeBtnEvent()
    {
        // The URL opens on every click, but the reward is flagged only while it is not yet
        // granted.
        if(!_gameUserData.fbAttentionReward)
        {
            isGetFbReward = true;
        }
        Application.OpenURL(CommonConfig.GameFacebookWebUrl);
    }

    void instagramShowBtnEvent()
    {
        if(!_gameUserData.insAttentionReward)
        {
            isGetInsReward = true;
        }
        Application.OpenURL(CommonConfig.GameInstagramWebUrl);
    }

    void emailGetReward()
    {
        // The local mail's reward status is updated only once both rewards have been granted.
        if (_gameUserData.insAttentionReward && _gameUserData.fbAttentionReward)
        {
            DataHandler<LocalEmailDataHandler>.Instance.updateGetRewardStatus(-1);
        }
    }

    void showRewardAnimation(int rewardId)
    {
        Vector2 sorucePosition;
        var eduNode = EducationNode.educationNode;
        // Any id other than the Facebook reward id is treated as Instagram.
        if (rewardId == ConfigHandler<CommonDataHandler>.Instance.fbAttentionReward)
        {
            _mainNode.facebookLikeBtn.status.selectedPage = HideReward;
            // Converts a point in the reward node's space into EducationNode's space, so the
            // animation starts on the badge.
            sorucePosition = _mainNode.facebookLikeBtn.rewardNode.TransformPoint(new Vector2(192, 192), eduNode);
        }
        else
        {
            _mainNode.instagramFollowBtn.status.selectedPage = HideReward;
            sorucePosition = _mainNode.instagramFollowBtn.rewardNode.TransformPoint(new Vector2(192, 192), eduNode);
        }

        var targetConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", 2);
        // TradeRewardAnimation returns its duration, which the sequence below waits out before
        // hiding the dollar display.
        float animationTime = eduNode.TradeRewardAnimation(sorucePosition, eduNode.statusNode.dollar.xy, targetConfig, 5);
        _mainNode.status.selectedPage = "showDollar";
        var resource = _mainNode.dollarNode as CommonUI.ResourceNode;
        resource.count.text = eduNode.statusNode.DollarNode.count.text;
        var seq = _mainNode.CreateSequence();
        seq.AppendInterval(animationTime).OnComplete(() =>
            {
                _mainNode.status.selectedPage = "none";
            }
        );

        emailGetReward();
        // Resetting these stops update from replaying the animation on later frames.
        isPause = false;
        isGetFbReward = false; isGetInsReward = false;
        SingletonData<NotificationManager>.Instance.ScheduleEmailRewardDidNotReceive();
    }

    void update(object param = null)
    {
        if(!isPause)
        {
            return;
        }

        // update keeps polling every frame until the user data confirms the grant. The two checks
        // are independent.
        if(isGetFbReward && _gameUserData.fbAttentionReward)
        {
            showRewardAnimation(ConfigHandler<CommonDataHandler>.Instance.fbAttentionReward);
        }

        if(isGetInsReward && _gameUserData.insAttentionReward)
        {
            showRewardAnimation(ConfigHandler<CommonDataHandler>.Instance.insAttentionReward);
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Losing focus is ignored. Only a return to the app sends the pending reward requests.
        if (!focusStatus)
        {
            return;
        }

        if (isGetFbReward)
        {
            DataHandler<UserDataHandler>.Instance.FBAttentionRewardDollar();
            isPause = true;
        }

        if (isGetInsReward)
        {
            DataHandler<UserDataHandler>.Instance.InsAttentionRewardDollar();
            isPause = true;
        }
    }
}
