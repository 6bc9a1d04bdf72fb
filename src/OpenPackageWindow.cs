/*
 * Runs the cowboy package opening popup. It asks the server to use the package, keeps the open
 * button untouchable until the CowboyPackageUseResult notification succeeds, then plays the
 * opening animations and reveals the foreman. The result handler fills _foremanData and
 * foremanConfigData, which the later animation handlers read. ShowInfo acts only on its second
 * call: the server result makes the first, and the end of the opening animation, directly or
 * through the upgrade ad window, makes the second.
 */
using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using CowboyPackUI;
using DG.Tweening;
using FairyGUI;
using GameHTTP;
using GameLib;
using GameLib.NotificationCenter;
using UnityEngine;

public class OpenPackageWindow : PopupWindow<OpenPackageNode>
{
    private BaseUISource _uiSource;
    private int _cowboyPackageId;
    private bool isOpenable;
    private ForemanConfig foremanConfigData;

    private SkeletonAnimation _openAniSa;
    private SkeletonAnimation _cowboyEffectSa;
    private SkeletonAnimation _starEffectSa;
    private SkeletonAnimation _cowbowAniSa;

    private int _dollarCount;
    private ForemanData _foremanData;

    /// <summary>
    /// The UI source is synced, so BaseUISource.Load adds the CowboyPackUI package through
    /// CacheManager and fires its callback at once. dollarCount only decides whether closing
    /// triggers the boost check.
    /// </summary>
    public OpenPackageWindow(int cowboyPackageId, int dollarCount = 0)
    {
        _uiSource = new BaseUISource(true, "CowboyPackUI");
        this.AddUISource(_uiSource);
        PackageName = "CowboyPackUI";
        ResourceName = "OpenPackageNode";
        _cowboyPackageId = cowboyPackageId;
        _dollarCount = dollarCount;
    }

