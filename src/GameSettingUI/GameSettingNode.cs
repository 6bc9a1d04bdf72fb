/*
 * Drives the game settings panel, which switches between a "userInfo" page and a "language" page.
 * Construction fills each section from the user, sound, language and unlock data and wires the
 * buttons. It also registers four notifications that redraw the avatar, name or Facebook button
 * when that data changes, and the same four are removed on disposal. The language page is a
 * virtual list of configured languages; picking a different one asks for confirmation, then
 * reloads localization, fonts and the home scene. Starting a Facebook bind disables its button
 * until the bind result arrives, and a successful bind plays a reward window.
 */
using FairyGUI;
using System.Collections.Generic;
using CommonUI;
using GameLib.NotificationCenter;
using GameHTTP;
using UnityEngine;

namespace GameSettingUI
{
    public class GameSettingNode : GComponent
    {
        public const string URL = "ui://qrhivvygbqbxe";

        /// <summary>
        /// Loaded once at construction. The renderer indexes into it, and the list's item count is
        /// set from its length.
        /// </summary>
        private List<LocalizableConfig> _languageList;

        public Controller status;

        public GLabel bgNode;

        public GButton closeButton;

        public GButton backButton;

        public GImage bg2;

        public GameSettingUserInfoNode userInfoNode;

        public GList languageList;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            ReloadUserInfo();
            ReloadUserName();
            ReloadAvatarView();
            RleoadFBButtonView();
            ReloadGameVoiceView();
            ReloadLanguageView();
            ReloadRateView();

            // The panel opens on the user info page. The language button and the back button both
            // toggle between the two pages.
            status.selectedPage = "userInfo";
            userInfoNode.fbBtn.onClick.Add(FBButtonEvent);

            // The count on the bind button comes from the first reward of the configured login
            // reward entry; a count of 50, for example, shows "X50".
            RewardConfig fbLoginRewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(ConfigHandler<CommonDataHandler>.Instance.fbLoginReward);
            long count = fbLoginRewardConfig.FirstReward.Count;
            userInfoNode.fbBtn.countLabel.text = string.Format("X{0}", count);

            userInfoNode.renameBtn.onClick.Add(renameBtnEvent);

            userInfoNode.creditsBtn.onClick.Add(creditsBtnEvent);
            userInfoNode.musicBtn.onClick.Add(MusicBtnEvent);
            userInfoNode.soundEffectBtn.onClick.Add(SoundEffectBtnEvent);
            userInfoNode.languageBtn.onClick.Add(LanguageBtnEvent);
            userInfoNode.rateBtn.onClick.Add(rateBtnEvent);

            // Back shares the language handler, so from the language page it returns to user info.
            backButton.onClick.Add(LanguageBtnEvent);

            languageList.itemRenderer = ListItemRenderer;
            languageList.SetVirtual();
            languageList.onClickItem.Add(onClickLanguageItem);
            _languageList = ConfigHandler<LocalizableDataHandler>.Instance.GetLanguageList();
            languageList.numItems = _languageList.Count;

            NotificationCenter.Default.Register(UserAvatarNotification.UpdateAvatarCompleteNotification, this, (NotificationMessage msg) =>
            {
                ReloadAvatarView();
            });

            NotificationCenter.Default.Register("UserDataReload", this, (NotificationMessage msg) =>
            {
                ReloadUserName();
            });
            NotificationCenter.Default.Register("VipDataReload", this, (NotificationMessage msg) =>
            {
                ReloadAvatarView();
            });

            NotificationCenter.Default.Register("UserBindThirdIdCompleteNotification", this, (NotificationMessage msg) =>
            {
                RleoadFBButtonView();
                // The message's UserInfo is read as an HTTPMessage. The button view is refreshed
                // first whatever the result, which also restores its touchable state, and the
                // reward plays only on success.
                HTTPMessage webMessage = msg.UserInfo as HTTPMessage;
                if (webMessage.ErrorCode == ServerErrorCode.Success)
                {
                    playFBLoginRewardAction();
                }
            });
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister(UserAvatarNotification.UpdateAvatarCompleteNotification, this);
            NotificationCenter.Default.RemoveRegister("UserDataReload", this);
            NotificationCenter.Default.RemoveRegister("VipDataReload", this);
            NotificationCenter.Default.RemoveRegister("UserBindThirdIdCompleteNotification", this);
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            // The cell's data keeps the config object so onClickLanguageItem can read back which
            // language was tapped. Only the entry whose file name is the selected language shows
            // "ON".
            LocalizableConfig dict = ListConvert.objectValue<LocalizableConfig>(_languageList, index);
            string fileName = dict.FileName;
            bool isOn = ConfigHandler<LocalizableDataHandler>.Instance.IsSelectLanguageStatus(fileName);

