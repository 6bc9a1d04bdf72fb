/*
 * Ad reward popup. Each watched ad, or VIP skip, grants the next small prize from
 * AdRewards.RewardIds, and reaching AdRewardsLimitCount also grants the big prize at LastRewardId.
 * Reload drives the display from TradeAdRewardsWatchCount: below the limit it shows the next small
 * prize with a normal or VIP-skip ad button, otherwise it counts down to NTPManger's
 * ZeroTimeStamp. getRewardEvent requests rewards directly on the VIP path, plays a loaded video,
 * or requests one and shows "loading". The ad and reward notifications registered in OnInit carry
 * the flow on, ending with the collect animation.
 */
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class FreeRewardsWindow : PopupWindow < FreeRewardsUI.FreeRewardsNode >
{
    /// <summary>
    /// These are indices of the bigPrizeType controller: 0 shows a plain icon with a count, and 1
    /// shows the cowboy package star view.
    /// </summary>
    const int normal = 0;
    const int cowboyPackage = 1;
    private BaseUISource _uiSource;
    private AdModuleConfig _adConfigData;
    private ButtonUI.AdBtn _adBtn;
    /// <summary>
    /// The timestamp the cooldown counts down to, refreshed every time Reload enters the cooldown
    /// state.
    /// </summary>
    private int _zeroTime;
    /// <summary>
    /// Root-space start points for the collect animations, computed once in OnInit at the top
    /// centre of each prize icon.
    /// </summary>
    private Vector2 _bigPrizePos;
    private Vector2 _littlePrizePos;
    private Spine.Unity.SkeletonAnimation _bgSa;
    private ObjectConfig _bigPrizeConfigData;
    private ObjectConfig _littlePrizeConfigData;
    private DateTimeFormatter _dateTimeFormatter;
    public FreeRewardsWindow()
    {
        _uiSource = new BaseUISource(true, new string[] { "FreeRewardsUI" });
        AddUISource(_uiSource);
        PackageName = "FreeRewardsUI";
        ResourceName = "FreeRewardsNode";
    }

    public override void Dispose()
    {
        Timers.inst.Remove(RefreshCooldownTime);
        NotificationCenter.Default.RemoveRegister("RequestAdResult", this);
        NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
        NotificationCenter.Default.RemoveRegister("PlayAdOut", this);
        NotificationCenter.Default.RemoveRegister("GetTradeAdRewardsResult", this);
        NotificationCenter.Default.RemoveRegister("AdModuleDataReload", this);
        _uiSource.RemovePackage();
        // The timer that formats through this object was removed at the top of Dispose, so the
        // formatter can be released and cleared here.
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        CanAppQuit = true;
        ProhibitAppQuit = true;
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
        // RefreshCooldownTime formats the remaining time into this localised "refresh in {0}"
        // text.
        _dateTimeFormatter.FormatString = Common.LocalizedStringForKey("refresh in {0}", true);
        _bgSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_249", 2, mainNode.bgGraph);
        // The background Spine animation is attached to bgGraph and loops "ui1" on track 0.
        _bgSa.setAnimationForTrack(0, "ui1", true);
        _adConfigData = DataHandler < AdModuleDataHandler > .Instance.AdModuleConfig;
        _adBtn = mainNode.adBtn as ButtonUI.AdBtn;
        _adBtn.onClick.Add(getRewardEvent);
        int bigPrizeId = _adConfigData.LastRewardId;
        // Only the first reward under LastRewardId is shown. Its Key selects the object config and
        // its Count gives the displayed amount.
        ObjectKeyCount bigPrize = ConfigHandler < RewardDataHandler > .Instance.GetFirstReward(bigPrizeId);
        _bigPrizeConfigData = ConfigHandler < ObjectDataHandler > .Instance.GetObjectConfig(bigPrize.Key);
        _mainNode.bigPrizeIcon.icon = (_bigPrizeConfigData.FullUrl);
        _mainNode.speedUpPropsNode.visible = false;
        // There are three display modes. A cowboy package shows the star range page named by the
        // object key. Speed-up props clear the icon and show the props node with a count. Anything
        // else shows the icon with a count.
        if (_bigPrizeConfigData.Type == "cowboyPackage")
        {
            _mainNode.bigPrizeType.selectedIndex = cowboyPackage;
            CommonUI.PackageStarRangeNode starNode = _mainNode.packStarNode as CommonUI.PackageStarRangeNode;
            starNode.status.selectedPage = bigPrize.Key;
        }
        else if (_bigPrizeConfigData.Type == "speedUpProps")
        {
            _mainNode.bigPrizeIcon.icon = (null);
            _mainNode.speedUpPropsNode.visible = true;
            CommonUI.SpeedUpPropsIconNode node = _mainNode.speedUpPropsNode as CommonUI.SpeedUpPropsIconNode;
            node.Config = (_bigPrizeConfigData);
            _mainNode.bigPrizeType.selectedIndex = normal;
            _mainNode.bigPrizeCount.text = string.Format("x{0}", ObjectConvert.toMPString(bigPrize.Count));
        }
        else
        {
            _mainNode.bigPrizeType.selectedIndex = normal;
            _mainNode.bigPrizeCount.text = string.Format("x{0}", ObjectConvert.toMPString(bigPrize.Count));
        }

        _mainNode.bigPrizeIcon.onClick.Add(checkBigInfoEvent);
        _mainNode.littlePrizeIcon.onClick.Add(checkSmallInfoEvent);
        mainNode.littleTipsLabel.text = Common.LocalizedStringForKey("watch a video to get", true);
        mainNode.alertTra.Play();
        // Each point is the icon's horizontal centre at its top edge, converted from local to root
        // coordinates for CollectObjectAnimation.
        _bigPrizePos = LocalToRoot(new Vector2(mainNode.bigPrizeIcon.x + mainNode.bigPrizeIcon.width / 2, mainNode.bigPrizeIcon.y), root);
        _littlePrizePos = LocalToRoot(new Vector2(mainNode.littlePrizeIcon.x + mainNode.littlePrizeIcon.width / 2, mainNode.littlePrizeIcon.y), root);
        // Reload runs once before the handlers are registered, to set the initial state.
        Reload();
        NotificationCenter.Default.Register("RequestAdResult", this, (msg) =>
        {
            // The handler acts only when this window asked for an ad, which puts the button in
            // "loading". If a video is now available it goes straight back into getRewardEvent.
            // Otherwise the button is greyed and made untouchable, and getRewardEvent's grayed
            // check then ignores taps.
            if (_adBtn.status.selectedPage == "loading")
            {
                if (SingletonData < AdsManager > .Instance.HasVideoAd)
                {
                    getRewardEvent();
                }
                else
                {
                    _adBtn.touchable = false;
                    _adBtn.grayed = true;
                    mainNode.touchable = true;
                }

                _adBtn.status.selectedPage = "normal";
            }

            Reload();
        });
        NotificationCenter.Default.Register("PlayAdResult", this, (msg) =>
        {
            // UserInfo is read as a success flag that defaults to false, and only a completed ad
            // requests the trade reward from the server.
            bool isSuccess = ObjectConvert.toBool(msg.UserInfo, false);
            if (isSuccess)
            {
                DataHandler < AdModuleDataHandler > .Instance.WebGetTradeAdRewards();
            }

            Reload();
        });
        NotificationCenter.Default.Register("PlayAdOut", this, (msg) =>
        {
            Reload();
        });
        NotificationCenter.Default.Register("GetTradeAdRewardsResult", this, (msg) =>
        {
            // playGetRewardAni treats the current watch count as already including the ad just
            // rewarded, so it animates the prize at index count-1.
            playGetRewardAni();
            mainNode.touchable = true;
            Reload();
        });
        NotificationCenter.Default.Register("AdModuleDataReload", this, (msg) =>
        {
            Reload();
        });
    }

    protected override void DoHideAnimation()
    {
        base.DoHideAnimation();
        FairyGUIAction.runAlphaAction(mainNode.bgGraph, 0f, 0.125f);
    }

    private void Reload()
    {
        // Every reload makes the node touchable again, which ends the blocked input set while a
        // video plays, whichever notification triggered the reload.
        mainNode.touchable = true;
        int currentWatchCount = DataHandler < AdModuleDataHandler > .Instance.TradeAdRewardsWatchCount;
        int totalWatchCount = _adConfigData.AdRewardsLimitCount;
        // The format receives the limit, the current count and the limit again; for example, limit
        // 5 and count 2 fill the text as 5, 2, 5.
        mainNode.bigTipsLabel.text = string.Format(Common.LocalizedStringForKey("Watch {0} ads, win big prizes!({1}/{2})", true), _adConfigData.AdRewardsLimitCount, currentWatchCount, _adConfigData.AdRewardsLimitCount);
        bool haveAdPrivilege = DataHandler < VipDataHandler > .Instance.GetVipScoreData().getPrivilege(Privileges.adRewards);
        // For example, with limit 5 and count 2 the window shows RewardIds[2], the third small
        // prize. At count 5 it switches to cooldown.
        if (totalWatchCount > currentWatchCount)
        {
            mainNode.status.selectedPage = "getable";
            // The VIP button appears when the player holds the adRewards privilege and the handler
            // still allows skipping; its label shows skips used against the skip limit.
            if (haveAdPrivilege && DataHandler < AdModuleDataHandler > .Instance.vipCanSkipAd)
            {
                _adBtn.status.selectedPage = "vip";
                int vipSkipLimitCount = DataHandler < AdModuleDataHandler > .Instance.VipSkipLimitCount;
                int vipAlreadySkipAdTotalCount = DataHandler < AdModuleDataHandler > .Instance.VipAlreadySkipAdTotalCount;
                _adBtn.vipSkipDescLabel.text = string.Format(Common.LocalizedStringForKey("skip ads ({0}/{1})", true), vipAlreadySkipAdTotalCount, vipSkipLimitCount);
            }
            else
            {
                _adBtn.status.selectedPage = "normal";
            }

            // The watch count indexes the small-prize list directly, so RewardIds needs at least
            // AdRewardsLimitCount entries to cover every count below the limit.
            int littlePrizeId = _adConfigData.AdRewards.RewardIds[currentWatchCount];
            ObjectKeyCount littlePrize = ConfigHandler < RewardDataHandler > .Instance.GetFirstReward(littlePrizeId);
            _littlePrizeConfigData = ConfigHandler < ObjectDataHandler > .Instance.GetObjectConfig(littlePrize.Key);
            mainNode.littlePrizeIcon.icon = _littlePrizeConfigData.FullShowUrl;
            mainNode.littlePrizeCount.text = string.Format("x{0}", ObjectConvert.toMPString(littlePrize.Count));
        }
        else
        {
            mainNode.status.selectedPage = "cooldown";
            _zeroTime = NTPManger.Instance.ZeroTimeStamp;
            // A one-second timer that RefreshCooldownTime removes once the countdown reaches zero;
            // Dispose also removes it.
            Timers.inst.Add(1, 0, RefreshCooldownTime);
        }
    }

    private void getRewardEvent()
    {
        // The RequestAdResult handler greys the button when no video could be had, and taps are
        // ignored while it stays grey.
        if (_adBtn.grayed)
        {
            return;
        }

        bool haveVedio = false;
        bool haveAdPrivilege = DataHandler < VipDataHandler > .Instance.GetVipScoreData().getPrivilege(Privileges.adRewards);
        // The VIP path never plays a video and asks the server directly. When exactly one skip
        // remains, for example limit 3 with 2 used, it first asks for confirmation in an alert.
        if (haveAdPrivilege && DataHandler < AdModuleDataHandler > .Instance.vipCanSkipAd)
        {
            int vipSkipLimitCount = DataHandler < AdModuleDataHandler > .Instance.VipSkipLimitCount;
            int vipAlreadySkipAdTotalCount = DataHandler < AdModuleDataHandler > .Instance.VipAlreadySkipAdTotalCount;
            if (vipSkipLimitCount - vipAlreadySkipAdTotalCount == 1)
            {
                CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("vipWatchLastTimeTips", true), () =>
                {
                    WebGetTradeAdRewards();
                });
                SingletonData < PopupManager > .Instance.ShowWindow(alertWindow);
            }
            else
            {
                WebGetTradeAdRewards();
            }

            return;
        }

        // Without a loaded video, it schedules an immediate request and shows "loading", and the
        // RequestAdResult handler finishes the tap later. Input is blocked only when ShowVideoAd
        // reports that playback started.
        if (SingletonData < AdsManager > .Instance.HasVideoAd)
        {
            haveVedio = SingletonData < AdsManager > .Instance.ShowVideoAd();
        }
        else
        {
            SingletonData < AdsManager > .Instance.ScheduleRequestVideoAd(0f);
            _adBtn.status.selectedPage = "loading";
        }

        if (haveVedio)
        {
            mainNode.touchable = false;
        }
    }

    private void WebGetTradeAdRewards()
    {
        ServerErrorCode errorCode = ServerErrorCode.NO_ERROR;
        errorCode = DataHandler < AdModuleDataHandler > .Instance.WebGetTradeAdRewards();
        // Only a failing error code is handled here, by passing it to PopupManager.
        if (errorCode != ServerErrorCode.NO_ERROR)
        {
            PopupManager.ProcessErrorCode(errorCode);

            return;
        }
    }

    private void playGetRewardAni()
    {
        int currentWatchCount = DataHandler < AdModuleDataHandler > .Instance.TradeAdRewardsWatchCount;
        // Guards the index below. With 0 watches nothing has been earned, and a count above the
        // list size has no entry. For example, count 3 animates RewardIds[2], the prize just
        // earned.
        if (currentWatchCount > _adConfigData.AdRewards.RewardIds.Count || currentWatchCount <= 0)
        {
            return;
        }

        int littlePrizeId = _adConfigData.AdRewards.RewardIds[currentWatchCount - 1];
        ObjectKeyCount littlePrize = ConfigHandler < RewardDataHandler > .Instance.GetFirstReward(littlePrizeId);
        GlobalController.Instance.CollectObjectAnimation(littlePrize, _littlePrizePos, Vector2.one, true, 2);
        // Reaching the limit means this watch also earned the big prize, which is animated from
        // the big icon's position.
        if (currentWatchCount >= _adConfigData.AdRewardsLimitCount)
        {
            littlePrizeId = _adConfigData.LastRewardId;
            littlePrize = ConfigHandler < RewardDataHandler > .Instance.GetFirstReward(littlePrizeId);
            GlobalController.Instance.CollectObjectAnimation(littlePrize, _bigPrizePos, Vector2.one, true, 2);
        }

        Sequence sequen = FairyGUIAction.CreateSequence(this, UpdateType.Normal, false);
        // After one second, BoostDataHandler is asked to check its "BoostAdsCount" display. The
        // sequence is created with this window as its target.
        sequen.AppendInterval(1).OnComplete(() =>
        {
            DataHandler < BoostDataHandler > .Instance.checkShow("BoostAdsCount");
        });
    }

    private void RefreshCooldownTime(object param = null)
    {
        // Remaining time is the zero timestamp minus the current server time; for example, 86400
        // minus 86340 leaves 60. At zero or below the timer stops, but the label is still written
        // once with that value.
        int dTime = _zeroTime - NTPManger.Instance.time;
        if (dTime <= 0)
        {
            Timers.inst.Remove(RefreshCooldownTime);
        }

        mainNode.cooldownLabel.text = _dateTimeFormatter.GetFormatString(dTime);
    }

    private void checkBigInfoEvent()
    {
        showCheckInfoWindow(_bigPrizeConfigData, string.Empty);
    }

    private void checkSmallInfoEvent()
    {
        // The small prize passes "FullUrl" as the type and the big prize passes an empty string.
        showCheckInfoWindow(_littlePrizeConfigData, "FullUrl");
    }

    private void showCheckInfoWindow(ObjectConfig config, string type)
    {
        // _littlePrizeConfigData stays null when the window opened in cooldown, because Reload
        // never loaded a small prize, so the tap is ignored.
        if (config == null)
        {
            return;
        }

        CheckInfoWindow window = new CheckInfoWindow(config, type);
        SingletonData < PopupManager > .Instance.ShowWindow(window);
    }
}