    /// <summary>
    /// Unhooks AnimatEvent before dropping the skeleton, then removes all three notification
    /// registrations and the data polling timer. Last, it releases the package that the UI source
    /// added.
    /// </summary>
    public override void Dispose()
    {
        if (_openAniSa != null)
        {
            _openAniSa.state.Event -= AnimatEvent;
            _openAniSa = null;
        }
        NotificationCenter.Default.RemoveRegister("CowboyPackageUseResult", this);
        NotificationCenter.Default.RemoveRegister("ShareSuccessNotification", this);
        NotificationCenter.Default.RemoveRegister("UpgradeCowboyAdResult", this);
        Timers.inst.Remove(CheckDataCallEvent);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    public override void CloseBtnEvent()
    {
        base.CloseBtnEvent();
        // A positive dollar count, such as 50, makes closing ask the boost handler to check
        // BoostUsageDollarCount; the default 0 skips it.
        if (_dollarCount > 0)
        {
            DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        ProhibitAppQuit = true;
        _openAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_240", 1, mainNode.aniGraph);
        _openAniSa.state.Event += AnimatEvent;
        _mainNode.cowboyAniGraph.visible = false;

        _mainNode.closeButton.onClick.Add(CloseBtnEvent);
        _cowboyEffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1, mainNode.effectGraph);
        mainNode.effectGraph.SetScale(1.5f, 1.5f);
        _starEffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_242", 1, mainNode.starGraph);
        _mainNode.status.selectedPage = _cowboyPackageId == 1 ? "senior" : "junior";
        // The use request goes out before any button or notification is wired. A failing code is
        // reported and the window closes at once.
        var errorCode = DataHandler<CowboyPackageDataHandler>.Instance.WebUse(_cowboyPackageId);
        if (errorCode != ServerErrorCode.NoError)
        {
            PopupManager.ProcessErrorCode(errorCode);
            CloseBtnEvent();
            return;
        }
        // The open animation can start only after the result handler below has made the button
        // touchable.
        _mainNode.openPackageBtn.touchable = false;
        _mainNode.openPackageBtn.onClick.Add(OpenPackageEvent);
        _mainNode.shareBtn.onClick.Add(shareBtnEvent);
        reloadFbBtn();
        _mainNode.type.selectedPage = "none";

        // On success this reads the foreman data with the largest id and its config, and builds
        // the foreman skeleton and info panel. It then makes the first ShowInfo call, which only
        // arms isOpenable.
        NotificationCenter.Default.Register("CowboyPackageUseResult", this, msg =>
        {
            var message = (HTTPMessage)msg.UserInfo;
            if (message.ErrorCode != ServerErrorCode.NoError)
            {
                return;
            }
            _mainNode.openPackageBtn.touchable = true;
            _foremanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
            foremanConfigData = DataHandler<ForemanDataHandler>.Instance.GetConfigData(_foremanData.ConfigId);

            ReloadConfigInfo(foremanConfigData);
            
            _mainNode.cowboyAniGraph.scale = new Vector2(2.8f, 2.8f);
            ShowInfo();
        });
        NotificationCenter.Default.Register("ShareSuccessNotification", this, msg =>
        {
            var successfully = (CommonUI.ConfirmAniNode) _mainNode.confirmNode;
            successfully.playAni("successfully", successfully.y);
        });
        
        // After an upgrade ad, the level and attributes are refreshed from the stored _foremanData
        // rather than from its config defaults.
        NotificationCenter.Default.Register("UpgradeCowboyAdResult", this, msg =>
        {
            ReloadInfo(_foremanData);
        });
    }
    

    protected override void OnShown()
    {
        base.OnShown();
        ProhibitAppQuit = true;
    }

    private void reloadFbBtn()
    {
        // The share button shows its reward page while the share reward count differs from the
        // configured limit. Its icon and amount come from the first entry of the configured share
        // reward.
        var count = DataHandler<ShareDataHandler>.Instance.shareRewardCount;
        var btn = (ButtonUI.FBButton1) _mainNode.shareBtn;
        btn.status.selectedPage = count != ConfigHandler<CommonDataHandler>.Instance.fbShareRewardLimitCount
            ? "reward"
            : "none";
        var reward = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(ConfigHandler<CommonDataHandler>.Instance.fbShareReward);
        var objectKeyCount = reward.FirstReward;
        var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
        btn.rewardIcon.icon = objectConfig.Url;
        btn.rewardCount.text = $"X{ObjectConvert.toMPString(objectKeyCount.Count)}";
    }

    
    /// <summary>
    /// A grade of -1 uses the config default: a default grade of 3 gives star animation ui3, while
    /// grade 5 gives ui5. ShowUiEvent is scheduled once, after the star animation's duration.
    /// </summary>
    private void PlayOpenEndAni(int grade = -1)
    {
        var grade_ani = "ui" + foremanConfigData.DefaultGrade;
        if (grade != -1)
        {
            grade_ani = "ui" + grade;
        }
        _cowboyEffectSa.setAnimationForTrack(0, "down2", true);
        var star = _starEffectSa.setAnimationForTrack(0, grade_ani, false);
        Timers.inst.Add(star.Animation.Duration, 1, ShowUiEvent);
    }

    /// <summary>
    /// Plays the opened transition, lifts the quit block set in OnInit and OnShown, and drops its
    /// own timer entry.
    /// </summary>
    private void ShowUiEvent(object param)
    {
        mainNode.openedTra.Play();
        ProhibitAppQuit = false;
        Timers.inst.Remove(ShowUiEvent);
    }
    
    /// <summary>
    /// Ids 2 and 3 play the junior sound with animation ui1, and id 1 plays the senior sound with
    /// ui2. Any other id keeps the senior sound with an empty animation name.
    /// </summary>
    private void OpenPackageEvent()
    {
        _mainNode.openPackageBtn.touchable = false;
        mainNode.packGroup.visible = false;
        var sfxAudioClip = CommonDefine.OpenSeniorPackageSFX;
        var aniName = string.Empty;
        if (_cowboyPackageId == 2)
        {
            sfxAudioClip = CommonDefine.OpenJuniorPackageSFX;
            aniName = "ui1";
        }
        else if (_cowboyPackageId == 1)
        {
            sfxAudioClip = CommonDefine.OpenSeniorPackageSFX;
            aniName = "ui2";
        }
        else if (_cowboyPackageId == 3)
        {
            sfxAudioClip = CommonDefine.OpenJuniorPackageSFX;
            aniName = "ui1";
        }

        _openAniSa.setAnimationForTrack(0, aniName, false);
        // 播放開卡音效
        GameSoundManager.playSFX(sfxAudioClip);

        // 降低音樂音量
        float chestAudioLength = SoundManager.getAudioLength(CommonDefine.OpenChestSFX);
        // Music drops to 70 percent of the player's setting, e.g. 1.0 to 0.7. ResetBgmVol restores
        // it after the length of the chest open sound.
        float bgmVol = SoundManager.getMusicVolumeSetting();
        AudioController.SetCategoryVolume("Music", bgmVol * 0.7f);
        Timers.inst.Add(chestAudioLength, 1, ResetBgmVol);
    }

    /// <summary>
    /// AnimatEvent handles the openEnd event of the opening skeleton. If that event arrives before
    /// _foremanData is set, a timer polls every second, repeating without limit, until
    /// CheckDataCallEvent finds the data.
    /// </summary>
    private void AnimatEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == "openEnd")
        {
            if(_foremanData == null)
            {
                Debug.LogWarning("AnimatEvent _foremanData is null");
                Timers.inst.Add(1f, -1, CheckDataCallEvent);
                return;
            }
            playEndOpenEnd();
        }
    }

    /// <summary>
    /// Removes its own repeating timer before continuing, so the reveal runs once.
    /// </summary>
    private void CheckDataCallEvent(object param = null)
    {
        if (_foremanData != null)
        {
            Timers.inst.Remove(CheckDataCallEvent);
            playEndOpenEnd();
        }
    }

    /// <summary>
    /// If the foreman's default grade allows an upgrade ad, the ad window receives ShowInfo as its
    /// callback. Otherwise ShowInfo is called here directly.
    /// </summary>
    private void playEndOpenEnd()
    {
        var adData = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;
        
        _mainNode.cowboyAniGraph.visible = true;
        _mainNode.cowboyAniGraph.scale = new Vector2(2.8f, 2.8f);
        _cowbowAniSa.runSeriesAnimation(new string[] { "watch_hold2", "watch_hold1" }, 0, true);
        if (adData.CanPlayUpgradeCowboyAd(_foremanData.Config.DefaultGrade))
        {
            var window = new OpenPackageAdWindow(_foremanData, ShowInfo);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
        else
        {
            ShowInfo();
        }
    }

    /// <summary>
    /// The first call only sets isOpenable. Later calls switch to the open page, play the grade
    /// animation and post the guide notification; a grade of -1 means the config default.
    /// </summary>
    private void ShowInfo(int grade = -1)
    {
        if (isOpenable)
        {
            _mainNode.status.selectedPage = "open";
            PlayOpenEndAni(grade);
            NotificationCenter.Default.Post("GuideStepInTouchOpenChestButtonNotification");
        }
        else
        {
            isOpenable = !isOpenable;
        }
    }

    private void ReloadConfigInfo(ForemanConfig foremanConfig)
    {
        PlayForemanAni(foremanConfig);
        _mainNode.cowboyNameLabel.text = Common.LocalizedStringForKey(foremanConfig.GetObjectData.Title);
        var node = (CommonUI.ForemanAttributeNode) _mainNode.heroInfoNode;
        node.reloadData(foremanConfig);
        _mainNode.levelNode.text = ObjectConvert.toString(foremanConfig.DefaultLevel);
    }

    private void ResetBgmVol(object param = null)
    {
        var bgmVol = SoundManager.getMusicVolumeSetting();
        AudioController.SetCategoryVolume("Music", bgmVol);
        Timers.inst.Remove(ResetBgmVol);
    }

    private void shareBtnEvent()
    {
    }

    /// <summary>
    /// The skeleton name is Foreman followed by the object data's Fid, e.g. Fid 12 gives Foreman12.
    /// The result replaces _cowbowAniSa, which playEndOpenEnd animates.
    /// </summary>
    private void PlayForemanAni(ForemanConfig foremanConfigData)
    {
        var aniName = string.Format("Foreman{0}", foremanConfigData.GetObjectData.Fid);
        _cowbowAniSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph(aniName, 2, _mainNode.cowboyAniGraph);
    }
    
    private void ReloadInfo(ForemanData foremanData)
    {
        _mainNode.levelNode.text = ObjectConvert.toString(foremanData.Level);
        var node = (CommonUI.ForemanAttributeNode) _mainNode.heroInfoNode;
        node.reloadData(foremanData);
    }
}