            LanguageCellBtn languageCellBtn = obj as LanguageCellBtn;
            languageCellBtn.title = dict.Title.LocalizedString();
            languageCellBtn.status.selectedPage = isOn ? "ON" : "OFF";
            languageCellBtn.data = dict;
        }

        private void ReloadUserInfo()
        {
            int level = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
            userInfoNode.userLevelNode.levelLabel.text = ObjectConvert.toString(level);

            // The level table is keyed by the level as a string. Its needExp becomes the bar's
            // maximum, and the cached resource count becomes its value. Example: needExp 200 with
            // 150 held fills the bar three quarters.
            Dictionary<string, object> dict = DictionaryConvert.dictionaryValue(DataHandler<UserDataHandler>.Instance.GetUserLevelConfig(), ObjectConvert.toString(level));
            long levelNeedExp = DictionaryConvert.longValue(dict, "needExp");
            long levelCurrentExp = DataHandler<ResourceDataHandler>.Instance.GetCacheData(3).ShowCount;
            userInfoNode.userLevelNode.expBarNode.max = levelNeedExp;
            userInfoNode.userLevelNode.expBarNode.value = (double)levelCurrentExp;
            userInfoNode.userLevelNode.expBarNode.expLabel.text = string.Format("{0}/{1}", ObjectConvert.toMPString(levelCurrentExp), ObjectConvert.toMPString(levelNeedExp));
            userInfoNode.userIdLabel.text = ObjectConvert.toString(DataHandler<UserDataHandler>.Instance.GameUserData.hashId);           
        }

        private void ReloadAvatarView()
        {
            AvatarNode avatarNode = userInfoNode.avatarNode as AvatarNode;
            avatarNode.Reload(DataHandler<UserDataHandler>.Instance.GameUserData);
        }

        private void ReloadUserName()
        {
            string userName = DataHandler<UserDataHandler>.Instance.GameUserData.userName;
            userInfoNode.userNameLabel.text = userName;
            // The full name is set first so its width can be measured. Example: a 300-wide name in
            // a 200-wide slot gives 200 × 0.9 / 300 = 0.6, and since 300 > 200 the name is cut
            // with that ratio. A name that fits is shown as is, and the ratio goes unused.
            float ww = userInfoNode.nameTempNode.actualWidth * 0.9f / userInfoNode.userNameLabel.actualWidth;
            if (userInfoNode.userNameLabel.actualWidth > userInfoNode.nameTempNode.actualWidth)
            {
                userName = StringConvert.CutUserName(userName, ww);
            }
            userInfoNode.userNameLabel.text = userName;
        }

        private void RleoadFBButtonView()
        {
            // A bound account shows "bound" and ignores touches; otherwise the button offers to
            // connect.
            if (DataHandler<UserDataHandler>.Instance.GameUserData.LoginedBindPlatform)
            {
                userInfoNode.fbBtn.status.selectedPage = "bound";
                userInfoNode.fbBtn.touchable = false;
            }
            else
            {
                userInfoNode.fbBtn.status.selectedPage = "connect";
                userInfoNode.fbBtn.touchable = true;
            }
        }

        private void ReloadGameVoiceView()
        {
            bool isMusicOn = SoundManager.getMusicSwitchSetting();
            userInfoNode.musicBtn.status.selectedPage = isMusicOn ? "ON" : "OFF";

            bool isSFXOn = SoundManager.getSFXSwitchSetting();
            userInfoNode.soundEffectBtn.status.selectedPage = isSFXOn ? "ON" : "OFF";
        }

        private void ReloadLanguageView()
        {
            string languageStatus = Common.GetCurrentLanguage();
            string language = ConfigHandler<LocalizableDataHandler>.Instance.GetLanguageTitle(languageStatus);
            userInfoNode.languageBtn.title = language.LocalizedString();
        }

        private void ReloadRateView()
        {
            bool unlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("rate");
            userInfoNode.rateBtn.visible = unlock;
        }

