/*
 * Offers a free level or grade upgrade for a foreman, paid for by watching an ad, by a VIP ad
 * skip, or by a cost. OnInit wires both buttons, starts a repeating timer that refreshes the ad
 * button, reads the VIP skip status and plays the foreman's Spine animation. It also subscribes to
 * the ad result, which submits the upgrade, and to the upgrade result, which closes the window,
 * and then calls reload to fill the current and target panels from the weight config. On close,
 * the show delegate gets the target grade if an ad was viewed or a paid or skip path was taken.
 * Otherwise a rejection time is saved and the delegate gets -1. Dispose removes the timer and both
 * subscriptions.
 */
using DG.Tweening;
using FairyGUI;
using CowboyPackUI;
using System;
using UnityEngine;
using CommonUI;
using ButtonUI;
using Spine.Unity;
using VipPrivilageType = VipPrivilegeType;
using LeaderBoard;

public class OpenPackageAdWindow : PopupWindow<OpenPackageAdNode>
{
    private BaseUISource _uiSource;

    private ForemanData _foremanData;
    private AdModuleData _adModuleData;

    private SkeletonAnimation _cowbowAniSa;

    private OpenPackageOnShowDelegate _openPackageOnShowEvent;

    //The weight of the data being upgraded
    private UpgradeCowboyAdWeightConfig _upgradeCowboyAdWeightConfig;

    //Upgraded grades
    private int _upgradeGrade;


    /// <summary>
    /// _isViewAd is set when a video ad reports it was shown. _isCost is set by the cost and
    /// VIP-skip paths. _isUpgrade and _isPromote are chosen in reload and decide which hook
    /// animations play. _isVip holds the ad-skip privilege.
    /// </summary>
    private bool _isViewAd,_isUpgrade,_isPromote,_isCost,_isVip;


    public OpenPackageAdWindow( ForemanData foremanData, OpenPackageOnShowDelegate openPackageOnShowEvent )
    {
        _uiSource = new BaseUISource(true, "CowboyPackUI");
        AddUISource(_uiSource);
        
        PackageName = "CowboyPackUI";
        ResourceName = "OpenPackageAdNode";

        _foremanData = foremanData;
        _openPackageOnShowEvent = openPackageOnShowEvent;
    }

    /// <summary>
    /// No show tween is played; OnShown is called directly.
    /// </summary>
    protected override void DoShowAnimation()
    {
        OnShown();
    }

    protected override void OnShown()
    {
        base.OnShown();

        ProhibitAppQuit = true;
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.adButton.onClick.Add( adBtnEvent );
        _mainNode.costBtn.onClick.Add( costBtnEvent );

        // In FairyGUI Timers, a repeat count of 0 repeats forever. The immediate call sets the
        // button state without waiting the first second.
        Timers.inst.Add( 1f, 0, reloadAdBtn );
        reloadAdBtn();

        // reloadStatus sets _isVip, which reload and the hooks read, so it has to run before
        // reload.
        reloadStatus();
        _isVip = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege((int)VipPrivilageType.adSkip);
        playForemanAni();

        GameLib.NotificationCenter.NotificationCenter.Default.Register( "PlayAdResult", this, ( GameLib.NotificationCenter.NotificationMessage msg )=> 
        {
            bool isShow = ObjectConvert.toBool( msg.UserInfo );
            // The upgrade is submitted only when an ad was actually shown and this window had
            // started it through the ad button.
            if( isShow && _isViewAd )
            {
                DataHandler<AdModuleDataHandler>.Instance.WebUpgradeCowboyAd( _foremanData.Id, "ad", _upgradeCowboyAdWeightConfig.WeightId );
            }
        } );

        // Any upgrade result message closes the window, whatever its content.
        GameLib.NotificationCenter.NotificationCenter.Default.Register( "UpgradeCowboyAdResult", this, ( GameLib.NotificationCenter.NotificationMessage msg )=> 
        {
            CloseBtnEvent();
        } );

        _adModuleData = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;

        reload();

        // The animation's timeline hooks call the level or star animation and the button animation
        // at their marked points.
        _mainNode.animation.SetHook("playLevelAni", playLevelAnimationEvent);
        _mainNode.animation.SetHook("btnAni", btnAnimationEvent);

    }

    protected override void DoHideAnimation()
    {
        const float _TIME = 0.1f;
        Sequence seq = FairyGUIAction.CreateSequence(this);
        // Each tween lasts 0.1 / 6, about 0.017 s: the window scales to zero while fading out, and
        // then CloseAndDispose runs.
        seq.Append( this.DoTweenScale(new Vector2(0, 0), 1/6f*_TIME) ).Join( this.DoTweenFade(0, 1/6f*_TIME) ).AppendCallback(CloseAndDispose);
    }

