/*
 * Runs the game's start-up configuration in two guarded phases and routes WebSocket events to
 * popups for the user. Awake reloads user data, sets tween and logging options by build type and
 * registers the FairyGUI binders. Start reads the global controller, applies sound, font and UI
 * defaults, and subscribes handlers to WebSocketManager events. Each phase sets its flag only at
 * its end, so calls after a completed run do nothing. AddCommonPackage and RemoveCommonPackage
 * load and unload a fixed set of UI packages as a pair.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using UnityEngine;

public sealed class SettingManager : SingletonData<SettingManager>
{
    /// <summary>
    /// These flags are set at the very end of Awake and Start, so if a step throws first, the next
    /// call repeats the whole phase.
    /// </summary>
    private bool hasAwoke = false;
    private bool hasStarted = false;


    public void Awake()
    {
        if (hasAwoke)
        {
            return;
        }
        // Reloaded before the rest of start-up; the WebSocket callbacks wired in Start read userId
        // from this data.
        DataHandler<UserDataHandler>.Instance.ReloadUserData();

        Common.Log(string.Format("Application.version {0}", Application.version));
        
        // Production: DOTween recycles tweens with safe mode on and logs only errors, Unity's
        // logger drops plain Log messages by filtering at Warning, BestHTTP logging is off, and
        // exceptions in FairyGUI tween callbacks are caught. Other builds turn safe mode off, log
        // verbosely and let callback exceptions propagate. Both branches preallocate 12000
        // tweeners and 800 sequences.
        if (CommonConfig.IsProduction())
        {
            DOTween.Init(true, true, LogBehaviour.ErrorsOnly).SetCapacity(12000, 800);
            Debug.unityLogger.logEnabled = true;
			Debug.unityLogger.filterLogType = LogType.Warning;
            BestHTTP.HTTPManager.Logger.Level = BestHTTP.Logger.Loglevels.None;
            GTween.catchCallbackExceptions = true;
        }
        else
        {
            DOTween.Init(true, false, LogBehaviour.Verbose).SetCapacity(12000, 800);
            Debug.unityLogger.logEnabled = true;
			BestHTTP.HTTPManager.Logger.Level = BestHTTP.Logger.Loglevels.All;
            GTween.catchCallbackExceptions = false;
        }

        Common.PropertyTestLog("Profile DOTween inited ");

        // Each package's binder must run before any of that package's components are created, so
        // that FairyGUI instantiates the bound classes.
        CommonUI.CommonUIBinder.BindAll();
        Battle.BattleBinder.BindAll();
        ButtonUI.ButtonUIBinder.BindAll();
        LoadingUI.LoadingUIBinder.BindAll();
        EducationUI.EducationUIBinder.BindAll();
        ForemanUI.ForemanUIBinder.BindAll();
        StorageUI.StorageUIBinder.BindAll();
        BackpackUI.BackpackUIBinder.BindAll();
        BattleOverUI.BattleOverUIBinder.BindAll();
        OfflineRewardUI.OfflineRewardUIBinder.BindAll();
        VisitUI.VisitUIBinder.BindAll();
        TestUI.TestUIBinder.BindAll();
        GuideUI.GuideUIBinder.BindAll();
        TransitionUI.TransitionUIBinder.BindAll();
        CowboyPackUI.CowboyPackUIBinder.BindAll();
        EmailUI.EmailUIBinder.BindAll();
        QuestionnaireUI.QuestionnaireUIBinder.BindAll();
        BoostUI.BoostUIBinder.BindAll();
        FeedbackUI.FeedbackUIBinder.BindAll();
        NotificationRegisterUI.NotificationRegisterUIBinder.BindAll();
        ShopUI.ShopUIBinder.BindAll();
        GameSettingUI.GameSettingUIBinder.BindAll();
        GameCreditsUI.GameCreditsUIBinder.BindAll();
        MantoInfoUI.MantoInfoUIBinder.BindAll();
        ChampionBoardUI.ChampionBoardUIBinder.BindAll();
        LeagueUI.LeagueUIBinder.BindAll();
        LevelUpUI.LevelUpUIBinder.BindAll();
        NetworkLoadingUI.NetworkLoadingUIBinder.BindAll();
        FacebookUI.FacebookUIBinder.BindAll();
        FreeRewardsUI.FreeRewardsUIBinder.BindAll();
        AllianceUI.AllianceUIBinder.BindAll();
        SetDecorationUI.SetDecorationUIBinder.BindAll();
        TrainOrdersUI.TrainOrdersUIBinder.BindAll();
        PVEUI.PVEUIBinder.BindAll();
        DailyUI.DailyUIBinder.BindAll();
        EquipmentForgeUI.EquipmentForgeUIBinder.BindAll();
        ChallengeUI.ChallengeUIBinder.BindAll();
        CowboyPieceUI.CowboyPieceUIBinder.BindAll();
        InviteRewardUI.InviteRewardUIBinder.BindAll();
        ShareUI.ShareUIBinder.BindAll();
        SpinRewardUI.SpinRewardUIBinder.BindAll();
        VIPUI.VIPUIBinder.BindAll();
        OrderChestUI.OrderChestUIBinder.BindAll();
        TrialUI.TrialUIBinder.BindAll();
        DailyQuestsUI.DailyQuestsUIBinder.BindAll();
        RaidUI.RaidUIBinder.BindAll();
        GetForemanUI.GetForemanUIBinder.BindAll();
        RateUI.RateUIBinder.BindAll();
        CheckInfoUI.CheckInfoUIBinder.BindAll();
        EducationAllianceUI.EducationAllianceUIBinder.BindAll();
        SpeedUpPropsUI.SpeedUpPropsUIBinder.BindAll();
        FAQUI.FAQUIBinder.BindAll();
        InviteFriendsUI.InviteFriendsUIBinder.BindAll();
        EventPackUI.EventPackUIBinder.BindAll();
        ChatUI.ChatUIBinder.BindAll();
        NextDayRewardTipsUI.NextDayRewardTipsUIBinder.BindAll();
        TimeRewardUI.TimeRewardUIBinder.BindAll();
        UnlockMantoUI.UnlockMantoUIBinder.BindAll();
        SpeedUpPropsUseUI.SpeedUpPropsUseUIBinder.BindAll();
        MantoRewardUI.MantoRewardUIBinder.BindAll();
        hasAwoke = true;

        Common.PropertyTestLog("Profile FairyGUI Binder ");
    }

    public void Start()
    {
        if (hasStarted)
        {
            return;
        }
        

        var controller = GlobalController.Instance;

        Debug.LogFormat("GlobalController instance {0}", controller.GetInstanceID());
        Common.PropertyTestLog("Profile GlobalController inited ");


        GameSoundManager.startConfigAll();
        Common.PropertyTestLog("Profile GameSoundManager inited ");


        SetDefaultFont();

        FairyGUI.UIConfig.modalLayerColor = new Color(0, 0, 0, 1f);
        FairyGUI.UIConfig.touchScrollSensitivity = 80;
        // FairyGUI buttons play this clip by default; SoundManager.setSFXMuted silences it by
        // setting the stage sound volume to zero.
        FairyGUI.UIConfig.buttonSound = new NAudioClip(GameSoundManager.loadButtonSFX());

        Common.PropertyTestLog("Profile UIConfig inited ");


        // Handlers are attached with +=, and the hasStarted guard keeps them from being subscribed
        // a second time.
        var webSocketManager = SingletonData<GameHTTP.WebSocketManager>.Instance;
        webSocketManager.GetUserIdEvent += () =>
        {
            return DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        };

        webSocketManager.GetTokenEvent += () =>
        {
            WebSocketGetToken();
        };

        webSocketManager.ResponseErrorEvent += (title, errorCode, popupType, useFloatConfirm, action) =>
        {
            WebSocketResponseError(title, errorCode, popupType, useFloatConfirm, action);
        };

        webSocketManager.NewAppVersionEvent += () =>
        {
            WebSocketNewAppVersion();
        };

        webSocketManager.MaintanceEvent += (restoreTime) =>
        {
            WebSocketMaintance(restoreTime);
        };

        webSocketManager.ConnectFailEvent += () =>
        {
            // Connection failure and forced logout both go through WebSocketHandleError, each with
            // its own localized message.
            WebSocketHandleError(Common.LocalizedStringForKey("Plase try later and reload"));
        };

        webSocketManager.ForceOfflineEvent += () =>
        {
            WebSocketHandleError(Common.LocalizedStringForKey("Accout login through other device"));
        };

        webSocketManager.DispatchMessageEvent += (message) =>
        {
            DataHandler<MessageDataHandler>.Instance.ReceiveMessage(message);
        };

        hasStarted = true;
    }

    private bool hasCommonPackageLoaded = false;
    /// <summary>
    /// Adds the twelve shared UI packages once. RemoveCommonPackage removes the same twelve and
    /// clears the flag, so a package added here must also be added to that list.
    /// </summary>
    public void AddCommonPackage()
    {
        if (hasCommonPackageLoaded)
        {
            return;
        }
        CacheManager.AddPackage("CommonUI");
        CacheManager.AddPackage("CommonBgUI");
        CacheManager.AddPackage("ButtonUI");
        CacheManager.AddPackage("NoFiliterUI");
        CacheManager.AddPackage("GuideUI");
        CacheManager.AddPackage("NetworkLoadingUI");
        CacheManager.AddPackage("EduAlphaBgUI");
        CacheManager.AddPackage("EduCommonBgUI");
        CacheManager.AddPackage("MantoBgUI");
        CacheManager.AddPackage("BoostUI");
        CacheManager.AddPackage("RedGradeAniUI");
        CacheManager.AddPackage("GroundBgUI");
        hasCommonPackageLoaded = true;
    }

    public void RemoveCommonPackage()
    {
        if (!hasCommonPackageLoaded)
        {
            return;
        }
        CacheManager.RemovePackage("CommonUI");
        CacheManager.RemovePackage("CommonBgUI");
        CacheManager.RemovePackage("ButtonUI");
        CacheManager.RemovePackage("NoFiliterUI");
        CacheManager.RemovePackage("GuideUI");
        CacheManager.RemovePackage("NetworkLoadingUI");
        CacheManager.RemovePackage("EduAlphaBgUI");
        CacheManager.RemovePackage("EduCommonBgUI");
        CacheManager.RemovePackage("MantoBgUI");
        CacheManager.RemovePackage("BoostUI");
        CacheManager.RemovePackage("RedGradeAniUI");
        CacheManager.RemovePackage("GroundBgUI");
        hasCommonPackageLoaded = false;
    }

    /// <summary>
    /// A userId of 0 is treated as no user, and no login request is made. Otherwise WebLogin is
    /// called with only the userId.
    /// </summary>
    private void WebSocketGetToken()
    {
        int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        if (userId == 0)
        {
            return;
        }

        var config = new Dictionary<string, object>
        {
            {"userId", userId}
        };

        DataHandler<UserDataHandler>.Instance.WebLogin(config);
    }

    /// <summary>
    /// Looks up the message by error code; code 12, for example, reads the key "ServerErrorKey12".
    /// Popup types other than Confirm, Restart and Reload leave onOK null, and nothing is shown.
    /// Confirm closes with no action, Restart passes errorCode to the supplied action, and Reload
    /// reloads the loading scene with a generic retry message. Restart and Reload also set
    /// CheckPopup to false.
    /// </summary>
    private void WebSocketResponseError(string title, ServerErrorCode errorCode,
        GameHTTP.ErrorPopupType popupType, bool useFloatConfirm, GameHTTP.OnRestart action)
    {
        var content = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int) errorCode));
        CommonUI.AlertWindowOkEvent onOK = null;
        var checkPopup = true;
        switch (popupType)
        {
            case GameHTTP.ErrorPopupType.Confirm:
                onOK = () => { };
                break;
            case GameHTTP.ErrorPopupType.Restart:
                onOK = () => { action(errorCode); };
                checkPopup = false;
                break;
            case GameHTTP.ErrorPopupType.Reload:
                onOK = () =>
                {
                    SingletonData<PopupManager>.Instance.ReloadLoadingScene();
                };
                checkPopup = false;
                content = Common.LocalizedStringForKey("Plase try later and reload");
                break;
        }

        if (onOK == null)
        {
            return;
        }

        // Positive codes show a plain alert, or a floating confirmation at half the education
        // node's height when useFloatConfirm is set; nothing appears if there is no education
        // node. onOK is not attached on this branch, so the earlier choice only decides whether
        // anything appears. Codes of 0 or below show an alert wired to onOK.
        if ((int) errorCode > 0)
        {
            if (useFloatConfirm)
            {
                var educationNode = EducationUI.EducationNode.educationNode;
                if (educationNode == null)
                {
                    return;
                }
                educationNode.PlayConfirmAni(content, educationNode.actualHeight / 2f);
            }
            else
            {
                var window = new CommonUI.SimpleAlertWindow(title, content);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        }
        else
        {
            var window = new CommonUI.SimpleAlertWindow(title, content, onOK);
            window.CheckPopup = checkPopup;
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
    }

    /// <summary>
    /// Confirming opens the app URL from CommonConfig and then reloads the loading scene. The
    /// button title is set after ShowWindow.
    /// </summary>
    private void WebSocketNewAppVersion()
    {
        var window = new CommonUI.SimpleAlertWindow(
            Common.LocalizedStringForKey("New version coming!"),
            Common.LocalizedStringForKey("New version released! Explore more function!"),
            () =>
            {
                Application.OpenURL(CommonConfig.GetAppUrl());
                SingletonData<PopupManager>.Instance.ReloadLoadingScene();
            }
        );
        window.CheckPopup = false;
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        window.ConfirmButton.title = Common.LocalizedStringForKey("UpdateTitle");
    }

    /// <summary>
    /// Cleans the WebSocketManager before showing the alert, whose confirm action reloads the
    /// loading scene.
    /// </summary>
    private void WebSocketHandleError(string content)
    {
        SingletonData<GameHTTP.WebSocketManager>.Instance.Clean();

        var window = new CommonUI.SimpleAlertWindow(string.Empty, content,
            () => { SingletonData<PopupManager>.Instance.ReloadLoadingScene(); });
        window.CheckPopup = false;
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        window.ConfirmButton.title = Common.LocalizedStringForKey("OkTitle");
    }

    /// <summary>
    /// The remaining wait is restoreTime minus the NTP time, clamped at zero. restoreTime 1000 with
    /// a current time of 940 gives 60; a restoreTime already passed gives 0 instead of a negative
    /// interval.
    /// </summary>
    private void WebSocketMaintance(int restoreTime)
    {
        var restoreInterval =
            DateTimeFormatter.Default.GetFormatString(Mathf.Max(0, restoreTime - NTPManger.Instance.time));
        var window = new CommonUI.SimpleAlertWindow(
            Common.LocalizedStringForKey("System maintaining"),
            string.Format(Common.LocalizedStringForKey("The system is under maintenance. Please re-load after {0}"),
                restoreInterval),
            () => { SingletonData<PopupManager>.Instance.ReloadLoadingScene(); });
        window.CheckPopup = false;
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        window.ConfirmButton.title = Common.LocalizedStringForKey("OkTitle");
    }


    /// <summary>
    /// A null argument falls back to the current language. Null or "en" picks TROIKA, and any other
    /// code, for example "zh", picks SourceHanSansCN-Bold.
    /// </summary>
    public void SetDefaultFont(string lang = null)
    {
        if (lang == null)
        {
            lang = Common.GetCurrentLanguage();
        }
        if (lang == null || lang == "en")
        {
            UIConfig.defaultFont = "res/Fonts/TROIKA";    
        }
        else
        {
            UIConfig.defaultFont = "res/Fonts/SourceHanSansCN-Bold";
        }
    }

    /// <summary>
    /// The singleton's initialization hook; it logs and sets up the server URLs.
    /// </summary>
    protected override void OnInit()
    {
        Common.PropertyTestLog("OnInit ");
        CommonConfig.InitServerUrl();
    }
}