        private void onClickLanguageItem(EventContext context)
        {
            LanguageCellBtn cellBtn = context.data as LanguageCellBtn;
            LocalizableConfig dict = cellBtn.data as LocalizableConfig;

            string currentStatus = Common.GetCurrentLanguage();
            // Tapping the language already in use does nothing; otherwise the change runs only
            // after the user confirms the alert.
            if (dict.FileName == currentStatus)
            {
                return;
            }

            string title = "LANGUAGE SETTINGS".LocalizedString();
            string content = "ARE YOU SURE YOU WANT TO CHANGE THE LANGUAGE SETTINGS?".LocalizedString();
            SimpleAlertWindow window = new SimpleAlertWindow(title, content, delegate () {
                ChangeLanguage(dict.FileName);
            });
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        /// <summary>
        /// Order matters. Open windows are closed and the common package is removed before the
        /// language is switched. The package is added back only after the localization tables,
        /// caches, modules and default font are updated, so it loads again under the new language.
        /// Reloading the home scene comes last.
        /// </summary>
        private void ChangeLanguage(string fileName)
        {
            SingletonData<PopupManager>.Instance.HideAllWindow();
            SingletonData<SettingManager>.Instance.RemoveCommonPackage();

            Common.SetCurrentLanguage(fileName);
            ConfigHandler<LocalizableDataHandler>.Instance.ReloadCurrentLocalizable();
            ConfigHandler<LocalizableDataHandler>.Instance.ReloadFairyLocalizable();

            SingletonData<CacheManager>.Instance.CleanLanguageCaches();

            ConfigHandler<ModuleManager>.Instance.ChangeLanguage();

            SingletonData<SettingManager>.Instance.SetDefaultFont(fileName);
            SingletonData<SettingManager>.Instance.AddCommonPackage();

            SingletonData<PopupManager>.Instance.ReloadTransitionScene(SceneName.SceneHome);
        }

        private void FBButtonEvent()
        {
            if (!DataHandler<UserDataHandler>.Instance.GameUserData.LoginedBindPlatform)
            {
                runFBLoginAction();
                // Stays disabled until the bind-complete notification calls RleoadFBButtonView,
                // which enables it again if the account is still unbound.
                userInfoNode.fbBtn.touchable = false;
            }
            else
            {
                string title = string.Empty;
                string content = "Already bind facebook account.".LocalizedString();
                SimpleAlertWindow alert = new SimpleAlertWindow(title, content);
                SingletonData<PopupManager>.Instance.ShowWindow(alert);
            }
        }

        private void playFBLoginRewardAction()
        {
            userInfoNode.fbBtn.rewardGroup.visible = false;
            // Centre of the icon in the button's coordinates; an icon at (10, 20) sized 40 by 30,
            // for example, gives (30, 35). It is converted to root coordinates before being passed
            // to the reward window.
            Vector2 localPos = new Vector2(userInfoNode.fbBtn.iconNode.x + userInfoNode.fbBtn.iconNode.actualWidth / 2, userInfoNode.fbBtn.iconNode.y + userInfoNode.fbBtn.iconNode.actualHeight / 2);
            Vector2 globalPos = userInfoNode.fbBtn.TransformPoint(localPos, GRoot.inst);
            LoginRewardNodeWindow window = new LoginRewardNodeWindow(globalPos);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void runFBLoginAction()
        {
            DataHandler<FacebookManager>.Instance.Login();
        }

        private void MusicBtnEvent()
        {
            // Flips the saved switch, applies it through configMusic, redraws both switches and
            // then replays the named track.
            bool soundStatus = SoundManager.getMusicSwitchSetting();
            soundStatus = !soundStatus;
            SoundManager.setMusicSwitchSetting(soundStatus);

            SoundManager.configMusic();
            ReloadGameVoiceView();

            SoundManager.replayMusicAfterSetting("EducationBGM");
        }

        private void SoundEffectBtnEvent()
        {
            // Same toggle as music, for sound effects, with no track replay.
            bool soundStatus = SoundManager.getSFXSwitchSetting();
            soundStatus = !soundStatus;
            SoundManager.setSFXSwitchSetting(soundStatus);

            SoundManager.configSFX();
            ReloadGameVoiceView();
        }

        private void LanguageBtnEvent()
        {
            // Any page other than "userInfo" returns to it.
            if (status.selectedPage == "userInfo")
            {
                status.selectedPage = "language";
            }
            else
            {
                status.selectedPage = "userInfo";
            }
        }

        private void creditsBtnEvent()
        {
            SingletonData<PopupManager>.Instance.ShowWindow<GameSettingDeveloperWindow>();
        }

        private void renameBtnEvent()
        {
            SingletonData<PopupManager>.Instance.ShowWindow<RenameWindow>();
        }

        private void rateBtnEvent()
        {
            SingletonData<PopupManager>.Instance.ShowWindow<RateWindow>();
        }

        public static GameSettingNode CreateInstance()
        {
            return (GameSettingNode)UIPackage.CreateObject("GameSettingUI", "GameSettingNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            bgNode = (GLabel)GetChildAt(0);
            closeButton = (GButton)GetChildAt(1);
            backButton = (GButton)GetChildAt(2);
            bg2 = (GImage)GetChildAt(3);
            userInfoNode = (GameSettingUserInfoNode)GetChildAt(4);
            languageList = (GList)GetChildAt(5);
        }
    }
}
