/*
 * Popup that presents a foreman, built either from config defaults or from an owned ForemanData.
 * It shows grade stars, attributes, level and a skeleton animation, plus a share button that
 * displays the share reward. When constructed with showAd, the show animation is skipped and the
 * window stays hidden while OnShown may open an ad window. When the ad window finishes, it calls
 * ShowInfo, which reveals this window and reloads the foreman from the data cache. Closing through
 * CloseBtnEvent posts PlayRewardAniNotification first.
 */
using System;
using System.Collections.Generic;
using CommonUI;
using Spine;
using Spine.Unity;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;
using GameUISource;


public class GetForemanWindow : PopupWindow<GetForemanUI.GetForemanNode> {
    private BaseUISource            _uiSource;
    private ForemanConfig           _foremanConfig;
    private ForemanData             _foremanData;
    private SkeletonAnimation       _cowboyAniSa;
    private bool                    _showAd;

    /// <summary>
    /// In the config-only form _foremanData stays null. reloadInfo then uses the config's default
    /// grade and level, and the ad path in OnShown stops early.
    /// </summary>
    public GetForemanWindow(ForemanConfig foremanConfigData, bool showAd = false)
    {
        InitUI();
        _foremanConfig = foremanConfigData;
        _showAd = showAd;
    }

    public GetForemanWindow(ForemanData foremanData, bool showAd = false)
    {
        InitUI();
        _foremanData   = foremanData;
        _foremanConfig = _foremanData.Config;
        _showAd = showAd;
    }

    void InitUI()
    {
        _uiSource = new BaseUISource (true, "GetForemanUI");
        this.AddUISource (_uiSource);
        this.PackageName  = "GetForemanUI";
        this.ResourceName = "GetForemanNode";
    }

    public override void Dispose() {
        _uiSource.RemovePackage();
        _mainNode.okBtn.onClick.Remove(CloseBtnEvent);
        NotificationCenter.Default.RemoveRegister("GetShareRewardNotification", this);
        NotificationCenter.Default.RemoveRegister("ShareSuccessNotification", this);
        base.Dispose();
    }

    protected override void DoShowAnimation()
    {
        // With an ad pending, the window is hidden and OnShown is called directly instead of
        // running the show animation.
        if(_showAd)
        {
            visible = false;
            OnShown();
        }
        else
        {
            base.DoShowAnimation();
        }
    }

    protected override void OnShown()
    {
        base.OnShown();
        if (!_showAd)
            return;

        var adModuleData = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;
        if ( adModuleData == null)
        {
            Debug.LogError("AnimatEvent adModuleData is null");
            return;
        }

        if(_foremanData == null)
        {
            Debug.LogError("AnimatEvent _foremanData is null");
            return;
        }

        // App quit is blocked until ShowInfo clears it, which covers the time the ad window is
        // open.
        ProhibitAppQuit = true;
        // The ad window is offered only when the ad module allows it for the foreman's default
        // grade and no guide is running; otherwise the info is revealed at once.
        if(adModuleData.CanPlayUpgradeCowboyAd(_foremanData.Config.DefaultGrade) && !DataHandler<GuideDataHandler>.Instance.IsGuiding)
        {
            var openPackageWindow = new OpenPackageAdWindow(_foremanData,ShowInfo);
			SingletonData<PopupManager>.Instance.ShowWindow(openPackageWindow);
        }
        else
        {
            ShowInfo();
        }
    }

    void ShowInfo(int grade = -1)
    {
        visible = true;

        if (_foremanData != null)
        {
            // Fetches the cached record by Id again, so reloadInfo draws the latest cached state
            // rather than the object given to the constructor.
            _foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(_foremanData.Id);
            reloadInfo();
        }

        ProhibitAppQuit = false;
        // Pairs with OnInit, which makes OK untouchable when _showAd is set; here OK becomes
        // touchable again once the info is shown.
        _mainNode.okBtn.touchable = _showAd;
    }

    protected override void OnInit() {
        base.OnInit ();
        reloadInfo ();
        _mainNode.status.selectedPage = "promoted";
        _mainNode.okBtn.onClick.Add(CloseBtnEvent);
        _mainNode.shareBtn.onClick.Add(shareBtnEvent);
        // Both registrations are removed by name in Dispose, so any new one needs a matching
        // RemoveRegister there.
        NotificationCenter.Default.Register("GetShareRewardNotification", this, (NotificationMessage msg)=>{
            reloadFbBtn();
        });

        NotificationCenter.Default.Register("ShareSuccessNotification", this, (NotificationMessage msg)=>{
            var confirmNode =  _mainNode.confirmNode as CommonUI.ConfirmAniNode;
            confirmNode.playAni("successfully",confirmNode.y);
        });

        reloadFbBtn();
        _mainNode.type.selectedPage = "none";
        _mainNode.okBtn.touchable = !_showAd;
    }

    void reloadFbBtn()
    {
        var shareRewardCount = DataHandler<ShareDataHandler>.Instance.shareRewardCount;
        var fbBtn = _mainNode.shareBtn as ButtonUI.FBButton1;
        // The reward page shows until the share reward count equals the configured limit. The icon
        // and count come from the first reward of the share reward config.
        fbBtn.status.selectedPage = shareRewardCount != ConfigHandler<CommonDataHandler>.Instance.fbShareRewardLimitCount ? "reward":"none";
        var rewardConfig =  ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(ConfigHandler<CommonDataHandler>.Instance.fbShareReward);
        var getReward =  rewardConfig.FirstReward;
        var objConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(getReward.Key);
        fbBtn.rewardIcon.icon = objConfig.Url;
        fbBtn.rewardCount.text = string.Format("X{0}",ObjectConvert.toMPString(getReward.Count));
    }

    void reloadInfo()
    {
        var hasForeman          = _foremanData != null;
        var grade               = hasForeman ? _foremanData.Grade : _foremanConfig.DefaultGrade;
        var level               = hasForeman ? _foremanData.Level : _foremanConfig.DefaultLevel;

        var starNode            = _mainNode.starNode as CommonUI.StarGradeNode;
        starNode.reload(grade);

        _mainNode.cowboyNameLabel.text  = Common.LocalizedStringForKey(_foremanConfig.GetObjectData.Title);
        var heroInfoNode        = _mainNode.heroInfoNode as CommonUI.ForemanAttributeNode;
        if(hasForeman)
        {
            heroInfoNode.reloadData(_foremanData);
        }
        else
        {
            heroInfoNode.reloadData(_foremanConfig);
        }
        _mainNode.levelNode.text = ObjectConvert.toString(level);
        var cowboyUrl           = string.Format("Foreman{0}",_foremanConfig.Id);
        // The graph is reset to unit scale before the skeleton is created on it, then enlarged 2.7
        // times. This way each call to reloadInfo starts from the same scale.
        _mainNode.cowboyAniGraph.scale = new Vector2(1, 1);
        _cowboyAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(cowboyUrl, 2f, _mainNode.cowboyAniGraph);
        _mainNode.cowboyAniGraph.scale = new Vector2(2.7f, 2.7f);
        _cowboyAniSa.runSeriesAnimation(new[]{"watch_hold2","watch_hold1"});
    }

    public override void CloseBtnEvent()
    {
        // Posted before the base close, so listeners can play the reward animation on every close
        // through this method, including the OK button.
        NotificationCenter.Default.Post("PlayRewardAniNotification");
        base.CloseBtnEvent();
    }

    void shareBtnEvent()
    {
    }




}
