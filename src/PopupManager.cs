/*
 * Queues pending home-screen popups and one-shot animations as bit flags, then shows them one at a
 * time when the home scene (build index 1) has no window open. Callers set flags through
 * AddPopupOption, AddAnimation or the check helpers, then call TriggerPopupOption or
 * TriggerAniOption. Each trigger clears the flag of what it shows and returns, so repeated calls
 * drain the queue in a fixed priority order. Window helpers wrap FairyGUI's GRoot to show, hide,
 * find and occlusion-cull windows. Static error-code helpers turn server error codes into shop,
 * lack-of-gold, short-resource or localized alert windows.
 */
using UnityEngine;
using FairyGUI;
using UnityEngine.SceneManagement;

using FYFramework;
using System;
using GameLib.NotificationCenter;
using SimpleJSON;
using System.Collections.Generic;
using GameLib.LitJson;

using Battle;
using GameHTTP;

/// <summary>
/// Singleton through SingletonData; OnInit sets up the flag state and the URL-scheme decoder before
/// any other member is used.
/// </summary>
internal sealed class PopupManager: SingletonData<PopupManager> {
    /// <summary>
    /// Last positive id given to AddNotificationId, read by GotoNotificationLink; a later call
    /// overwrites it, and dispatching does not reset it.
    /// </summary>
    private int _notificationId;
    /// <summary>
    /// Pending popups, added with | and cleared with &amp; ~, so each PopupNodeOption member acts
    /// as an independent bit.
    /// </summary>
    private PopupNodeOption _popOption;
    /// <summary>
    /// Pending animations, kept with the same bit operations as _popOption.
    /// </summary>
    private AnimationOption _aniOption;
    /// <summary>
    /// Holds the path and parameters of the last AddURLScheme payload, read by GotoURLScheme.
    /// </summary>
    private URLSchemeDecoder _urlSchemeDecoder;
    private const string InviteFriend= "inviteFriend";
    /// <summary>
    /// The only path value GotoURLScheme acts on.
    /// </summary>
    private const string InviteJoinAlliance= "inviteJoinAlliance";
    /// <summary>
    /// HasTo/Had pairs drive the GiftPack branch of TriggerPopupOption: HasTo asks for one showing
    /// and is cleared when its branch runs; Had becomes true once the window is shown and blocks
    /// that pack type from then on.
    /// </summary>
    public bool HasToPopupUpgradeGiftPackWindow = false;
    public bool HadPopupUpgradeGiftPackWindow = false;
    public bool HasToPopupDecorationGiftPackWindow = false;
    public bool HadPopupDecorationGiftPackWindow = false;
    public bool HasToPopupBoostGiftPackWindow = false;
    public bool HadPopupBoostGiftPackWindow = false;
    public bool HasToPopupTierGiftPackWindow = false;
    public bool HadPopupTierGiftPackWindow = false;
    public bool HasToPopupCowboyHirePackWindow = false;
    public bool HadPopupCowboyHirePackWindow = false;
    public bool HasToPopupSpeedUpPropsPackWindow = false;
    public bool HadPopupSpeedUpPropsPackWindow = false;

    /// <summary>
    /// Resets both flag sets and the notification id, and creates the decoder that AddURLScheme
    /// reloads.
    /// </summary>
    protected override void OnInit() {
        _popOption= PopupNodeOption.None;
        _aniOption= AnimationOption.None;
        _notificationId= 0;
        _urlSchemeDecoder= new URLSchemeDecoder();
    }

    /// <summary>
    /// Drops every pending popup and animation; the stored notification id and decoder contents
    /// stay as they are.
    /// </summary>
    public void clearOption()
    {
        _popOption = PopupNodeOption.None;
        _aniOption = AnimationOption.None;
    }

    /// <summary>
    /// Posts the home guide check only when asked to; TriggerPopupOption calls this when a guide is
    /// running or when nothing was shown.
    /// </summary>
    private void BackHomeNotification(bool closePopupTriggerGuide= true) {
        if(closePopupTriggerGuide)  {
            NotificationCenter.Default.Post( "BackHomeGuideCheckNotification" );
        }
    }

    /// <summary>
    /// Only queues; nothing appears until TriggerPopupOption runs. GiftPack is queued every time,
    /// and the other three options only when their checks pass.
    /// </summary>
    public void CheckPopupOption(bool initGame= true) {
        AddPopupOption( PopupNodeOption.GiftPack );
        checkDailyReward();
        checkShowRate();
		checkShowFriendRequets();
    }

    /// <summary>
    /// The "rate" user default is set when the option is queued, not when the window shows, so the
    /// rate popup is queued at most once even if the flag is later cleared by clearOption.
    /// </summary>
    public void checkShowRate() {
        bool isSystemUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("rate");
        if(isSystemUnlocked && !Common.BoolFromUserDefaults("rate")) {
            PopupManager.Instance.AddPopupOption( PopupNodeOption.RateNode );
            Common.SetBoolToUserDefaults(true, "rate");
        }
    }