    public override void Dispose()
    {
        Timers.inst.Remove( reloadAdBtn );

        _uiSource.RemovePackage();
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("UpgradeCowboyAdResult", this);
        base.Dispose();
    }

    protected override void CloseAndDispose()
    {
        // The delegate is cleared after use, so the outcome is reported only once even if closing
        // runs again.
        if( _openPackageOnShowEvent != null )
        {
            if( _isViewAd )
            {
                _openPackageOnShowEvent(_upgradeGrade);
            }
            else if( _isCost )
            {
                _openPackageOnShowEvent(_upgradeGrade);
            }
            else
            {
                // The rejection time is saved on the upgrade-ad data keyed by the foreman's
                // default grade, the same key reload uses.
                UpgradeCowboyAdData upgradeCowboyAdData = _adModuleData.GetUpgradeCowboyAdData( _foremanData.Config.DefaultGrade );
                upgradeCowboyAdData.SaveRejectTime();

                _openPackageOnShowEvent( -1 );
            }

            _openPackageOnShowEvent = null;
        }

        base.CloseAndDispose();
    }


    private void reload()
    {
        CowboyLevelNode levelNode = _mainNode.levelNode as CowboyLevelNode;
        levelNode.title = ObjectConvert.toString( _foremanData.Level );

        _mainNode.cowboyNameLabel.text = Common.LocalizedStringForKey( _foremanData.GetObjectData.Title );

        _mainNode.nowCowboyIcon.url = _foremanData.GetObjectData.FullUrl;

        StarGradeNode starGradeNode = _mainNode.nowStarNode as StarGradeNode;
        starGradeNode.reload( _foremanData.Grade );

        _mainNode.nowLevelLabel.text = string.Format( Common.LocalizedStringForKey( "LV.{0}" ), _foremanData.Level);


        _mainNode.targetCowboyIcon.url = _foremanData.GetObjectData.FullUrl;

        AdModuleData adModuleData = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;
        UpgradeCowboyAdData upgradeCowboyAdData = adModuleData.GetUpgradeCowboyAdData( _foremanData.Config.DefaultGrade );

        // This weight config fixes the target level, target grade, cost id and weight id that the
        // buttons and the server request use.
        _upgradeCowboyAdWeightConfig = upgradeCowboyAdData.GetWeightConfig();

        OrangeButton17 orangeButton17 = _mainNode.costBtn as OrangeButton17;
        string upgradeCowboyTextStr = string.Format( Common.LocalizedStringForKey("LV.{0}"), _upgradeCowboyAdWeightConfig.Level);

        string adBtnTitleStr = string.Empty, adTitleStr = string.Empty;

        // A higher target level turns the target text green and sets upgrade wording.
        if( _upgradeCowboyAdWeightConfig.Level > _foremanData.Level )
        {
            upgradeCowboyTextStr = string.Format( "[color=#BEFF00]{0}[/color]", string.Format( Common.LocalizedStringForKey("LV.{0}"), _upgradeCowboyAdWeightConfig.Level));

            adBtnTitleStr = Common.LocalizedStringForKey( "adBtnfreeUpgrade" );

            adTitleStr = Common.LocalizedStringForKey( "titleFreeUpgrade" );

            orangeButton17.descLabel.text = Common.LocalizedStringForKey( "Upgrade" ); 

            _isUpgrade = true;
        }

        // This check runs after the level check, so when both level and grade rise, the promote
        // wording replaces the upgrade wording. When neither rises, the titles stay empty.
        if( _upgradeCowboyAdWeightConfig.Grade > _foremanData.Grade )
        {
            adBtnTitleStr = Common.LocalizedStringForKey( "adBtnfreePromote" );

            adTitleStr = Common.LocalizedStringForKey( "titleFreePromote" );

            orangeButton17.descLabel.text = Common.LocalizedStringForKey( "Promote" );

            _isPromote = true;
        }

        _mainNode.titleLabel.text = adTitleStr;

        _mainNode.adButton.title = adBtnTitleStr;

        // For VIP players the ad button shows how many skips have been used out of the limit, for
        // example "(2/5)".
        if( _isVip )
        {
            OpenPackgeAdButton button = _mainNode.adButton as OpenPackgeAdButton;

            int limitCount = DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount;

            int alreadyCount = DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount;

            button.vipSkipDescLabel.text = string.Format( Common.LocalizedStringForKey( "skip ads ({0}/{1})" ), alreadyCount, limitCount );
        }

        _upgradeGrade = _upgradeCowboyAdWeightConfig.Grade;

        _mainNode.targetLevelLabel.text = upgradeCowboyTextStr;

        StarGradeNode starGradeNodeAdBtn = _mainNode.targetStarNode as StarGradeNode;
        starGradeNodeAdBtn.reload( _upgradeGrade );

        // Only the first cost entry is shown. The enough/lack page compares the cash display count
        // against that entry's count.
        ObjectKeyCount ock = ConfigHandler<CostDataHandler>.Instance.GetFirstCost( _upgradeCowboyAdWeightConfig.CostId );

        ObjectConfig upgradeCowboyCost = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig( ock.Key );

        orangeButton17.iconBg.url = upgradeCowboyCost.FullUrl;

        orangeButton17.countLabel.text = ock.Count.toMPString();

        long nowCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData( ResourceType.cash ).ShowCount;

        orangeButton17.status.selectedPage = nowCount >= ock.Count ? "enough" : "lack";

        Sequence seq = FairyGUIAction.CreateSequence(this);
        // After 1.5 s the status controller switches to "playAni".
        seq.AppendInterval(1.5f).OnComplete( ()=> {
            _mainNode.status.selectedPage = "playAni";
        });

        // French and German get a 60-point button title, and all other languages get 100.
        if(Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage()=="de" )
        {
            _mainNode.adButton.titleFontSize = 60;
        }
        else
        {
            _mainNode.adButton.titleFontSize = 100;
        }
       
    }

