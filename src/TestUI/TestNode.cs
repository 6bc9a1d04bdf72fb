/*
 * Builds a debug panel that lists developer actions and runs the one tapped. Each entry in the
 * static _actions table pairs a display title with the name of a private method of this class.
 * Awake wires a virtual list whose renderer sets row titles and click handlers, and
 * DispatchTouchEvent maps a tapped row back to its entry and invokes the method by that name. The
 * actions open test windows through PopupManager, toggle debug flags, reload the game or network,
 * or send WebSocket requests to the "Test" module. The reply handlers for those requests apply the
 * returned changeObject through ModuleManager. The child references bound in ConstructFromXML must
 * exist before Awake reads list and versionLabel.
 */
namespace TestUI {
	using UnityEngine;
	using FairyGUI;
	using System.Collections.Generic;
	using System;
	using Pb;
	using FairyGUI.Utils;
	using System.Linq;
	using BeautifyEffect;
	using Spine.Unity;
	using cn.sharesdk.unity3d;
	using Spine.Unity;
	using EducationUI;
	using UCameraEffect;
	using Facebook.Unity;

	/// <summary>
	/// FairyGUI component for the test popup. Its rows come from _actions, and the row a user taps
	/// decides which private method below runs.
	/// </summary>
	public class TestNode : GComponent
	{
        /// <summary>
        /// Module name sent with every WebSocket request this panel builds. The WebSocketAction
        /// constants below are the action names paired with it.
        /// </summary>
        public const string WebSocketModuleTest = "Test";
        public const string WebSocketActionAddReward = "addReward";
        public const string WebSocketActionDelFacebookId = "delFacebookId";
        public const string WebSocketActionUnlockSystem = "unlock";
        public const string WebSocketActionUpdateUserInfo = "updateUserInfo";
        public const string WebSocketActionUpdateLastLogoutTime = "updateLastLogoutTime";
        public const string WebSocketActionCreateCdKey = "createCdKey";
        public const string WebSocketActionPvpBeginWithEnemyId = "pvpBeginWithEnemyId";
        public const string WebSocketActionCopyUserDataByUserId = "copyUserDataByUserId";
        public const string WebSocketActionAddForemanByConfigId = "addForemanByConfigId";
        public const string WebSocketActionUnlockPveDesignationChapterAndStage = "unlockPveDesignationChapterAndStage";
        public const string WebSocketActionUpdateTrailLayerId = "updateTrailLayerId";
        public const string WebSocketActionSaveMail = "saveMail";
        public const string WebSocketActionCheckIn = "checkInReward";
        public const string WebSocketActionIap = "iap";
		public EducationNode eduNode;
		public GGraph background;
		public GLabel popupTitle;
		public GButton closeButton;
		public GList list;
		public GTextField versionLabel;

		public const string URL = "ui://szy81fhdojsc0";

		/// <summary>
		/// Level passed to the next LevelUpRewardWindow. It starts at 4 and rises by one each time
		/// TestLevelUpAnimation runs.
		/// </summary>
		public int level = 4;

		/// <summary>
		/// Grade used by the next TestOpenForeman call. It cycles through 1 to 5.
		/// </summary>
		private int _foremanGrad = 1;