	/// <summary>
	/// Queues the friend-request popup only when the mates tab is unlocked, the request list exists
	/// and is non-empty, a new request is flagged, and the friend window is not marked as showing.
	/// </summary>
	public void checkShowFriendRequets()
	{
        bool isMatesUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab");
        if(!isMatesUnlocked)
        {
            return;
        }
        // The null test must come before the Count test to avoid a null dereference.
        if(DataHandler<FriendDataHandler>.Instance.RequestDatas == null)
        {
            return;
        }
		if(DataHandler<FriendDataHandler>.Instance.RequestDatas.Count == 0)
        {
            return;
        }
		if(DataHandler<FriendDataHandler>.Instance.hasNewFriendRequest && !DataHandler<FriendDataHandler>.Instance.isShowFriendWindow)
		{
			PopupManager.Instance.AddPopupOption(PopupNodeOption.FriendRequest);
		}
	}

    /// <summary>
    /// Skips while a guide runs, until guide 28 is complete, and until the daily reward system is
    /// unlocked.
    /// </summary>
    public void checkDailyReward() {
        if(DataHandler<GuideDataHandler>.Instance.IsGuiding) {
            return;
        }

        bool isGuideComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(28);
        if(!isGuideComplete) {
            return;
        }

        bool isBtnShow = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyReward");
        if(!isBtnShow) {
            return;
        }

        bool checkIn = DataHandler<CheckInRewardDataHandler>.Instance.getCheckInRewardData().CheckIn;
        bool isShowDailyWindow= DataHandler<CheckInRewardDataHandler>.Instance.isShowDailyWindow;
        // Marking isShowDailyWindow before queueing keeps later calls from queueing the daily
        // window again while the player has not checked in.
        if(!checkIn && !isShowDailyWindow) {
            DataHandler<CheckInRewardDataHandler>.Instance.isShowDailyWindow = true;
            AddPopupOption( PopupNodeOption.DailyRewardNode );
        }
    }

    /// <summary>
    /// Non-positive ids are ignored, so an id of 0 never queues NotificationLink.
    /// </summary>
    public void AddNotificationId(int notificationId) {
        if(notificationId<= 0) {
            return;
        }
        _notificationId= notificationId;
        AddPopupOption( PopupNodeOption.NotificationLink );
    }

    /// <summary>
    /// Returns false and leaves the flag set when the home node does not exist yet, so a later
    /// trigger can retry. Otherwise it clears the flag and navigates by id. True tells
    /// TriggerPopupOption to stop; an unmatched id returns false so lower options still run.
    /// </summary>
    private bool GotoNotificationLink() {
        if(EducationUI.EducationNode.educationNode==null)   {
            return false;
        }

        RemovePopupOption( PopupNodeOption.NotificationLink );

        // Each branch moves the home node to a tab or event and may open a window on top of it.
        if(_notificationId == (int)NotificationPush.AccumulatedAwards) {
            EducationUI.EducationNode.educationNode.GotoMantoEvent();
            MantoData mantoData= DataHandler<MantoDataHandler>.Instance.GetUnlockedMantoData();
            // With no unlocked manto data the event still opens, only without scrolling to an
            // entry.
            if(mantoData!= null) {
                EducationUI.EducationNode.educationNode.mantoNode.ScrollToCentre( mantoData.id );    
            }
            return true;
        }else if(_notificationId == (int)NotificationPush.FreeCarMission) {
            EducationUI.EducationNode.educationNode.MoveToTab("trade");
            EducationUI.EducationNode.educationNode.FuseSelectedEvent();
            return  true;
        }else if(_notificationId == (int)NotificationPush.EmailNotice) {
            EducationUI.EducationNode.educationNode.EmailBoxEvent();
            EmailBoxWindow pWindow = new EmailBoxWindow();
            PopupManager.Instance.ShowWindow(pWindow);
            return  true;
        } else if(_notificationId == (int)NotificationPush.HusbandProductOverflow) {
            EducationUI.EducationNode.educationNode.GotoMantoEvent();
            return true;
        } else if(_notificationId == (int)NotificationPush.ChampionDuelOpen) {
            EducationUI.EducationNode.educationNode.GotoBattleRankEvent();
            ChampionMainWindow win = new ChampionMainWindow(false);
            PopupManager.Instance.ShowWindow(win);
            return  true;
        }else if(_notificationId == (int)NotificationPush.ChampionSearchPlayer) {
            EducationUI.EducationNode.educationNode.GotoBattleRankEvent();
            ChampionMainWindow win = new ChampionMainWindow(false);
            PopupManager.Instance.ShowWindow(win);
            // The log window is opened after the champion window is shown.
            win.showLogWindow();
            return  true;
        }else if(_notificationId == (int)NotificationPush.LeagueSecond) {
            EducationUI.EducationNode.educationNode.GotoBattleRankEvent();
            LeagueMainWindow win = new LeagueMainWindow(false);
            PopupManager.Instance.ShowWindow(win);
            win.showLogWindow();
            return  true;
        }else if(_notificationId == (int)NotificationPush.MatesRequest) {
            EducationUI.EducationNode.educationNode.GotoMatesRequestEvent();
            return  true;
        }else if(_notificationId == (int)NotificationPush.GloryPlayer) {
            return  true;
        }else if(_notificationId == (int)NotificationPush.ArenaRankChange) {
            return  true;
        }else if(_notificationId == (int)NotificationPush.ArenaExtraRewardReminder) {
            return  true;
        }else if(_notificationId == (int)NotificationPush.ArenaKingdomReset) {
            return  true;
        }
        return false;
    }