    private void playLevelAnimationEvent()
    {
        if(_isUpgrade)
        {
            _mainNode.levelAni.Play();
        }

        if( _isPromote )
        {
            _mainNode.starAni.Play();
        }
    }

    private void btnAnimationEvent()
    {
        if(_isVip)
        {
            _mainNode.onlyAdBtnAni.Play();
        }
        else
        {
            _mainNode.adAndCostBtnAni.Play();
        }
    }

    private void adBtnEvent()
    {
        // A VIP who can still skip ads upgrades without watching, on the "ad" type.
        if( _isVip && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd )
        {
            int limitCount = DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount;
            int alreadyCount = DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount;

            // When exactly one skip remains (for example, limit 5 and 4 used), a confirmation
            // alert is shown first, and the upgrade is submitted only from its OK callback.
            if( limitCount - alreadyCount == 1 )
            {
                SimpleAlertWindow sAlertW = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("vipWatchLastTimeTips"), () => 
                {
                    _isCost = true;
                    DataHandler<AdModuleDataHandler>.Instance.WebUpgradeCowboyAd( _foremanData.Id, "ad", _upgradeCowboyAdWeightConfig.WeightId );
                });

                SingletonData<PopupManager>.Instance.ShowWindow(sAlertW);
            }
            else
            {
                _isCost = true;
                DataHandler<AdModuleDataHandler>.Instance.WebUpgradeCowboyAd( _foremanData.Id, "ad", _upgradeCowboyAdWeightConfig.WeightId );
            }
        }
        else
        {
            // The upgrade request itself is sent later by the "PlayAdResult" handler, which also
            // checks this flag.
            _isViewAd = SingletonData<AdsManager>.Instance.ShowVideoAd();
        }
    }

    private void costBtnEvent()
    {
        ObjectKeyCount ock = ConfigHandler<CostDataHandler>.Instance.GetFirstCost( _upgradeCowboyAdWeightConfig.CostId );

        // Affordability is checked against a list holding the single first cost. A failure goes to
        // the shared lack-count handler with the required amount.
        ServerErrorCode result = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough( new System.Collections.Generic.List<ObjectKeyCount>() { ock } );

        if( result != ServerErrorCode.Success )
        {
            PopupManager.ProcessErrorCodeForLackCount( result, ock.Count );
        }
        else
        {
            _isCost = true;
            DataHandler<AdModuleDataHandler>.Instance.WebUpgradeCowboyAd( _foremanData.Id, "cost", _upgradeCowboyAdWeightConfig.WeightId );
        }
    }

    private void reloadAdBtn( object param = null )
    {
        // The ternary binds after &&, so a VIP who can skip always gets an active button. Everyone
        // else sees it grayed while no video ad is available.
        _mainNode.adButton.grayed = _isVip && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd ? false : !SingletonData<AdsManager>.Instance.HasVideoAd;
    }

    private void playForemanAni()
    {
        // The Spine animation name is built from the foreman object's Fid.
        string aniName = string.Format( "Foreman{0}", _foremanData.GetObjectData.Fid );

        _cowbowAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph( aniName, 2f, _mainNode.cowboyAniGraph );
        _mainNode.cowboyAniGraph.scale = new Vector2( 2.8f, 2.8f );

        _cowbowAniSa.runSeriesAnimation(new string[] { "watch_hold2", "watch_hold1" }, 0, true);
    }

    private void reloadStatus()
    {
        _isVip = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege((int)VipPrivilageType.adSkip);
        OpenPackgeAdButton button = _mainNode.adButton as OpenPackgeAdButton;
        // The "vip" page is shown only when the player has the skip privilege and can currently
        // skip.
        button.playerStatus.selectedPage = _isVip && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd ? "vip" : "noVip";
    }
}