        /// <summary>
        /// Row table for the list, with each row holding a "title" shown to the user and an
        /// "action". Every action string matches the name of a method declared in this class,
        /// because DispatchTouchEvent invokes the method by that name. Renaming one of these
        /// methods means updating its action string here, and the order of entries is the order of
        /// the rows.
        /// </summary>
        private static List<Dictionary<string, object>> _actions = new List<Dictionary<string, object>>()
        {
            new Dictionary<string, object>()
            {
                {"title", "隐藏测试按钮不屏蔽点击"},
                {"action", "TestHideButton"},
            },
			new Dictionary<string, object>()
			{
				{"title", "一键升级所有牛仔"},
				{"action", "TestChatUI"},
			},
            new Dictionary<string, object>()
            {
                {"title", "iap接口"},
                {"action", "TestIap"},
            },
			new Dictionary<string, object>()
			{
				{"title", "vip弹窗"},
				{"action", "TestVipBenefit"},
			},
			new Dictionary<string, object>()
			{
				{"title", "通缉令FB分享"},
				{"action", "ShareCriminal"},
			},
			new Dictionary<string, object>()
            {
                 {"title", "添加资源"},
                {"action", "TestAddReward"},
            },
            new Dictionary<string, object>()
            {
                {"title", "增加牛仔"},
                {"action", "TestAddForeman"},
            },
            new Dictionary<string, object>()
            {
                {"title", "增加vipCdKey"},
                {"action", "TestAddCdKey"},
            },
			new Dictionary<string, object>()
            {
                {"title", "解锁所有系统"},
                {"action", "TestUnlockTab"},
            },
            new Dictionary<string, object>()
            {
                {"title", "触发userId登录"},
                {"action", "TestUserLogin"},
            },
			new Dictionary<string, object>()
            {
                {"title", "显示游戏帧数"},
                {"action", "TestShowFPS"},
            },
            new Dictionary<string, object>()
            {
                {"title", "重启游戏"},
                {"action", "TestReloadGame"},
            },
            new Dictionary<string, object>()
            {
                {"title", "重启网络连接"},
                {"action", "TestReloadNetwork"},
            },
			new Dictionary<string, object>()
			{
				{"title", "解除facebookId绑定"},
				{"action", "TestDelFacebookId"},
			},
            new Dictionary<string, object>()
            {
                {"title", "测试通知"},
                {"action", "TestNotice"},
            },
            new Dictionary<string, object>()
            {
                {"title", "修改名字"},
                {"action", "TestUserNameInput"},
            },
            new Dictionary<string, object>()
            {
                {"title", "广告测试"},
                {"action", "TestAds"},
            },
            new Dictionary<string, object>()
            {
                {"title", "League测试"},
                {"action", "TestLeague"},
            },
            new Dictionary<string, object>()
            {
                {"title", "复制用户数据"},
                {"action", "CopyUserData"},
            },
			new Dictionary<string, object>()
            {
                {"title", "Replay"},
                {"action", "TestReplay"},
            },
			new Dictionary<string, object>()
			{
				{"title", "建筑升级动画"},
				{"action", "TestLevelUpAnimation"},
			},
			new Dictionary<string, object>()
			{
				{"title", "每日奖励"},
				{"action", "TestDailyReward"},
			},
			new Dictionary<string, object>()
			{
				{"title", "好友请求弹窗"},
				{"action", "TestFriendRequest"},
			},
			new Dictionary<string, object>()
			{
				{"title", "进入测试场景"},
				{"action", "TestInScene"},
			},
			new Dictionary<string, object>()
			{
				{"title", "打开离线产量"},
				{"action", "TestOfflineWindow"},
			},
			new Dictionary<string, object>()
			{
				{"title", "获取邮件奖励"},
				{"action", "TestThanksEmail"},
			},
			new Dictionary<string, object>()
			{
				{"title", "设置关卡通关信息"},
				{"action", "TestPVEStagePassed"},
			},
			new Dictionary<string, object>()
			{
				{"title", "设置试炼洞穴通关信息"},
				{"action", "TestTrailPassed"},
			},
			new Dictionary<string, object>()
			{
				{"title", "性能测试"},
				{"action", "TestPerformace"},
			},
			new Dictionary<string, object>()
			{
				{"title", "Facebook Logout"},
				{"action", "TestFbLogout"},
			},
			new Dictionary<string, object>()
			{
				{"title", "分享"},
				{"action", "TestShare"},
			},
			new Dictionary<string, object>()
			{
				{"title", "测试裁剪"},
				{"action", "TestClipping"},
			},
			new Dictionary<string, object>()
			{
				{"title", "facebook分享"},
				{"action", "TestCaptureScreenshot"},
			},
			new Dictionary<string, object>()
			{
				{"title", "测试开宠物"},
				{"action", "TestOpenForeman"},
			},
			new Dictionary<string, object>()
			{
				{"title", "评价提醒"},
				{"action", "RateTips"},
			},
			new Dictionary<string, object>()
			{
				{"title", "增加离线时间"},
				{"action", "AddOfflineTime"},
			},
			new Dictionary<string, object>()
			{
				{"title", "测试牛仔骨骼动画"},
				{"action", "TestForemanAni"},
			},
            new Dictionary<string, object>()
            {
                {"title", "明日奖励"},
                {"action", "NextDayReward"},
            },
            new Dictionary<string, object>()
            {
                {"title", "矿层由上往下滑动"},
                {"action", "MantoUpGotoDown"},
            },
            new Dictionary<string, object>()
            {
                {"title", "矿层由下往上滑动"},
                {"action", "MantoDownGotoUp"},
            },
            new Dictionary<string, object>()
            {
                {"title", "矿层产矿动画加速"},
                {"action", "MantoProductAniSpeedUp"},
            },
        };

		public TestNode()
		{
		}

