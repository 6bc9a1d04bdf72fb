namespace LoadingUI
{
	using System.Collections.Generic;
	using FairyGUI;
	using FairyGUI.Utils;
	using GameLib.NotificationCenter;

	/// <summary>
	/// The loading and login screen. It loads the configs through ModuleManager with the progress
	/// bar, then connects and logs in; a player with no account (or whose Facebook login failed
	/// before any login finished) gets the connect button and the guest button instead. When the login ends the home scene is
	/// loaded, and LoadingWindow closes once that scene has started.
	/// </summary>
	public class LoadingNode : GComponent
	{
		public const string StatusLoading = "loading";
		public const string StatusLogin = "login";

		/// <summary> Share of the bar for the configs; the rest fills when the login ends. </summary>
		private const float ConfigProgress = 90f;

		public Controller status;
		public GLoader background;
		public GLoader titleLogoIcon;
		public GProgressBar progressBar;
		public GTextField tipsLabel;
		public ConnectButton connectButton;
		public GButton guestButton;
		public const string URL = "ui://qzw832sig7oo0";

		private bool _moduleConfigStarted;
		private bool _configHandlersStarted;

		public static LoadingNode CreateInstance()
		{
			return (LoadingNode)UIPackage.CreateObject("LoadingUI", "LoadingNode");
		}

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
			connectButton.onClick.Add(ConnectBtnEvent);
			guestButton.onClick.Add(GuestBtnEvent);

			NotificationCenter.Default.Register(UserDataNotification.UserShowLoginNotification, this, (msg) => {
				ShowLogin();
			});
			NotificationCenter.Default.Register(UserDataNotification.UserShowCustomLoginNotification, this, (msg) => {
				// The stored user id (0 when none) is offered in the input window.
				TestInputUserIdWindow window = new TestInputUserIdWindow(ObjectConvert.toInt(msg.UserInfo, 0));
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			});
			NotificationCenter.Default.Register(UserDataNotification.UserLoginSuccessful, this, (msg) => {
				ShowTips("Logging in");
			});
			NotificationCenter.Default.Register(UserDataNotification.UserRegisterEnd, this, (msg) => {
				ShowTips("Logging in");
			});
			NotificationCenter.Default.Register(App.UserLoginEnd, this, (msg) => {
				LoginEnd();
			});

			StartLoadConfig();
		}

		private void OnDestroy()
		{
			Timers.inst.Remove(CheckConfigLoaded);
			connectButton.onClick.Remove(ConnectBtnEvent);
			guestButton.onClick.Remove(GuestBtnEvent);
			NotificationCenter.Default.RemoveRegister(UserDataNotification.UserShowLoginNotification, this);
			NotificationCenter.Default.RemoveRegister(UserDataNotification.UserShowCustomLoginNotification, this);
			NotificationCenter.Default.RemoveRegister(UserDataNotification.UserLoginSuccessful, this);
			NotificationCenter.Default.RemoveRegister(UserDataNotification.UserRegisterEnd, this);
			NotificationCenter.Default.RemoveRegister(App.UserLoginEnd, this);
		}

		/// <summary>
		/// The loading starts on the next frame, once the screen is shown: module.json is read
		/// first; it names the config handlers, which are then loaded together.
		/// </summary>
		private void StartLoadConfig()
		{
			status.selectedPage = StatusLoading;
			progressBar.max = 100;
			progressBar.value = 0;
			ShowTips("Loading");

			_moduleConfigStarted = false;
			_configHandlersStarted = false;
			Timers.inst.AddUpdate(CheckConfigLoaded);
		}

		private void CheckConfigLoaded(object param)
		{
			ModuleManager moduleManager = ConfigHandler<ModuleManager>.Instance;
			if (!_moduleConfigStarted)
			{
				_moduleConfigStarted = true;
				moduleManager.LoadConfig();
			}
			if (!moduleManager.configLoaded)
			{
				return;
			}

			// A name in module.json that is not a config handler is kept as null; it has nothing to
			// load.
			List<IConfigHandler> handlers = new List<IConfigHandler>();
			foreach (IConfigHandler handler in moduleManager.configHandlers.Values)
			{
				if (handler != null)
				{
					handlers.Add(handler);
				}
			}

			if (!_configHandlersStarted)
			{
				_configHandlersStarted = true;
				foreach (IConfigHandler handler in handlers)
				{
					handler.LoadConfig();
				}
			}

			int loadedCount = 0;
			foreach (IConfigHandler handler in handlers)
			{
				if (handler.configLoaded)
				{
					loadedCount++;
				}
			}
			progressBar.value = handlers.Count == 0 ? ConfigProgress : ConfigProgress * loadedCount / handlers.Count;
			if (loadedCount < handlers.Count)
			{
				return;
			}

			// Removed before the next steps, so a failure there does not run them again every frame.
			Timers.inst.Remove(CheckConfigLoaded);
			ConfigLoadEnd();
		}

		/// <summary>
		/// The common packages and the network loading overlay are set up before the login, since
		/// the login's error popups and waiting overlay use them; so is the layer of the objects that
		/// fly to the counters, which the home's collects and rewards use.
		/// </summary>
		private void ConfigLoadEnd()
		{
			UnityEngine.Debug.Log("LoadingNode configs loaded");
			ShowTips("Connecting");

			SingletonData<SettingManager>.Instance.AddCommonPackage();
			GlobalController.Instance.CreatNetworkLoadingNode();
			GlobalController.Instance.CreatLocusAnimationNode();

			DataHandler<UserDataHandler>.Instance.LoginStart();
		}

		private void ShowLogin()
		{
			status.selectedPage = StatusLogin;
			connectButton.touchable = true;
			guestButton.touchable = true;

			// The reward for connecting is the first reward of the Facebook login reward config.
			RewardConfig fbLoginRewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(ConfigHandler<CommonDataHandler>.Instance.fbLoginReward);
			connectButton.rewardNode.title.text = string.Format("X{0}", fbLoginRewardConfig.FirstReward.Count);
		}

		private void ShowTips(string key)
		{
			tipsLabel.text = Common.LocalizedStringForKey(key, false);
		}

		/// <summary>
		/// The Facebook result comes back through UserDataHandler.FacebookLogin, which logs in or
		/// shows the login again.
		/// </summary>
		private void ConnectBtnEvent()
		{
			connectButton.touchable = false;
			guestButton.touchable = false;
			status.selectedPage = StatusLoading;
			ShowTips("Connecting");
			DataHandler<FacebookManager>.Instance.Login();
		}

		private void GuestBtnEvent()
		{
			connectButton.touchable = false;
			guestButton.touchable = false;
			status.selectedPage = StatusLoading;
			ShowTips("Connecting");
			DataHandler<UserDataHandler>.Instance.Register(null, true);
		}

		/// <summary>
		/// LoadingWindow closes when the home scene posts LoadingCloseWindowNotification.
		/// </summary>
		private void LoginEnd()
		{
			UnityEngine.Debug.Log("LoadingNode " + App.UserLoginEnd);
			progressBar.value = progressBar.max;
			ShowTips("Loading");
			GlobalController.Instance.LoadNewScene(SceneName.EducationScene);
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			background = (GLoader)GetChildAt(0);
			titleLogoIcon = (GLoader)GetChildAt(1);
			progressBar = (GProgressBar)GetChildAt(2);
			tipsLabel = (GTextField)GetChildAt(3);
			connectButton = (ConnectButton)GetChildAt(4);
			guestButton = (GButton)GetChildAt(5);
		}
	}
}
