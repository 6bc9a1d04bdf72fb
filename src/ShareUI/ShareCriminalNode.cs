/*
 * A wanted-poster share page. Once built from the package, awake wires the share button,
 * notification handlers and animation hooks, then reload fills in the avatar, name, a once-a-day
 * random poster style and the reward badge. Tapping share captures the poster child as an image
 * and passes it to the platform share call. Success or failure of the share asks the server for
 * the pending reward, and the reward notifications refresh the badge. Dispose removes every
 * notification registration that awake adds.
 */
using FairyGUI;
using GameLib;
using GameLib.NotificationCenter;
using play.collection;
using play.game;
using play.game.config;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.Serialization;

namespace ShareUI {
    // 通缉页面
    public class ShareCriminalNode : GComponent {
        public ShareCriminalType shareCriminalType;
        public TradeConditionInfo tradeConditionInfo;
        public Controller bgStatus;
        public CriminalNode criminalNode;
        public CriminalFBShareButton shareBtn;
        public GButton closeButton;
        public GTextField shareTitleLabel;
        public GComponent confirmNode;
        public Transition animation;

        //
        // 自动代码
        //
        public const string URL = "ui://1n3opahkt1iqo";

        public ShareCriminalNode() {
        }

        public override void ConstructFromResource() {
            base.ConstructFromResource();
            // awake uses the fields that ConstructFromXML binds during base.ConstructFromResource,
            // so it must run afterwards.
            awake();
        }

        public override void Dispose() {
            // Unregister first so notifications stop reaching the handlers of a disposed
            // component.
            onDestroy();
            base.Dispose();
        }

        //
        // 编写业务逻辑
        //
        private void awake() {
            shareBtn.onClick.Add(shareBtnEvent);

            // Success and failure both lead to getShareReward, so the reward request and the
            // confirmation animation follow either outcome.
            NotificationCenter.Default.Register("ShareSuccessNotification", this, a => {
                getShareReward();
            });
            NotificationCenter.Default.Register("ShareFailedNotification", this, a => {
                getShareReward();
            });
            NotificationCenter.Default.Register("GetShareWantedRewardNotification", this, response => {
                // The icon's position is converted into root coordinates so the collect animation
                // starts where the reward icon is drawn.
                Vector2 pos = shareBtn.rewardIcon.TransformPoint(shareBtn.rewardIcon.position, root);
                int rewardId = DataHandler<ShareDataHandler>.Instance.shareConfig.rewardId;
                RewardConfig reward =
                    ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(rewardId);
                // The animation plays only when the reward has a first entry, but the badge is
                // refreshed in both cases.
                if (reward.FirstReward != null) {
                    GlobalController.Instance.CollectObjectAnimation(reward.FirstReward, pos, Vector2.one, true, 0.65f,
                        true);
                }
                reloadReward();
            });
            NotificationCenter.Default.Register("GetShareWantedRewardCountNotification", this, response => {
                reloadReward();
            });
            // These hooks are named inside the transition, so the share button is blocked and
            // restored at the points the animation chooses.
            animation.SetHook("shieldingClick", () => {
                setShareBtnClick(false);
            });
            animation.SetHook("restoreClick", () => {
                setShareBtnClick(true);
            });
            reload();
        }
        private void setShareBtnClick(bool isCanClick) {
            shareBtn.touchable = isCanClick;
        }

        private void onDestroy() {
            NotificationCenter.Default.RemoveRegister("ShareSuccessNotification", this);
            NotificationCenter.Default.RemoveRegister("ShareFailedNotification", this);
            NotificationCenter.Default.RemoveRegister("GetShareWantedRewardNotification", this);
            NotificationCenter.Default.RemoveRegister("GetShareWantedRewardCountNotification", this);
        }