		/// <summary>
		/// Awake runs after the base construction, which creates the children that ConstructFromXML
		/// binds. Without that order, list and versionLabel would still be null when Awake uses
		/// them.
		/// </summary>
		public override void ConstructFromResource()
		{
            base.ConstructFromResource();
            Awake();
		}

		/// <summary>
		/// OnDestroy runs before base.Dispose, so any cleanup added there can still reach the child
		/// objects.
		/// </summary>
		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		/// <summary>
		/// The renderer must be set before SetVirtual and before Reload assigns numItems, since
		/// assigning numItems makes the list render rows through that renderer.
		/// </summary>
		private void Awake()
		{
			// 加载列表渲染
			list.itemRenderer = ListItemRenderer;
			// 加载列表虚拟化
			list.SetVirtual();
			// Reload fills in the version text and row count only after the list is configured.
			Reload();
		}

		private void OnDestroy()
		{
		}

		/// <summary>
		/// Setting numItems to the length of _actions makes the virtual list create or recycle rows
		/// for the visible indices and call ListItemRenderer for each.
		/// </summary>
		private void Reload()
		{
			// 加载版本信息
			versionLabel.text = string.Format("Application version {0}", Application.version);

			// 加载功能列表
			list.numItems = _actions.Count;
		}

        /// <summary>
        /// Called by the virtual list for each visible row. The index is an item index into
        /// _actions, and obj is a recycled TestCellNode.
        /// </summary>
        private void ListItemRenderer(int index, GObject obj)
		{
			// The row dictionary for this index supplies the title shown on the cell.
			Dictionary<string, object> config = _actions.objectValue<Dictionary<string, object>>(index);
            TestCellNode item = obj as TestCellNode;

			// 标示值
            item.title = config.stringValue<string, object>("title");
			// 点击事件
            item.onClick.Remove(DispatchTouchEvent);
            // Recycled cells are rendered many times, so the handler is removed before it is
            // added. Without the Remove, one tap on a reused cell would run its action more than
            // once.
            item.onClick.Add(DispatchTouchEvent);
		}

		// 派发功能分发
        private void DispatchTouchEvent(EventContext context)
		{
			// The sender is the tapped cell. The handler holds no per-row state, so the row is
			// found again from the cell's position.
			GButton item = context.sender as GButton;
			// In a virtual list, the child index of a recycled cell differs from its item index
			// once the list has scrolled. ChildIndexToItemIndex converts it back, so _actions is
			// indexed by the item index, for example the 12th row even when it sits in the 2nd
			// child slot.
			int itemIndex = list.ChildIndexToItemIndex(list.GetChildIndex(item));
            Dictionary<string, object> config = _actions[itemIndex];
            string action = config.stringValue<string, object>("action");
			// invokeMethod receives the method name stored in the entry, so the row runs the
			// private method whose name matches its action string.
			this.invokeMethod(action);
		}

        private void TestAddReward()
        {
            // Opens the reward-adding test window through the shared PopupManager singleton.
            SingletonData<PopupManager>.Instance.ShowWindow<TestAddRewardWindow>();
        }

		private void AddOfflineTime()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<TestAddOfflineWindow>();
		} 

		public ServerErrorCode TestWebGetVip()
		{
			return ServerErrorCode.NO_ERROR;
		}

		// 测试完全重载游戏
		private void TestReloadGame()
		{
			// Reloads the loading scene. TestUnlockTabHandler also calls this after a successful
			// unlock reply.
			SingletonData<PopupManager>.Instance.ReloadLoadingScene();
		}

		// 重置网络连接
		private void TestReloadNetwork()
		{
            // Asks the shared WebSocketManager to reconnect after a delay instead of rebuilding
            // the connection here.
            SingletonData<GameHTTP.WebSocketManager>.Instance.WebSocketDelayReconnect();
		}
        
		private void TestReplay()
		{
			// Starts a Facebook login through FacebookManager, passing false.
			DataHandler<FacebookManager>.Instance.Login(false);
		}

        private void TestInScene()
        {
            SingletonData<PopupManager>.Instance.ShowWindow<SpeedUpPropsUseWindow>();
        }

		private void TestLevelUpAnimation()
		{
			// Shows the window for the current level and then increments it. Repeated taps
			// therefore show levels 4, 5, 6 and so on, and the count resets only when a new
			// TestNode is built.
			LevelUpRewardWindow window = new LevelUpRewardWindow(level);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
			level++;
		}

		// 广告测试
		private void TestAds()
		{
			// Stops at the first failed step, so the log lines show how far the ad flow got. No
			// log means no video ad was available, and one log line means ShowVideoAd returned
			// false.
			if(!SingletonData<AdsManager>.Instance.HasVideoAd) {
				return;
			}
			Debug.Log($"TestAds.HasVideoAd");
			if(!SingletonData<AdsManager>.Instance.ShowVideoAd()) {
				return;
			}
			Debug.Log($"TestAds.ShowVideoAd");
		}