    /// <summary>
    /// Empty input, or JSON that parses to null, is ignored. Otherwise the payload is logged,
    /// loaded into the decoder and URLScheme is queued.
    /// </summary>
    public void AddURLScheme(string param) {
        if(string.IsNullOrEmpty(param)) {
            return;
        }
        BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "AddURLScheme: {0}", param);
        var dict= JsonParse.DeserializeObject<Dictionary<string, object>>(param);
        if(dict== null) {
            return;
        }
        _urlSchemeDecoder.reload( dict );

        AddPopupOption( PopupNodeOption.URLScheme );
    }

    /// <summary>
    /// Like GotoNotificationLink, it keeps the flag when the home node is missing. Once the flag is
    /// cleared, only the alliance-invite path acts, passing the "id" parameter to the share-link
    /// join; any other path returns false.
    /// </summary>
    private bool GotoURLScheme() {
        if(EducationUI.EducationNode.educationNode==null)   {
            return false;
        }

        RemovePopupOption( PopupNodeOption.URLScheme );

        if(_urlSchemeDecoder.path== InviteJoinAlliance) {
            AllianceDataHandler allianceHandler= DataHandler<AllianceDataHandler>.Instance;
            allianceHandler.WebJoinByShareLink( DictionaryConvert.stringValue(_urlSchemeDecoder.parameters, "id") );
            return true;
        }
        return false;
    }

	/// <summary>
	/// Runs only in scene build index 1 with no window on top. While a guide runs it only posts the
	/// back-home check. Otherwise it tests flags in the fixed order below; the first branch that
	/// shows something clears its flag and returns, so one popup appears per call and a later call
	/// shows the next.
	/// </summary>
	public void TriggerPopupOption(bool closePopupTriggerGuide= true) {
        if(SceneManager.GetActiveScene().buildIndex!= 1) {
            return;
        }
        // Any open FairyGUI window defers all pending popups, leaving their flags untouched.
        Window topWindow= GRoot.inst.GetTopWindow();
        if(topWindow!= null) {
            return;
        }

        // 当前正在执行区域引导
        if (DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            BackHomeNotification(closePopupTriggerGuide);
            return;
        }
        
        // 推送弹窗: url scheme
        if ((_popOption & PopupNodeOption.URLScheme) != 0)
        {
            // needShow is false when the home node is missing (flag kept) or the path is not
            // recognized (flag cleared); either way lower-priority options are tried.
            bool needShow = this.GotoURLScheme();
            if (needShow) return;
        }
        // 推送弹窗: notificationID
        if ((_popOption & PopupNodeOption.NotificationLink) != 0)
        {
            bool needShow = this.GotoNotificationLink();
            if (needShow) return;
        }
        // 弹出登录刮刮乐
        if ((_popOption & PopupNodeOption.LoginRewardNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.LoginRewardNode);
            LoginRewardNodeWindow pWindow = new LoginRewardNodeWindow(new Vector2(1200, 2000));
            PopupManager.Instance.ShowWindow(pWindow);
            return;
        }
        // 弹出Manto解锁奖励
        if ((_popOption & PopupNodeOption.MantoUnlockReward) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.MantoUnlockReward);
            // Looks for a speed-up prop tied to the manto just activated. A prop whose unlock
            // condition names this manto gives "unlock"; otherwise a prop whose
            // LastRateChangeMantoId equals id - 1 gives "upgrade". The first matching prop in list
            // order wins, so for id 5 an earlier prop with LastRateChangeMantoId 4 wins over a
            // later prop unlocked by manto 5.
            MantoData mantoData = DataHandler<MantoDataHandler>.Instance.LastActivateMantoData;
            SpeedUpPropsConfig propsData = null;
            int id = mantoData.id;
            string operationType = "upgrade";
            foreach (SpeedUpPropsConfig p in DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverConfigList())
            {
                var config = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("speedupPropsItem", p.Id);
                if (config.MantoId == id)
                {
                    propsData = p;
                    operationType = "unlock";
                    break;
                }
                else if (p.LastRateChangeMantoId == id - 1)
                {
                    propsData = p;
                    break;
                }
            }
            if (propsData != null)
            {
                UnlockMantoWindow window = new UnlockMantoWindow(operationType, id, propsData, propsData);
                PopupManager.Instance.ShowWindow(window);
                return;
            }
            else {
                // manto激活奖励
                if(mantoData.config.ActivateRewardId != 0 ) {
                    List<ObjectKeyCount> rewardDataList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(mantoData.config.ActivateRewardId);
                    if(rewardDataList.Count > 0) {
                        operationType = "get";
                        UnlockMantoWindow window = new UnlockMantoWindow(operationType, id);
                        PopupManager.Instance.ShowWindow(window);
                        return;
                    }
                }
                //当没有manto奖励的时候直接执行下面的其他条件流程
            }
        }
		// 弹出联盟冠军奖励
        if ((_popOption & PopupNodeOption.LeagueRewardNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.LeagueRewardNode);
            // This user default is set true here and reset to false when the email window opens
            // from the EmailRewardNode branch; CupRewardNode is handled the same way.
            Common.SetBoolToUserDefaults(true, "LeagueRewardNode");
            LeagueGetRewardMainWindow window = new LeagueGetRewardMainWindow();
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        //弹出冠军奖励
        if ((_popOption & PopupNodeOption.CupRewardNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.CupRewardNode);
            Common.SetBoolToUserDefaults(true, "CupRewardNode");
            ChampionSettlementRewardWindow window = new ChampionSettlementRewardWindow();
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        // 弹出邮件窗口
        if ((_popOption & PopupNodeOption.EmailWindowNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.EmailWindowNode);
            EmailBoxWindow pWindow = new EmailBoxWindow();
            PopupManager.Instance.ShowWindow(pWindow);
            return;
        }
        // 弹出限时礼包
        if ((_popOption & PopupNodeOption.GiftPack) != 0)
        {
            // GiftPack is consumed once, and the else-if chain tests at most one pack type per
            // call: the first with Had false and HasTo true. That branch clears its HasTo even
            // when the pack is unavailable, then falls through to later options without trying the
            // next pack type; the other HasTo flags wait for GiftPack to be queued again.
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.GiftPack);
            // 加速免费弹提速礼包
            if (!HadPopupUpgradeGiftPackWindow && HasToPopupUpgradeGiftPackWindow)
            {
                HasToPopupUpgradeGiftPackWindow = false;
                if (DataHandler<GiftPackDataHandler>.Instance.CheckHasPack("cowboyUpgrade"))
                {
                    BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.UPGRADE);
                    PopupManager.Instance.ShowWindow(window);
                    HadPopupUpgradeGiftPackWindow = true;
                    return;
                }
            }
            // 装饰店免费弹装饰折扣礼包
            else if (!HadPopupDecorationGiftPackWindow && HasToPopupDecorationGiftPackWindow)
            {
                HasToPopupDecorationGiftPackWindow = false;
                if (DataHandler<GiftPackDataHandler>.Instance.CheckHasPack("decoration"))
                {
                    BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.UPGRADE);
                    PopupManager.Instance.ShowWindow(window);
                    HadPopupDecorationGiftPackWindow = true;
                    return;
                }
            }
            else if (!HadPopupBoostGiftPackWindow && HasToPopupBoostGiftPackWindow)
            {
                HasToPopupBoostGiftPackWindow = false;
                bool isSystemUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("boost");
                if (isSystemUnlocked) 
                {
                    BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.GIFT_PACK_SPEED_UP_PROPS);
                    PopupManager.Instance.ShowWindow(window);
                    HadPopupBoostGiftPackWindow = true;
                    return;
                }
            }
            else if (!HadPopupTierGiftPackWindow && HasToPopupTierGiftPackWindow)
            {
                HasToPopupTierGiftPackWindow = false;
                GiftPackData data = DataHandler<GiftPackDataHandler>.Instance.GetPeriodicPackData("tierPackage");
                // The tier pack needs data, remaining refresh time above 0, purchases below the
                // limit, and the gift-pack system unlocked for its config id.
                if (!data.isNull() && data.RemainRefreshTime > 0 && data.BuyCount < data.Config.BuyLimit)
                {
                    GiftPackConfig ptTierPackConfig = data.Config;
                    bool isSystemUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", ptTierPackConfig.Id.toString());
                    if (isSystemUnlocked)
                    {
                        BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.GIFT_PACK_CONTENT);
                        PopupManager.Instance.ShowWindow(window);
                        HadPopupTierGiftPackWindow = true;
                        return;
                    }
                }
            }
            else if(!HadPopupSpeedUpPropsPackWindow && HasToPopupSpeedUpPropsPackWindow)
            {
                HasToPopupSpeedUpPropsPackWindow = false;
                GiftPackData data = DataHandler<GiftPackDataHandler>.Instance.GetPeriodicPackData("speedUpPropsPack");
                // Unlike the tier pack, no remaining refresh time is required here.
                if (!data.isNull() && data.BuyCount < data.Config.BuyLimit)
                {
                    bool isSystemUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("giftPack", data.Config.Id.toString());
                    if (isSystemUnlocked)
                    {
                        BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.GIFT_PACK_CONTENT);
                        PopupManager.Instance.ShowWindow(window);
                        HadPopupSpeedUpPropsPackWindow = true;
                        return;
                    }
                }
            }
            else if(!HadPopupCowboyHirePackWindow && HasToPopupCowboyHirePackWindow)
            {
                
            }
        }
        // 弹ChampionMainWindow
        if ((_popOption & PopupNodeOption.CupRankNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.CupRankNode);
            ChampionMainWindow window = new ChampionMainWindow(false);
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        // 弹LeagueMainWindow
        if ((_popOption & PopupNodeOption.LeaguekNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.LeaguekNode);
            // When IsSetting is false the league window opens and ends the call; when true the
            // home node only moves to the battle rank event and no return follows, so lower
            // options still run in the same call.
            if (!ConfigHandler<LeagueDataHandler>.Instance.IsSetting)
            {
                LeagueMainWindow window = new LeagueMainWindow(false);
                PopupManager.Instance.ShowWindow(window);
                return;
            }
            else
            {
                EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
                educationNode.GotoBattleRankEvent();
            }
        }
        // 弹出加速补给
        if ((_popOption & PopupNodeOption.BoostNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.BoostNode);
            BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.GIFT_PACK_SPEED_UP_PROPS);
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        // 登录领取奖励
        if ((_popOption & PopupNodeOption.DailyRewardNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.DailyRewardNode);
            DailyRwardsWindow window = new DailyRwardsWindow();
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        if ((_popOption & PopupNodeOption.RateNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.RateNode);
            PopupManager.Instance.ShowWindow<RateWindow>();
            return;
        }
        // 新手指引推送提示雇佣牛仔
		if ((_popOption & PopupNodeOption.HireCowboys) != 0)
		{
			PopupManager.Instance.RemovePopupOption(PopupNodeOption.HireCowboys);
            CowboyWindow window = new CowboyWindow();
            PopupManager.Instance.ShowWindow(window);
			return;
		}
        // 新手指引推送提示提升牛仔
        if ((_popOption & PopupNodeOption.UpgradeCowboys) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.UpgradeCowboys);
            // The lowest-power foreman id is read, then reset to 0 before the window opens, so a
            // later trigger does not reuse it.
            ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanId);      
            DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanId = 0;  
            CowboyPromoteWindow window = new CowboyPromoteWindow(foremanData, null, true);
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        // 新手指引推送提示购买道具
        if ((_popOption & PopupNodeOption.BuyItems) != 0)
        {
            // Only switches the home node to the shop tab; no window is opened.
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.BuyItems);
            EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
            educationNode.WestShopSelectedEvent();
            return;
        }
        // 推送冒险
        if ((_popOption & PopupNodeOption.Adventure) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.Adventure);
            PVEAdventureWindow window = new PVEAdventureWindow(false);
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        // 好友请求
        if ((_popOption & PopupNodeOption.FriendRequest) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.FriendRequest);
            FriendRequestWindow window = new FriendRequestWindow();
            PopupManager.Instance.ShowWindow(window);
            return;
        }
        if ((_popOption & PopupNodeOption.EmailRewardNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.EmailRewardNode);
            EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
            // The flag is removed before this test, so if the home node is missing, a guide is
            // running or the page is not "manto", the request is dropped and lower options are
            // tried.
            if (educationNode != null && !DataHandler<GuideDataHandler>.Instance.IsGuiding && educationNode.page.selectedPage == "manto")
            {
                EmailBoxWindow window = new EmailBoxWindow();
                PopupManager.Instance.ShowWindow(window);
                // Opening the mailbox resets the reward user defaults set by the league and cup
                // branches, along with "MoonCarReward".
                Common.SetBoolToUserDefaults(false, "CupRewardNode");
                Common.SetBoolToUserDefaults(false, "LeagueRewardNode");
                Common.SetBoolToUserDefaults(false, "MoonCarReward");
                return;
            }
        }
        // Compares the check-in sequence index with the configured index. When they are equal it
        // returns early if the stored bool is already true or no activated manto has id at or
        // above the configured manto id; otherwise it shows the tips and stores true. For example,
        // with a configured index of 1, a sequence of 1 can show the tips, 2 stores true without a
        // window, and 0 only consumes the flag.
        if ((_popOption & PopupNodeOption.NextDayRewardTips) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.NextDayRewardTips);
            CheckInRewardData checkInRewardData = DataHandler<CheckInRewardDataHandler>.Instance.getCheckInRewardData();
            int sequenceIndex = checkInRewardData.SequenceIndex;
            int nextDayRewardIndex = ConfigHandler<CommonDataHandler>.Instance.nextDayRewardIndex;
            if (sequenceIndex == nextDayRewardIndex)
            {
                bool needShow = Common.BoolFromUserDefaults("nextDayRewardTips");
                if (needShow)
                {
                    // These early returns end the call without posting the back-home check.
                    return;
                }
                int mantoId = ConfigHandler<CommonDataHandler>.Instance.nextDayRewardMantoId;
                MantoData mantoData = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas.Find((MantoData x) => { return x.id >= mantoId; });
                if (mantoData == null)
                {
                    return;
                }
                NextDayRewardTipsWindow window = new NextDayRewardTipsWindow();
                PopupManager.Instance.ShowWindow(window);
                Common.SetBoolToUserDefaults(true, "nextDayRewardTips");
                return;
            }
            else if (sequenceIndex > nextDayRewardIndex)
            {
                Common.SetBoolToUserDefaults(true, "nextDayRewardTips");
            }
        }
        if ((_popOption & PopupNodeOption.UpgradeAllNoEnough) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.UpgradeAllNoEnough);
            PopupManager.Instance.ShowWindow<UpgradeAllNoEnoughWindow>();
            return;
        }
        // Reached only when no branch returned, including branches that consumed their flag
        // without showing anything.
        BackHomeNotification(closePopupTriggerGuide);
	}

    /// <summary>
    /// Shows the boost popup if queued, with none of the scene, top-window or guide checks that
    /// TriggerPopupOption applies.
    /// </summary>
    public void CheckBoostNode() {
        if ((_popOption & PopupNodeOption.BoostNode) != 0)
        {
            PopupManager.Instance.RemovePopupOption(PopupNodeOption.BoostNode);
            BoostWindow window = new BoostWindow((int)BoostWindowSubWindowStyle.GIFT_PACK_SPEED_UP_PROPS);
            PopupManager.Instance.ShowWindow(window);
            return;
        }
    }
    
	public void CloseLoadingWindow() {
		// Queues the startup checks first so the trigger that follows can see them.
		PopupManager.Instance.CheckPopupOption();
		PopupManager.Instance.TriggerPopupOption();
		if (EducationUI.EducationNode.educationNode == null)
		{
			return;   
		}
	}

    /// <summary>
    /// Setting a bit that is already set changes nothing, so queueing the same option twice still
    /// gives one popup.
    /// </summary>
    public void AddPopupOption(PopupNodeOption popOption) {
        _popOption|= popOption;
    }

    /// <summary>
    /// Clears only the given bits; other pending options stay.
    /// </summary>
    public void RemovePopupOption(PopupNodeOption popOption) {
        _popOption&= ~popOption;
    }

    /// <summary>
    /// Runs only in scene build index 1 and when animations are not suppressed. MantoUnlock is
    /// cleared with no action and checking continues. OrderSectionComplete shows its chest window
    /// even if another window is open. ExpIncrease, UnlockTab and UnlockExchange keep their flags
    /// and wait while a window is open. GuideUnlockSystem clears the new-unlock list, posts a
    /// notification, and stops here only while a guide is running.
    /// </summary>
    public void TriggerAniOption() {
        if(SceneManager.GetActiveScene().buildIndex!= 1) {
            return;
        }
        if (GlobalController.Instance.DontTriggerAnimation)
        {
            return;
        }
        if ((_aniOption & AnimationOption.MantoUnlock) != 0) {
            RemoveAnimation( AnimationOption.MantoUnlock );
        }
        if((_aniOption & AnimationOption.OrderSectionComplete) != 0) {
            RemoveAnimation( AnimationOption.OrderSectionComplete );
            PopupManager.Instance.ShowWindow<OrdersChestRewardWindow>();
            return;
        }
        if ((_aniOption & AnimationOption.ExpIncrease) != 0) {
            Window window= GRoot.inst.GetTopWindow();
            if(window!= null) {
                return;
            }
            RemoveAnimation( AnimationOption.ExpIncrease );
            EducationUI.EducationNode.educationNode.statusNode.PlayExpAnimation();
            return;
        }

        if((_aniOption & AnimationOption.UnlockTab)!= 0) {
            Window window= GRoot.inst.GetTopWindow();
            if(window!= null) {
                return;
            }
            RemoveAnimation(AnimationOption.UnlockTab);
            EducationUI.EducationNode.educationNode.startUnlockTab();
            return;
        }

        if((_aniOption & AnimationOption.GuideUnlockSystem)!= 0) {
            RemoveAnimation( AnimationOption.GuideUnlockSystem );
            DataHandler<UnlockSystemDataHandler>.Instance.ClearNewUnlockSystems();
            NotificationCenter.Default.Post( "GuideUnlockSystemNotification" );

            if(DataHandler<GuideDataHandler>.Instance.IsGuiding)  {
                return;
            }
        }

        // The exchange unlock animation also waits until the trade page is selected with the
        // "order" trade type; until then the flag stays set.
        if(HasAniOption(AnimationOption.UnlockExchange))
        {
            Window window= GRoot.inst.GetTopWindow();
            if(window!= null)  {
                return;
            }

            if(EducationUI.EducationNode.educationNode.page.selectedPage!= "trade")   {
                return;
            }
            if(EducationUI.EducationNode.educationNode.tradeNode.type!= "order")   {
                return;
            }
            RemoveAnimation(AnimationOption.UnlockExchange);
            EducationUI.EducationNode.educationNode.subTopBar.tradeBar.PlayExchangeUnlockAni();
        }

    }

    /// <summary>
    /// True if any bit of the given option is set, so a combined mask matches when at least one of
    /// its animations is pending.
    /// </summary>
    public bool HasAniOption(AnimationOption option) {
        return (_aniOption & option) != 0;
    }

    public void AddAnimation(AnimationOption aniOption) {
        _aniOption |= aniOption;
    }

    public void RemoveAnimation(AnimationOption aniOption) {
        _aniOption &= ~aniOption;
    }

    /// <summary>
    /// Stops any running guide, switches control to Loading, hides every window, clears queued
    /// options, cleans the socket manager and reloads user data before loading the loading scene,
    /// then sets control back to User.
    /// </summary>
    public void ReloadLoadingScene() {
        if(DataHandler<GuideDataHandler>.Instance.IsGuiding) {
            DataHandler<GuideDataHandler>.Instance.StopGuideData();
        }
        GlobalController.Instance.controlType = GlobalControlType.Loading;
        HideAllWindow();
        clearOption();
        SingletonData<WebSocketManager>.Instance.Clean();
        DataHandler<UserDataHandler>.Instance.ReloadUserData();
        GlobalController.Instance.LoadNewScene(SceneName.LoadingScene);
        GlobalController.Instance.controlType = GlobalControlType.User;
    }

    public void ReloadTransitionScene(SceneName sceneName, int type = 0) {
        TransitionWindow window = new TransitionWindow(sceneName, type);
        PopupManager.Instance.ShowWindow(window);
    }

    /// <summary>
    /// Thin wrapper over Window.Show so every popup path goes through this manager.
    /// </summary>
    public void ShowWindow(Window window) {
        window.Show();
    }

    /// <summary>
    /// Inserts the window at cover's child index, which moves cover up one place, so the new window
    /// is drawn directly beneath cover. The window is added as a child without calling Show.
    /// </summary>
    public void ShowWindowAfter(Window window, Window cover) {
        var root = GRoot.inst;
        var index = root.GetChildIndex(cover);
        root.AddChildAt(window, index);
    }

    /// <summary>
    /// The new() constraint guarantees a parameterless constructor; the shown window is returned so
    /// callers can set it up further.
    /// </summary>
    public T ShowWindow<T> ()  where T : Window, new() {
        T window = (T)System.Activator.CreateInstance(typeof(T));
        window.Show();
        return window;
    }

    /// <summary>
    /// Hides every Window child except exclude immediately, passing true for disposal, then makes
    /// the education panel visible again.
    /// </summary>
    public void HideAllWindow(GObject exclude= null) {
        var children = GRoot.inst.GetChildren();
        foreach (var child in children) {
            var window = child as Window;
            if( window== null || window== exclude) {
                continue;
            }
            GRoot.inst.HideWindowImmediately(window, true);
        }

        if(EducationController.eduPanel!= null)   {
            EducationController.eduPanel.ui.visible= true;
        }
    }

    /// <summary>
    /// 处理遮挡问题
    /// </summary>
    public void CheckWindowOcclusionCulling(GObject exclude = null)
    {
        bool hasBgAlphaChannel = true;
        bool hasCoverWindow = false;

        var children = GRoot.inst.GetChildren();
        // Counts down from Length to 1 and indexes with i - 1, so the last child, drawn on top, is
        // checked first.
        for (int i = children.Length; i > 0; i--)
        {
            var window = children[i - 1] as IPopupWindow;
            if (window == null || window.Equals(exclude) || window is BattleWindow)
            {
                continue;
            }
            if (!hasCoverWindow)
            {
                if (window.MainNode != null && window.MainNode.displayObject != null && !window.MainNode.displayObject.isDisposed)
                {
                    window.MainNode.visible = true;
                    hasBgAlphaChannel = window.HasBackgroundAlphaChannel;
                    hasCoverWindow = true;
                }
            }
            else
            {
                if (window.MainNode != null && window.MainNode.displayObject != null && !window.MainNode.displayObject.isDisposed)
                {
                    window.MainNode.visible = hasBgAlphaChannel;
                }
                // Once an opaque background is seen the flag stays false for all lower windows,
                // including ones whose MainNode was skipped.
                hasBgAlphaChannel = hasBgAlphaChannel ? window.HasBackgroundAlphaChannel : hasBgAlphaChannel;
            }
        }
        // With no popup windows the flag stays true, so the education panel is shown.
        if (EducationController.eduPanel != null)
        {
            EducationController.eduPanel.ui.visible = hasBgAlphaChannel;
        }
    }

    /// <summary>
    /// Null when there is no top window or it does not implement IPopupWindow.
    /// </summary>
    public IPopupWindow GetTopWindow()  {
        return GRoot.inst.GetTopWindow() as IPopupWindow;
    }

    /// <summary>
    /// Counts only Window children from the top down and returns the second; null when there are
    /// fewer than two, or when the second is not an IPopupWindow.
    /// </summary>
    public IPopupWindow GetSecondWindow() {
        int winCount = GRoot.inst.numChildren;
        int windowIndex = 0;
        for (int i = winCount - 1; i >= 0; i--)
        {
            GObject child = GRoot.inst.GetChildAt(i);
            if (child is Window)
            {
                windowIndex = windowIndex + 1;
                if (windowIndex == 2) {
                    return child as IPopupWindow;
                }
            }
        }
        return null;
    }

    public bool CheckTopWindow(string resourceName)  {
        IPopupWindow window= GetTopWindow();
        // False when no popup window is on top.
        return window!= null && window.ResourceName== resourceName;
    }

    /// <summary>
    /// Gets the window.
    /// </summary>
    /// <returns>The window.</returns>
    /// <param name="resourceName">Resource name.</param>
    public IPopupWindow GetWindow(string resourceName)
    {
        // Searches from bottom to top, so with duplicate resource names the lowest matching window
        // is returned.
        var children = GRoot.inst.GetChildren();
        foreach (var child in children)
        {
            var window = child as IPopupWindow;
            if (window == null)
            {
                continue;
            }

            if (window.ResourceName == resourceName)
            {
                return window;
            }
        }
        return null;
    }

    public void PostNotification(string content) {
        // Forwards to GlobalController without changes.
        GlobalController.Instance.PostNotification(content);
    }

	/// <summary>
	/// 处理服务器返回错误码
	/// </summary>
    public static void ProcessErrorCode(ServerErrorCode errorCode, int costId = 0, CommonUI.AlertWindowOkEvent callback = null)
    {
        // A costId of 0 leaves lackCount at 0, which routes gold and dollar shortages to the
        // generic alert.
        long lackCount = 0;
        if (!(costId == 0))
        {
            lackCount = ConfigHandler<ObjectDataHandler>.Instance.GetFirstLackCount(costId);
        }

        ProcessErrorCodeForLackCount(errorCode, lackCount, callback);
    }

    public static void ProcessErrorCodeForLackCount(ServerErrorCode errorCode, long lackCount = 0, CommonUI.AlertWindowOkEvent callback = null)
    {
        // Success shows nothing. A gold shortage with a nonzero lack opens the shop if that system
        // is unlocked, else the lack-of-gold window. A dollar shortage with a nonzero lack opens
        // the short-resource alert, the only path that uses callback; everything else gets the
        // generic alert.
        if ((int)errorCode == (int)ServerErrorCode.SUCCESS)
        {
            return;
        }
        else if (!(lackCount == 0) && errorCode == ServerErrorCode.GOLD_NOT_ENOUGH)
        {
            if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("mantoShortGoldGoToShop"))
            {
                PopupManager.Instance.ShowWindow<ShopWindow>();
            }
            else
            {
                PopupManager.Instance.ShowWindow<LackOfGoldWindow>();
            }
        }
        else if (!(lackCount == 0) && errorCode == ServerErrorCode.DOLLAR_NOT_ENOUGH)
        {
            ShortResourceAlertWindow window = new ShortResourceAlertWindow(1, lackCount, callback);
            PopupManager.Instance.ShowWindow(window);
        }
        else
        {
            NormalProcessErrorCode(errorCode);
        }
    }

	public static void NormalProcessErrorCode(ServerErrorCode errorCode)
	{
        // Builds the localization key from the numeric code, for example code 1003 gives
        // "ServerErrorKey1003", and shows it in an alert with an empty title.
        string str = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int)errorCode), true);
        var window = new CommonUI.SimpleAlertWindow(string.Empty, str);
        PopupManager.Instance.ShowWindow(window);
	}
}