        private void reload() {
            //头像
            UserAvatarUnitConfig config =
                ConfigHandler<UserAvatarDataHander>.Instance.GetHeadListData("1");
            if (config != null) {
                criminalNode.avatarIcon.url =
                    SingletonData<FileUtils>.Instance.GetFullPath(config.Url);
            }
            GameUserData playerData = DataHandler<UserDataHandler>.Instance.GameUserData;
            string avatarUrl = playerData.avatar;
            // Only for the player's own data with a platformId is the avatar key swapped for "0"
            // before loading.
            if (playerData.isMySelf == true) {
                //是我自己
                if (playerData.platformId != null) {
                    //是FB用户
                    avatarUrl = "0";
                }
            }
            UserAvatarData avatarData = ConfigHandler<UserAvatarDataHander>.Instance.LoadUserAvatarTexture(criminalNode.avatarIcon, playerData.userId.toString(), avatarUrl);
            if (avatarData != null) {
                // The result carries a userId, and a texture for any other user is ignored.
                avatarData.DoLoadAvatarTexture(results => {
                    int userId = results.intValue("userId");
                    if (userId == playerData.userId) {
                        Texture2D texture2D = results.objectValue("texture") as Texture2D;
                        if (texture2D != null) {
                            Rect frame = new Rect(0, 0, texture2D.width, texture2D.height);
                            criminalNode.avatarIcon.texture = new NTexture(texture2D, frame);
                        }
                    }
                });
            }
            criminalNode.nameLabel.text = DataHandler<UserDataHandler>.Instance.GameUserData.userName;
            // Day is the day of the month, so the style is re-rolled whenever it differs from the
            // cached one. For example, cached 5 and today 6 gives a new index. GetInt returns 0
            // when nothing is stored and Day is never 0, so the first run always rolls.
            int dayTime = System.DateTime.Now.Day;
            int cacheDay = PlayerPrefs.GetInt("shareDay");
            int cacheIndex = PlayerPrefs.GetInt("shareIndex");
            if (cacheDay != dayTime) {
                cacheIndex = IntConvert.toCCRandomIndex(5);
                // Storing the index with today's day lets later reloads on the same day show the
                // same style.
                PlayerPrefs.SetInt("shareIndex", cacheIndex);
                PlayerPrefs.SetInt("shareDay", dayTime);
            }
            criminalNode.status.selectedIndex = cacheIndex;
            shareTitleLabel.text = Common.LocalizedStringForKey("shareTitle");
            reloadReward();
        }

        private void reloadReward() {
            // The badge shows the reward only while a share reward is pending; otherwise the
            // "none" page hides it.
            bool isReward = DataHandler<ShareDataHandler>.Instance.isShareWantedReward;
            if (isReward) {
                int rewardId = DataHandler<ShareDataHandler>.Instance.shareConfig.rewardId;
                RewardConfig reward =
                    ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(rewardId);
                // The first reward's key selects the icon's object config, and its count fills the
                // label through the localized "X{0}" pattern.
                ObjectKeyCount objectKeyCount = reward.FirstReward;
                ObjectConfig objectConfig =
                    ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
                shareBtn.rewardIcon.url = objectConfig.FullUrl;
                shareBtn.rewardCount.text = string.Format(Common.LocalizedStringForKey("X{0}"),
                    objectKeyCount.Count.toMPString());
                shareBtn.status.selectedPage = "reward";
            } else {
                shareBtn.status.selectedPage = "none";
            }
        }

        private void shareBtnEvent() {
            screenshots();
        }

        private void saveBtnEvent() {
        }

        private void screenshots() {
            // The background switches to "show" for the capture and is reset to "none" in the
            // callback.
            bgStatus.selectedPage = "show";
            GObject dObject = criminalNode;
            // The callback owns the captured texture and destroys it right after calling
            // ShareImage.
            ShareScreenshotsTextHelper.Screenshots(dObject, texture2D => {
                ShareUtil.ShareImage(Common.LocalizedStringForKey("ShareImageTitle"), Common.LocalizedStringForKey("ShareImageMessage"), texture2D);
                bgStatus.selectedPage = "none";

                UnityEngine.Object.Destroy(texture2D);

                texture2D = null;

                Common.Log("ShareScreenshotsTextHelper 截图成功");
            });
        }

        private void getShareReward() {
            // The server request is made only while a reward is pending, but the confirmation
            // animation plays every time.
            bool isReward = DataHandler<ShareDataHandler>.Instance.isShareWantedReward;
            if (isReward) {
                DataHandler<ShareDataHandler>.Instance.WebGetShareWantedReward();
            }
            // confirmNode must really be a ConfirmAniNode; otherwise the as-cast yields null and
            // the next line throws.
            CommonUI.ConfirmAniNode confirmNodeO = confirmNode as CommonUI.ConfirmAniNode;
            confirmNodeO.playAni(Common.LocalizedStringForKey("shareSuccessfully"), confirmNodeO.y);
        }

        public static ShareCriminalNode CreateInstance() {
            return (ShareCriminalNode) UIPackage.CreateObject("ShareUI", "ShareCriminalNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            // Child index 2 is left unbound; the indices must match the order in the package
            // layout.
            bgStatus = GetControllerAt(0);
            criminalNode = (CriminalNode)GetChildAt(0);
            shareBtn = (CriminalFBShareButton)GetChildAt(1);
            closeButton = (GButton)GetChildAt(3);
            shareTitleLabel = (GTextField)GetChildAt(4);
            confirmNode = (GComponent)GetChildAt(5);
            animation = GetTransitionAt(0);
        }
    }
}