		// 离线产量面板显示
		private void TestOfflineWindow()
		{
			// All open windows, this panel included, are hidden before the offline production
			// window is shown.
			SingletonData<PopupManager>.Instance.HideAllWindow();
			SingletonData<PopupManager>.Instance.ShowWindow<OfflineProductionWindow>();
		}

		// 删除FacebookId绑定
		private void TestDelFacebookId()
		{
			// Only a user whose login is bound to a platform has a platformId to unbind, so
			// otherwise nothing is sent.
			if(!DataHandler<UserDataHandler>.Instance.GameUserData.LoginedBindPlatform) {
				return;
			}
            GameHTTP.WebSocketRequest request;
            request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTest, WebSocketActionDelFacebookId, TestDelFacebookIdHandler);
            // The request carries the bound platformId as "facebookId". TestDelFacebookIdHandler
            // applies the server's reply.
            request.SetParams("facebookId", DataHandler<UserDataHandler>.Instance.GameUserData.platformId);
            request.RequestStart();
		}

        /// <summary>
        /// A reply with any error code other than NO_ERROR is dropped without a message. On
        /// success, the "changeObject" dictionary in the reply data is applied through
        /// ModuleManager.SetObjects, and a "Success" notification is posted.
        /// </summary>
        private void TestDelFacebookIdHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
		{
			if(response.ErrorCode != ServerErrorCode.NO_ERROR) {
				return;
			}
			Dictionary<string, object> pm = response.Data.toDictionary();
            Dictionary<string, object> changeObject = pm.dictionaryValue<string, object>("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            SingletonData<PopupManager>.Instance.PostNotification("Success");
		}

		// 解锁功能开关
		private void TestUnlockTab()
		{
            GameHTTP.WebSocketRequest request;
            // The unlock request carries no parameters.
            request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTest, WebSocketActionUnlockSystem, TestUnlockTabHandler);
            request.RequestStart();
			// These two local flags are written right after the request is started, without
			// waiting for its reply. They are set even if the server returns an error and the game
			// is never reloaded.
			Common.SetBoolToUserDefaults(true, "BattleEndDevelopCowboy");
            Common.SetBoolToUserDefaults(true, "isShowSlide");
		}

        /// <summary>
        /// Only a NO_ERROR reply triggers the full game reload, which lets the unlocked systems
        /// take effect. Error replies are ignored.
        /// </summary>
        private void TestUnlockTabHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
		{
			if(response.ErrorCode != ServerErrorCode.NO_ERROR) {
				return;
			}
			TestReloadGame();
		}

		// 测试输入玩家名字
		private void TestUserNameInput()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<TestInputUserNameWindow>();
		}

		// 领取感谢邮件
		private void TestThanksEmail()
		{
			// Sends a test mail with content id 4 to the current user. The id is passed as both
			// the receiver and maiContentId inputs of TestEmail.
			TestEmail(4, DataHandler<UserDataHandler>.Instance.GameUserData.userId);
		}

		/*
		testEmail => {
			mailContentId:int
			rewards:[]
			receiveId:int
		}
		 */
		private void TestEmail(int maiContentId, int receiveId)
		{
            GameHTTP.WebSocketRequest request;
            request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTest, WebSocketActionSaveMail, TestEmailHandler);
            request.SetParams("mailContentId", maiContentId);
            request.SetParams("rewards", JsonParse.SerializeObject(new List<object>() { 50906 }));
            request.SetParams("receiveId", receiveId);
            request.RequestStart();
		}

        /// <summary>
        /// Handles the reply the same way as the other test handlers: it ignores errors, applies
        /// "changeObject" through ModuleManager, and posts "Success".
        /// </summary>
        private void TestEmailHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
        {
            if (response.ErrorCode != ServerErrorCode.NO_ERROR)
            {
                return;
            }
            Dictionary<string, object> pm = response.Data.toDictionary();
            Dictionary<string, object> changeObject = pm.dictionaryValue<string, object>("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            SingletonData<PopupManager>.Instance.PostNotification("Success");
        }

		// League测试
		private void TestLeague()
		{
		}

		// 重新登陆
		private void TestUserLogin()
		{
			// The login type is set to Custom before the game data and loading scene are reloaded,
			// so the restarted login reads it.
			DataHandler<UserDataHandler>.Instance.LoginType = UserLoginType.Custom;
			ConfigHandler<ModuleManager>.Instance.ReloadGameData();
            SingletonData<PopupManager>.Instance.ReloadLoadingScene();
		}

		// 每日奖励
		private void TestDailyReward()
		{
            GameHTTP.WebSocketRequest request;
            // The check-in request carries no parameters. The window is opened only from
            // TestDailyHandler, after a successful reply.
            request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTest, WebSocketActionCheckIn, TestDailyHandler);
            request.RequestStart();
		}

		// 好友请求弹窗
		private void TestFriendRequest()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<FriendRequestWindow>();
		}

		/// <summary>
		/// The changeObject from the reply is applied before DailyRwardsWindow is created, so the
		/// window is built after the new check-in data has been stored.
		/// </summary>
		private void TestDailyHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
		{
			if(response.ErrorCode != ServerErrorCode.NO_ERROR) {
				return;
			}
			Dictionary<string, object> pm = response.Data.toDictionary();
			Dictionary<string, object> changeObject = pm.dictionaryValue<string, object>("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			DailyRwardsWindow window = new DailyRwardsWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void TestVipBenefit()
		{
			VipBenefitWindow window = new VipBenefitWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void ShareCriminal()
		{
			// Opens the share window with ShareCriminalType.None and a default TradeConditionInfo,
			// so no real trade condition is attached.
			ShareCriminalWindow window = new ShareCriminalWindow(ShareCriminalType.None, default(TradeConditionInfo));
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void CopyUserData()
		{
			TestInputCopyUserIdWindow window = new TestInputCopyUserIdWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		/// <summary>
		/// 增加牛仔
		/// </summary>
		private void TestAddForeman()
		{
			TestAddForemanWindow window = new TestAddForemanWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}


        private void TestNotice()
        {
            // Schedules two local notifications through NotificationManager so their delivery can
            // be checked.
            SingletonData<NotificationManager>.Instance.SchedulCowboySkillCDRecover();
            SingletonData<NotificationManager>.Instance.ScheduleEmailRewardDidNotReceive();
        }

        /// <summary>
        /// Toggles a set of main-screen controls on the shared EducationNode. The current state is
        /// read from testBtn.alpha: 0 means hidden, so the controls are shown, and any other value
        /// hides them.
        /// </summary>
        private void TestHideButton()
        {
            if (EducationNode.educationNode.testBtn.alpha == 0)
            {
                // testBtn and the two alert nodes change alpha, not visibility. A control faded
                // this way stays in the layout, which matches the row title about hiding the test
                // button without blocking clicks.
                EducationNode.educationNode.testBtn.alpha = 1;
                EducationNode.educationNode.boostBtn.visible = true;
                EducationNode.educationNode.freeAdRewardBtn.visible = true;
                EducationNode.educationNode.vipGroup.visible = true;
                EducationNode.educationNode.entryComboxBox.visible = true;
                EducationNode.educationNode.chatBtn.visible = true;
                EducationNode.educationNode.eventPackBtn.visible = true;
                EducationNode.educationNode.inviteRewardBtn.visible = true;
                EducationNode.educationNode.fbShareBtn.visible = true;
                EducationNode.educationNode.dailyRewardBtn.visible = true;
                EducationNode.educationNode.mantoAlertNode.alpha = 1;
                EducationNode.educationNode.tradeAlertNode.alpha = 1;
                EducationNode.educationNode.bottomNode.visible = true;
                EducationNode.educationNode.statusNode.visible = true;
                EducationNode.educationNode.subTopBar.upAllBtn.visible = true;
                EducationNode.educationNode.subTopBar.speedupBtn.visible = true;
                EducationNode.educationNode.faqBtn.visible = true;
                EducationNode.educationNode.depotBarNode.visible = true;
                EducationNode.educationNode.tabRedGroup.visible = true;
                // The flag is set before the two ReloadTestUI calls so they rebuild their test
                // elements with the new value. The same order holds in the other branch.
                CommonConfig.TestShowUI = true;
                EducationNode.educationNode.mantoNode.ReloadTestUI();
                EducationNode.educationNode.groundNode.npcButton.ReloadTestUI();
            }
            else
            {
                // Mirror of the branch above, with every value reversed.
                EducationNode.educationNode.testBtn.alpha = 0;
                EducationNode.educationNode.boostBtn.visible = false;
                EducationNode.educationNode.freeAdRewardBtn.visible = false;
                EducationNode.educationNode.vipGroup.visible = false;
                EducationNode.educationNode.entryComboxBox.visible = false;
                EducationNode.educationNode.chatBtn.visible = false;
                EducationNode.educationNode.eventPackBtn.visible = false;
                EducationNode.educationNode.inviteRewardBtn.visible = false;
                EducationNode.educationNode.fbShareBtn.visible = false;
                EducationNode.educationNode.dailyRewardBtn.visible = false;
                EducationNode.educationNode.mantoAlertNode.alpha = 0;
                EducationNode.educationNode.tradeAlertNode.alpha = 0;
                EducationNode.educationNode.bottomNode.visible = false;
                EducationNode.educationNode.statusNode.visible = false;
                EducationNode.educationNode.subTopBar.upAllBtn.visible = false;
                EducationNode.educationNode.subTopBar.speedupBtn.visible = false;
                EducationNode.educationNode.faqBtn.visible = false;
                EducationNode.educationNode.depotBarNode.visible = false;
                EducationNode.educationNode.tabRedGroup.visible = false;
                CommonConfig.TestShowUI = false;
                EducationNode.educationNode.mantoNode.ReloadTestUI();
                EducationNode.educationNode.groundNode.npcButton.ReloadTestUI();
            }
        }

		private void TestClaimRewardHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
		{
			if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
				return;
			}
			Dictionary<string, object> pm = response.Data.toDictionary();
			Dictionary<string, object> changeObject = pm.dictionaryValue<string, object>("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			SingletonData<PopupManager>.Instance.PostNotification("Success");
		}
        

        private void TestAddCdKey()
        {
            // The shop product configured under id 2 supplies the reward id attached to the
            // generated key.
            ShopProductConfig shopConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(2);
            GameHTTP.WebSocketRequest request;
            request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTest, WebSocketActionCreateCdKey, TestAddCdKeyHandler);
            // Asks the server for one key of length 5. TestAddCdKeyHandler applies the reply.
            request.SetParams("count", 1);
            request.SetParams("rewardId", shopConfig.RewardId);
            request.SetParams("length", 5);
            request.RequestStart();
        }


        /// <summary>
        /// Applies "changeObject" from a NO_ERROR reply and posts "Success". Error replies are
        /// dropped.
        /// </summary>
        private void TestAddCdKeyHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
        {
            if (response.ErrorCode != ServerErrorCode.NO_ERROR)
            {
                return;
            }
            Dictionary<string, object> pm = response.Data.toDictionary();
            Dictionary<string, object> changeObject = pm.dictionaryValue<string, object>("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            SingletonData<PopupManager>.Instance.PostNotification("Success");
        }
        

		private void TestShowFPS()
		{
			// Flips the shared FPS display flag, so each tap switches the display on or off.
			CommonConfig.canShowFPS = !CommonConfig.canShowFPS;
		}

		/// <summary>
		/// Times PlayerPrefs and then the Common user-default helpers by logging before and after
		/// loops of 10 and 100 writes and reads. Keys run from "testplayerprefs0" to
		/// "testplayerprefs99", and the 100-key pass overwrites the ten keys from the first pass.
		/// Each key's value is the key itself.
		/// </summary>
		private void TestPerformace()
		{
			Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Set 10 String Start ");
			for(int index = 0; index < 10; index++) {
				string testKey = "testplayerprefs" + index;
				PlayerPrefs.SetString(testKey, testKey);
			}
			Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Set 10 String End ");

			Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Get 10 String Start ");
			for(int index = 0; index < 10; index++) {
				string testKey = "testplayerprefs" + index;
				PlayerPrefs.GetString(testKey);
			}
			Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Get 10 String End ");

            Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Set 100 String Start ");
            for (int index = 0; index < 100; index++)
            {
                string testKey = "testplayerprefs" + index;
                PlayerPrefs.SetString(testKey, testKey);
            }
            Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Set 100 String End ");

            Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Get 100 String Start ");
            for (int index = 0; index < 100; index++)
            {
                string testKey = "testplayerprefs" + index;
                PlayerPrefs.GetString(testKey);
            }
            Common.PropertyTestLog($"Profile TestPerformace PlayerPrefs Get 100 String End ");

			// The same pattern repeated through Common.SetStringToUserDefaults and
			// StringFromUserDefaults, with keys prefixed "testuserdefault".
			Common.PropertyTestLog($"Profile TestPerformace UserDefault Set 10 String Start ");
			for(int index = 0; index < 10; index++) {
				string testKey = "testuserdefault" + index;
				Common.SetStringToUserDefaults(testKey, testKey);
			}
			Common.PropertyTestLog($"Profile TestPerformace UserDefault Set 10 String End ");

			Common.PropertyTestLog($"Profile TestPerformace UserDefault Get 10 String Start ");
			for(int index = 0; index < 10; index++) {
				string testKey = "testuserdefault" + index;
				Common.StringFromUserDefaults(testKey);
			}
			Common.PropertyTestLog($"Profile TestPerformace UserDefault Get 10 String End ");

            Common.PropertyTestLog($"Profile TestPerformace UserDefault Set 100 String Start ");
            for (int index = 0; index < 100; index++)
            {
                string testKey = "testuserdefault" + index;
                Common.SetStringToUserDefaults(testKey, testKey);
            }
            Common.PropertyTestLog($"Profile TestPerformace UserDefault Set 100 String End ");

            Common.PropertyTestLog($"Profile TestPerformace UserDefault Get 100 String Start ");
            for (int index = 0; index < 100; index++)
            {
                string testKey = "testuserdefault" + index;
                Common.StringFromUserDefaults(testKey);
            }
            Common.PropertyTestLog($"Profile TestPerformace UserDefault Get 100 String End ");
		}

		private void TestFbLogout()
		{
			// Logs out of the Facebook SDK directly through the static FB API.
			FB.LogOut();
		}

		private void TestPVEStagePassed()
		{
			TestPVEStagePassedWindow window = new TestPVEStagePassedWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void TestTrailPassed() {
			TestTrailPassedWindow window = new TestTrailPassedWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void TestShare() {
			// AndroidJavaClass reaches the Java side only on Android builds. The using block
			// disposes the class reference after the static shareText call.
			using(AndroidJavaClass shareClass = new AndroidJavaClass("com.lanbera.unity.MainActivity")) {
				shareClass.CallStatic("shareText", "Share Title", "Share Content Message", "http://www.baidu.com");
			}
		}

		private void TestIap()
		{
			SingletonData<PopupManager>.Instance.ShowWindow<TestAddIAPRewardWindow>();
		}

		private void TestClipping() {
			SingletonData<PopupManager>.Instance.ShowWindow<TestMainWindow>();
		}

		private void TestCaptureScreenshot()
		{
			// Delegates to shareBtnEvent, which sends a link share through the Facebook SDK.
			shareBtnEvent();
		}

		private void shareBtnEvent()
        {
            // The link title and caption go through localization before being passed to
            // FB.ShareLink. The first argument is null, and shareCallback receives the result.
            var linkName = Common.LocalizedStringForKey("Link Share");
            var linkCaption = Common.LocalizedStringForKey("Look I'm sharing a link");
            FB.ShareLink(
                null,
                linkName,
                linkCaption,
                new Uri("https://imgur.com/a/QW6xam4"),
                shareCallback);
        }

        /// <summary>
        /// Sorts the result into three cases. A cancel or an error message is logged as an error,
        /// and a cancel with no message logs an empty error text. A result with a PostId logs that
        /// id. Anything else is logged as success.
        /// </summary>
        void shareCallback(IShareResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Common.Log("获得牛仔ShareLink Error: " + result.Error);
            }
            else if (!String.IsNullOrEmpty(result.PostId))
            {
                Common.Log("获得牛仔result.PostId" + result.PostId);
            }
            else
            {
                Common.Log("获得牛仔ShareLink success!");
            }
        }
        
		/// <summary>
		/// Groups every foreman config by DefaultGrade into lists of unique ids, then opens the
		/// package window for one id picked from the current grade. The grade advances on each
		/// call.
		/// </summary>
		private void TestOpenForeman()
		{
            ForemanConfig[] allConfig = DataHandler<ForemanDataHandler>.Instance.GetAllForemanConfig();
            Dictionary<int, object> gradDict = new Dictionary<int, object>();
            foreach (ForemanConfig config in allConfig)
            {
                // listValue returns null for a grade not seen yet. In that case a new list is
                // created and stored for that grade.
                List<object> gradList = gradDict.listValue<int, object>(config.DefaultGrade);
                if (gradList == null)
                {
                    gradList = new List<object>();
                    gradDict[config.DefaultGrade] = gradList;
                }
                // The Contains check keeps an id from being listed twice when configs repeat it.
                if (!gradList.Contains(config.Id))
                {
                    gradList.Add(config.Id);
                }
            }

            List<object> idList = gradDict.listValue<int, object>(_foremanGrad);
            // IntConvert.toCCRandomIndex is given the number of ids in the current grade, and its
            // result picks one element, which is converted with toInt.
            int id = idList[IntConvert.toCCRandomIndex(idList.Count)].toInt();
            TestOpenPackageWindow window = new TestOpenPackageWindow(id);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
            // The grade runs 1, 2, 3, 4, 5 and then back to 1. After grade 5 it becomes 6, which
            // is at least 6, so it resets to 1.
            _foremanGrad++;
            if (_foremanGrad >= 6)
            {
                _foremanGrad = 1;
            }
		}

		private void RateTips() {
			RateWindow node = new RateWindow();
			SingletonData<PopupManager>.Instance.ShowWindow(node);
		}

        private void TestChatUI()
        {
            // Finds the first recover config tied to manto 22, either through its unlock
            // condition's MantoId or through its RateChangeMantoId. The loop stops at the first
            // match. If nothing matches, config stays null and null is passed to the window.
            SpeedUpPropsConfig config = null;
            int mantoId = 22;
            List<SpeedUpPropsConfig> configList = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverConfigList();
            foreach (SpeedUpPropsConfig recoverConfig in configList)
            {
                UnlockConditionConfig unlockConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("speedupPropsItem", recoverConfig.Id);
                if (unlockConfig.MantoId == mantoId)
                {
                    config = recoverConfig;
                    break;
                }
                if (recoverConfig.RateChangeMantoId == mantoId)
                {
                    config = recoverConfig;
                    break;
                }
            }
            // The same config is passed for both config arguments, together with the unlock action
            // name and manto id 22.
            UnlockMantoWindow node = new UnlockMantoWindow(WebSocketActionUnlockSystem, mantoId, config, config);
            SingletonData<PopupManager>.Instance.ShowWindow(node);
        }

        private void NextDayReward()
        {
            NextDayRewardTipsWindow node = new NextDayRewardTipsWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(node);
        }

		private void TestForemanAni()
		{
			// Animation names tried on every foreman the user owns.
			List<string> aniList = new List<string>()
			{
				"death",
				"death2",
				"hurt",
				"normalAttack",
				"normalAttackHold",
				"normalCritAttack",
				"normalHold",
				"normalPrepareAttack",
				"showdown",
				"watch_active1",
				"watch_active2",
				"watch_active3",
				"watch_awake",
				"watch_hold1",
				"watch_hold2",
				"watch_sleeping1",
				"watch_sleeping2",
				"win"
			};
			List<ForemanData> forList = DataHandler<ForemanDataHandler>.Instance.GetForemanList();
			foreach(var fItem in forList) {
				// The skeleton is looked up by "Foreman" plus the foreman's ConfigId.
				SkeletonAnimation ske = SkeletonAnimation_Init.getSkeletonAnimationGGraph("Foreman" + fItem.ConfigId);
				foreach(var nameItem in aniList) {
					try
					{
						// Each name is played without looping. A failure is caught per animation
						// and logged with the foreman id and animation name, so one bad name does
						// not stop the check of the rest.
						ske.setAnimation(nameItem, false);
					}
					catch (System.Exception ex)
					{
						Debug.LogError($"Foreman id {fItem.ConfigId} ani name {nameItem} error {ex.Message}");
					}
				}
			}
		}

        private void MantoUpGotoDown()
        {
            // Runs the top-to-bottom scroll test on the manto node, then hides all windows, this
            // panel included, so the scroll can be seen.
            EducationNode.educationNode.mantoNode.UpGotoDownTest(true);
            SingletonData<PopupManager>.Instance.HideAllWindow();
        }

        private void MantoDownGotoUp()
        {
            // Same as MantoUpGotoDown, but passes false for the bottom-to-top direction.
            EducationNode.educationNode.mantoNode.UpGotoDownTest(false);
            SingletonData<PopupManager>.Instance.HideAllWindow();
        }

        private void MantoProductAniSpeedUp()
        {
            // The test animation config flag and a CollectInterval of 15 are both set before
            // ReloadLoadingScene is called, so the reloaded scene starts with them.
            DataHandler<ProductLineDataHandler>.Instance.IsUseTestAnimationConfig = true;
            MantoDataHandler.CollectInterval = 15;
            SingletonData<PopupManager>.Instance.ReloadLoadingScene();
        }

		public static TestNode CreateInstance()
		{
			// Creates the "TestNode" component from the "TestUI" package. The cast fails unless
			// that component is built as a TestNode.
			return (TestNode)UIPackage.CreateObject("TestUI", "TestNode");
		}

		/// <summary>
		/// Binds children by position, so their order in the package must stay background, title,
		/// close button, list, version label. If the layout is reordered, these casts throw an
		/// InvalidCastException.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GGraph)GetChildAt(0);
			popupTitle = (GLabel)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			list = (GList)GetChildAt(3);
			versionLabel = (GTextField)GetChildAt(4);
		}
	}
}
