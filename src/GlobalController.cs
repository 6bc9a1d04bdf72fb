/*
 * Acts as the app-wide controller, created lazily as a hidden persistent object "Global" that
 * survives scene loads. It forwards app pause, focus and quit events to the ads, account and popup
 * systems, and on resume after a long pause reloads through the loading scene. Awake reads the
 * device locale and time zone into CommonConfig and registers for "NetworkLoading" notifications,
 * and Start brings up the SDKs. It also runs the Photon chat client through a status property
 * whose setter drives connect, subscribe and reconnect. The rest builds avatar cache paths, owns
 * full-screen FairyGUI overlay layers (guide, reward animation, network loading) and ticks guide,
 * timer, FPS, back-key and chat logic every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine.Scripting;
using System.IO;
using System.Security.Cryptography;
using Spine.Unity;
using Spine;
using GameLib.NotificationCenter;
using I2.Loc;
using Protocol.Client;
using ExitGames.Client.Photon.Chat;
using Crosstales.BWF;
using ExitGames.Client.Photon;
using SuperScrollView;
using GameProtocol;
using Protocol;
using Protocol.Room;
using GameHTTP;
using CommonUI;
using GameUI;
using GuideUI;
using NetworkLoadingUI;
using DG.Tweening;

public delegate void OnApplicationPauseDelegate(bool pauseStatus);
public delegate void OnApplicationFocusDelegate(bool focusStatus);

public class GlobalController : MonoBehaviour, IChatClientListener {

	/// <summary>
	/// Sorting orders for the three overlay layers, kept above normal UI so loading covers reward
	/// animations and maintenance covers both.
	/// </summary>
	public const int locusAnimationOrder = 100000;
	public const int networkLoadingOrder = 100001;
	public const int maintenanceOrder = 100002;
	public event OnApplicationPauseDelegate OnPause;
	public event OnApplicationFocusDelegate OnFocus;

	private string _avatarImagePath;

	public GlobalSceneType sceneType;
	public Vector2 ScreenWH;
	public float CurrentScale;
	public float FullScreenSaScale;
	public float DesignScale = ScreenParams.Width / ScreenParams.Height;
	public bool isIPhoneX;
	public bool isIpad;

	private static GlobalController _instance;
	private static object syncRoot = new object();
	private bool pauseStatus;
	/// <summary>
	/// Pause length, in the units of NTPManger.Instance.time, at or above which resuming reloads
	/// the game instead of only sending a heartbeat.
	/// </summary>
	private int _reloadTime = 600;
	private int _onPauseTime;  
	public static bool beingQuit = false;

	public const string AvatarJointKey = "0755TradeAndFight";

	/// <summary>
	/// Creates the singleton on first access under a lock, so the GameObject is made only once.
	/// Screen metrics are measured once here and not refreshed afterwards. isIpad is set when the
	/// screen's width-to-height ratio is larger than DesignScale, meaning the screen is relatively
	/// wider than the design.
	/// </summary>
	public static GlobalController Instance {
		get{
			lock (syncRoot) {
				if (_instance == null) {
					GameObject obj = new GameObject("Global");
					obj.hideFlags = HideFlags.HideInHierarchy;
					obj.SetActive(true);
					GameObject.DontDestroyOnLoad(obj);
					_instance = obj.AddComponent<GlobalController>();
					_instance.ScreenWH = new Vector2(Screen.width, Screen.height);
					_instance.CurrentScale = _instance.ScreenWH.x / _instance.ScreenWH.y;
					_instance.isIpad = _instance.CurrentScale > _instance.DesignScale;
					_instance.isIPhoneX = Common.CheckIsIPhone10();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Subscribers to OnPause hear about every pause and resume. The field pauseStatus still holds
	/// the previous state here and is only updated at the end, so the reload check runs only on a
	/// real paused-to-resumed change. Example: paused at time 1000 and resumed at 1700 gives a
	/// delta of 700, which is at least 600, so the loading scene is reloaded; resuming at 1300
	/// gives 300, so it sends a heartbeat and reopens popups.
	/// </summary>
	protected void OnApplicationPause(bool pauseStatus)
	{
		if (OnPause != null) {
			OnPause(pauseStatus);
		}
		if (pauseStatus)
		{
			Common.Log("游戏暂停");
			_onPauseTime = NTPManger.Instance.time;
            SingletonData<AdsManager>.Instance.onPause();
        }
		else 
		{
			Common.Log("游戏回复");
			DataHandler<InviteFriendsDataHandler>.Instance.ExtractCode();
			SingletonData<AdsManager>.Instance.onResume();
			if (this.pauseStatus) 
			{
				int onResumeTime = NTPManger.Instance.time;
				int timeDelta = onResumeTime - _onPauseTime;
				bool reload = timeDelta >= _reloadTime;
				ReloadGame(reload);
			}
			GameSDK.ChannelManager.Instance.InitOrActiviteAccountSDK();
		}
		this.pauseStatus = pauseStatus;
	}

	protected void OnApplicationFocus(bool focusStatus)
	{
		if(OnFocus != null)
			OnFocus(focusStatus);
	}

	/// <summary>
	/// beingQuit is static so other code can read it while shutting down. Setting ExitConnect makes
	/// the chat status setter disconnect the client.
	/// </summary>
	private void OnApplicationQuit() {
		beingQuit = true;
		ChatOnApplicationQuit();
	}

	/// <summary>
	/// With reload true the whole game goes back through the loading scene. Otherwise the socket is
	/// checked with a heartbeat and queued popups are triggered again.
	/// </summary>
	public void ReloadGame(bool reload){
		if (reload) {
			SingletonData<PopupManager>.Instance.ReloadLoadingScene();
		} else {
            SingletonData<WebSocketManager>.Instance.HeartBeat();
            SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
		}
	}
	/// <summary>
	/// Order matters: the avatar directory and chat app id are set before anything else can use
	/// them, and the locale and time zone go into CommonConfig before the localization reload and
	/// later requests read them.
	/// </summary>
	private void Awake(){
		Common.PropertyTestLog("Profile GlobalController Awake ");
		Screen.orientation = ScreenOrientation.Portrait;
		CreateAvatarDirectory();
		SetChatAppId();
		CommonConfig.Device = "ANDROID";

		using(AndroidJavaClass jc = new AndroidJavaClass("java.util.Locale"))
		{
			using(AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getDefault"))
			{
				// The three-letter ISO country code is stored as a JSON array with one entry, for
				// example ["USA"]. When the code is empty, MobileRegionJson keeps its earlier
				// value.
				string mobileRegion = jo.Call<string>("getISO3Country");
				if (!string.IsNullOrEmpty(mobileRegion))
                {
                    CommonConfig.MobileRegionJson = JsonParse.SerializeObject(new List<string>() { mobileRegion });
				}
				Debug.Log("默认语言代码: "+jo.Call<string>("getLanguage"));              
				Debug.Log("默认地区代码: "+jo.Call<string>("getCountry"));      
				Debug.Log("---------------------------------------");          
				Debug.Log("默认语言描述: "+jo.Call<string>("getDisplayLanguage"));        
				Debug.Log("默认地区描述: "+jo.Call<string>("getDisplayCountry"));              
				Debug.Log("默认语言,地区描述: "+jo.Call<string>("getDisplayName"));   
				Debug.Log("---------------------------------------");          
				Debug.Log("语言环境三字母缩写: "+jo.Call<string>("getISO3Language"));  
				Debug.Log("国家环境三字母缩写: "+jo.Call<string>("getISO3Country"));   
				Debug.Log("---------------------------------------"); 
			}
		}

		using(AndroidJavaClass jc = new AndroidJavaClass("java.util.TimeZone"))
		{
			using(AndroidJavaObject jo = jc.CallStatic<AndroidJavaObject>("getDefault"))
			{
				// getRawOffset is the zone's base offset in milliseconds, without daylight saving.
				// Integer division by 3600000 keeps whole hours and truncates toward zero, so
				// +19800000 (UTC+5:30) becomes 5 and -12600000 (UTC-3:30) becomes -3.
				int timeOffset = jo.Call<int>("getRawOffset");
				Debug.Log("current timeOffset = " + timeOffset);
				CommonConfig.TimeZone = timeOffset / 3600000;
				string displayName = jo.Call<string>("getDisplayName");
				Debug.Log("current getDisplayName " + displayName);
			}
		}

		Common.PropertyTestLog("Profile GlobalController CommonConfig ");
		ConfigHandler<LocalizableDataHandler>.Instance.ReloadFairyLocalizable();
		Common.PropertyTestLog("Profile GlobalController ReloadFairyLocalizable ");

		Debug.LogFormat("time zone:{0}", CommonConfig.TimeZone);
		Common.Log("mobileRegionJson:" + CommonConfig.MobileRegionJson);
		Common.PropertyTestLog("Profile GlobalController FacebookManager InitOrActivate ");
		AssetBundles.AssetBundleManager.InitializeNativeManifest();
		Common.PropertyTestLog("Profile GlobalController InitializeNativeManifest ");
		// Every "NetworkLoading" post goes to NetworkLoadingHandler. OnDestroy removes this
		// registration again.
		NotificationCenter.Default.Register("NetworkLoading", this,
		(NotificationMessage msg)=>{
			NetworkLoadingHandler(msg);
		});
	}

	private void OnDestroy() {
		StopAllCoroutines();
		ChatOnDestroy();
		NotificationCenter.Default.RemoveRegister("NetworkLoading", this, null);
	}

	// Use this for initialization
	private void Start () {
		Common.PropertyTestLog("Profile GlobalController Start ");
		InitOrActiviteAccountSDK();

		Common.PropertyTestLog("Profile GlobalController InitOrActiviteAccountSDK ");

        // Crash reporting is initialized after the account SDK.
        InitBuglySDK();

        Common.PropertyTestLog("Profile GlobalController InitBuglySDK ");

		// The AdsManager singleton is fetched here and logged.
		AdsManager adsManager = SingletonData<AdsManager>.Instance;
		Debug.Log("adsManager init" + ObjectConvert.toString(adsManager));

		SingletonData<NotificationManager>.Instance.Awake();
		Common.PropertyTestLog("Profile GlobalController NotificationManager ");
	}

	private void onAppLovinEventReceived(string ev){
		SingletonData<AdsManager>.Instance.onAppLovinEventReceived(ev);
	}

	/// <summary>
	/// The scheme parameter is queued in PopupManager first, and then popup processing is triggered
	/// so the queued entry can be handled right away.
	/// </summary>
	private void OnURLScheme(string param) {
		Debug.Log("OnURLScheme param: " + param);
		SingletonData<PopupManager>.Instance.AddURLScheme(param);
		SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
	}

	private void DidBecomeActive(string param) {
		Common.Log("游戏回复");
		GameSDK.ChannelManager.Instance.InitOrActiviteAccountSDK();
	}

	/// <summary>
	/// Each ratio stays at 1 unless GRoot is larger than the design size on that axis, and the
	/// larger ratio wins, so the result is never below 1. Example: GRoot 825 wide against a design
	/// width of 750, and no taller than the design height, gives widthRatio 1.1, heightRatio 1, and
	/// FullScreenSaScale 1.1.
	/// </summary>
	public void SetFullScreenSaScale()
	{
		Common.Log("GRoot.inst.width " + GRoot.inst.width);
		Common.Log("GRoot.inst.height " + GRoot.inst.height);
		float widthRatio = 1.00f;
		if(GRoot.inst.width > ScreenParams.Width)
		{
			widthRatio = GRoot.inst.width / ScreenParams.Width;
		}
		float heightRatio = 1.00f;
		if(GRoot.inst.height > ScreenParams.Height)
		{
			heightRatio = GRoot.inst.height / ScreenParams.Height;
		}
		FullScreenSaScale = Mathf.Max(widthRatio,heightRatio);
		Common.Log("this.FullScreenSaScale " + FullScreenSaScale);
	}

	private void InitOrActiviteAccountSDK() {
		GameSDK.ChannelManager.Instance.InitOrActiviteAccountSDK();
	}

    /// <summary>
    /// Debug mode is on in every build except production. Defaults are set before InitWithAppId,
    /// and the exception handler is enabled only after init.
    /// </summary>
    private void InitBuglySDK() {
        if (CommonConfig.IsProduction())
        {
            BuglyAgent.ConfigDebugMode(false);
        }
        else 
        {
            BuglyAgent.ConfigDebugMode(true);
        }
		BuglyAgent.ConfigDefault(CommonConfig.GetChannel(), Application.version, null, 0);
		BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
		BuglyAgent.EnableExceptionHandler();
		BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");
	}

	/// <summary>
	/// Always throws: NullArgument(null) raises ArgumentNullException, which is caught and thrown
	/// again as an ArgumentException whose message starts with "ArgumentException,".
	/// </summary>
	public static void ArgumentException(){
		try
		{
			NullArgument(null);
		}
		catch(Exception e)
		{
			throw new System.ArgumentException("ArgumentException,"+e.Message);
		}
	}

	public static void NullArgument(string arg){
		Console.Write("There is null argument exception");
		if (arg == null) {
			throw new System.ArgumentNullException();
		}
	}

	private void OnLowMemory(){
		Debug.Log("OnLowMemory");
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The coroutine runs on this persistent object, so it keeps running while the old scene
	/// unloads. The enum value is cast straight to a build index.
	/// </summary>
	public void LoadNewScene(SceneName sceneIndex){
		StartCoroutine(LoadNewSceneAsync(sceneIndex));
	}

	/// <summary>
	/// The 0.1 s wait gives the current frame time to finish before loading starts. The loop only
	/// waits for completion and then does nothing more.
	/// </summary>
	IEnumerator LoadNewSceneAsync(SceneName sceneIndex){
		yield return new WaitForSeconds(0.1f);
		Debug.Log("Loading sceneIndex:"+sceneIndex.ToString());
		AsyncOperation async = SceneManager.LoadSceneAsync((int)sceneIndex);
		while(!async.isDone){
			yield return null;
		}
	}

	#region 场景内存管理
	/// <summary>
	///  释放我们不需要的资源
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void UnloadUnusedAssets(Action callback){
		DateTimeFormatter.Clear ();
		UniqueString.Clear ();
		WebSocketRequest.Clear ();
		WebSocketMessage.Clear ();
		NotificationMessage.Clear ();

		StartCoroutine(UnloadUnusedAssetsAsync(callback));
	}

	IEnumerator UnloadUnusedAssetsAsync(Action callback){
		Debug.Log("Resources.UnloadUnusedAssets");

		AsyncOperation async = Resources.UnloadUnusedAssets();
		while(!async.isDone){
			yield return null;
		}
		callback();
	}
	#endregion

	/// <summary>
	/// Runs every frame in this order: guide step status, cup and league timers, the FPS average,
	/// the back-key check, and then the chat client pump.
	/// </summary>
	private void Update(){
        UpdateGuideStatus();
		UpdateTimer();
		UpdateFPS();
		CheckQuit();
		UpdateChat();
	}

	/// <summary>
	/// Looks at the active scene's build index (1), while IsInEduScene reads the sceneType field
	/// that callers set; the two can disagree.
	/// </summary>
	public bool IsEduScene(){
		return SceneManager.GetActiveScene().buildIndex == 1;
	}

	public bool IsInEduScene(){
		return sceneType == GlobalSceneType.SceneTypeEdu;
	}

	public void GetIpInfo(){
		GameHTTP.WWWGetJsonTextHelper.LoadJsonText(CommonConfig.GetIPInfoURL,
			(object obj) => {
				string jsonString = ObjectConvert.toString(obj , string.Empty);
				GetIpInfoHandler(jsonString);
			});
	}

	/// <summary>
	/// Empty or unparseable responses are dropped with nothing uploaded. A parsed object without
	/// "country_code" uploads "unknown".
	/// </summary>
	private void GetIpInfoHandler(string jsonString){
		Common.Log("jsonString " + jsonString);
		if (jsonString != null && jsonString != string.Empty) {
			Dictionary<string, object> _data = JsonParse.DeserializeObject<Dictionary<string, object>>(jsonString);
			if (_data != null) {
				string IpInfo = DictionaryConvert.stringValue<string, object>(_data, "country_code", "unknown");
				DataHandler<UserDataHandler>.Instance.webUploadIpInfo(IpInfo);
			}
		}
	}

	#region Avatar Operation
	/// <summary>
	/// The cache folder sits under persistentDataPath/ImageCache/ with a trailing slash, which the
	/// path builders below rely on. If creation fails, the error is only logged and
	/// _avatarImagePath is still set.
	/// </summary>
	protected void CreateAvatarDirectory()
	{
		_avatarImagePath = Application.persistentDataPath + "/" + "ImageCache" + "/";
		if(!Directory.Exists(_avatarImagePath))
		{
			try
			{
				Directory.CreateDirectory(_avatarImagePath);
			}
			catch(Exception e)
			{
				Common.Log("创建头像文件夹失败  error "  + e);
			}
		}
	}

	/// <summary>
	/// The file name is the SHA1 of userId followed by AvatarJointKey, plus ".png".
	/// GetUserAvatarServerPath builds the same name under CommonConfig.AvatarUrl, so the local
	/// cache file and the server file share one name.
	/// </summary>
	public string GetUserAvatarPath(string userId)
	{
		string avatarId= string.Format("{0}{1}", userId, AvatarJointKey);
		string savePath = string.Format("{0}{1}.png", _avatarImagePath, StringConvert.SHA1(avatarId));
		return savePath;
	}
	public string GetUserAvatarServerPath(string userId)
	{
		string avatarId= string.Format("{0}{1}", userId, AvatarJointKey);
		string avatarPath = string.Format("{0}{1}.png", CommonConfig.AvatarUrl, StringConvert.SHA1(avatarId));
		return avatarPath;
	}
	/// <summary>
	/// Third-party avatars are keyed by platformKey, platformId and the literal "avatar", so they
	/// never share a name with a user avatar file.
	/// </summary>
	public string GetPlatformAvatarPath(string platformKey, string platformId)
	{
		string avatarId= string.Format("{0}{1}avatar", platformKey, platformId);
		string savePath = string.Format("{0}{1}.png", _avatarImagePath, StringConvert.SHA1(avatarId));
		return savePath;
	}

	/// <summary>
	/// Renames a downloaded platform avatar to the user's avatar file so it is found by user id
	/// from then on. If there is no platform file nothing happens. File.Move throws when the target
	/// already exists, and that exception is only logged.
	/// </summary>
	public void UpdateAvatarImagePath(string userId, string platformKey, string platformId)
	{
		string currentFilePath = GetPlatformAvatarPath(platformKey, platformId);
		string targetFilePath = GetUserAvatarPath(userId);
		if(!File.Exists(currentFilePath))
		{
			Common.Log("本地没有第3方头像 path " + currentFilePath);
			return;
		}

		try
		{
			File.Move(currentFilePath, targetFilePath);
		}
		catch(Exception e)
		{
			Common.Log("修改头像路径失败 error " + e);
		}
	}

	/// <summary>
	/// Write errors such as a missing folder or a full disk are logged and not passed on to the
	/// caller.
	/// </summary>
	public void SaveAvatarImagePath(byte[] data, string savePath)
	{
		try
		{
			File.WriteAllBytes(savePath, data);
		}
		catch(Exception e)
		{
			Common.Log("保存头像文件失败 error " + e);
		}
	}

	public bool CheckUserAvatarExists(string userId)
	{
		string savePath = GetUserAvatarPath(userId);
		Common.Log("检查本地是否存在头像 path" + savePath);
		return File.Exists(savePath);
	}

	public bool CheckPlatformAvatarExists(string platformKey, string platformId)
	{
		string savePath = GetPlatformAvatarPath(platformKey, platformId);
		Common.Log("检查本地是否存在社交平台头像 path" + savePath);
		return File.Exists(savePath);
	}

	#endregion


	#region chat

	/// <summary>
	/// Regions used for connecting, picked by _chatRegionIndex and rotated on each reconnect. All
	/// three entries are the same region, so the rotation always lands on it.
	/// </summary>
	public static string[] ChatRegionList = new String[3]{"US","US","US"};

	private ChatConnectStatus _connectStatus;
	/// <summary>
	/// Assigning the value it already holds does nothing. Each new status runs its branch once, and
	/// branches can set the status again inside the setter. ConnectStart and Connected post a
	/// system line to global chat, and also to alliance chat when the player has an alliance.
	/// </summary>
	private ChatConnectStatus ConnectStatus{
		get{ 
			return _connectStatus;			
		}
		set{
			if(_connectStatus == value)
				return;
			_connectStatus = value;
			if(_connectStatus == ChatConnectStatus.ConnectStart){
				//notification to ui
				Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
				systemDic["msg"] = Common.LocalizedStringForKey("Connecting to the chat server");
				systemDic["channelType"] = "global";
				systemDic["sendTime"] = NTPManger.Instance.time;
				ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
				if(DataHandler<AllianceDataHandler>.Instance.HadAlliance)
				{
					Dictionary<string , object> allianceSystemDic = DictionaryConvert.deepCopy(systemDic);
					allianceSystemDic["channelType"] = "alliance";
					ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(allianceSystemDic));
				}
			}
			else if(_connectStatus == ChatConnectStatus.Connected){
				//notification to ui
				Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
				systemDic["msg"] = Common.LocalizedStringForKey("Connected to the chat server");
				systemDic["channelType"] = "global";
				systemDic["sendTime"] = NTPManger.Instance.time;
				ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
				if(DataHandler<AllianceDataHandler>.Instance.HadAlliance)
				{
					Dictionary<string , object> allianceSystemDic = DictionaryConvert.deepCopy(systemDic);
					allianceSystemDic["channelType"] = "alliance";
					ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(allianceSystemDic));
				}
			}
			else if(_connectStatus == ChatConnectStatus.DropConnect){
				//开始新的重连逻辑
				if(ChatClientObj != null){
					UnAllianceSubscribe();
					UnGlobalSubscribe();
                    Debug.Log("chat debug: DropConnect Disconnect");
				}
				//notification to ui
				Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
				systemDic["msg"] = Common.LocalizedStringForKey("Disconnect the chat server");
				systemDic["channelType"] = "global";
				systemDic["sendTime"] = NTPManger.Instance.time;
				ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
				if(DataHandler<AllianceDataHandler>.Instance.HadAlliance){
					Dictionary<string , object> allianceSystemDic = DictionaryConvert.deepCopy(systemDic);
					allianceSystemDic["channelType"] = "alliance";
					ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(allianceSystemDic));
				}
				if(_currentRetryCount <= _retryCount){
					ConnectStatus = ChatConnectStatus.Reconnect;
					_currentRetryCount++;
				}
				else{
					_currentDelay = 0;
				}
			}
			else if(_connectStatus == ChatConnectStatus.ExitConnect){
				if(ChatClientObj != null){
					ChatClientObj.Disconnect();
                    Debug.Log("chat debug: OnApplicationQuit Disconnect ");
                }
			}
			else if(_connectStatus == ChatConnectStatus.Reconnect){
				_chatRegionIndex = _chatRegionIndex + 1;
				if(_chatRegionIndex >= ChatRegionList.Length){
					_chatRegionIndex = 0;
				}
				ConnectChat();
			}
			else if(_connectStatus == ChatConnectStatus.Authenticated){
			}
			else if(ConnectStatus == ChatConnectStatus.JoinedChannel){
				SubscribeAllianceChannel();
				SubscribeGlobalChannel();
			}
		}
	}

	private int _chatRegionIndex = 0;

	public const string ChatRegionEU = "EU"; 
	public const string ChatRegionUS = "US"; 
	public const string ChatRegionASIA = "ASIA"; 

	public const string ChatAppIdAndroid = "YOUR_PHOTON_CHAT_APP_ID_ANDROID";
	public const string ChatAppIdIos = "YOUR_PHOTON_CHAT_APP_ID_IOS";
	public const string ChatAppIdUnityEditor = "YOUR_PHOTON_CHAT_APP_ID_EDITOR";

	public const string ChatVersion = "chat-1.0";

	public const string ChatChannelGlobal = "globalChannel";
	/// <summary>
	/// Format string: {0} is the alliance id. Subscribe methods then append "_" and
	/// ClientEnv.channelEnv.
	/// </summary>
	public const string ChatChannelAlliance = "allianceChannel{0}";

	/// <summary>
	/// Names of the currently subscribed channels. An empty string means not subscribed, and
	/// SendChatMessage then refuses to send.
	/// </summary>
	private string _allianceChannel = string.Empty;
	private string _globalChannel = string.Empty;
	
	public ChatClient ChatClientObj;
	private AuthenticationValues _authenticationValues;

	/// <summary>
	/// Reconnect budget: immediate retries while _currentRetryCount &lt;= _retryCount. After that,
	/// retries are spaced by _retryDelay seconds of frame time, counted in _currentDelay.
	/// </summary>
	private int _retryCount = 1;
	private int _currentRetryCount;
	private float _retryDelay = 10f;
	private float _currentDelay;

	/// <summary>
	/// The Android app id is used on every platform here. Resetting the retry count gives a fresh
	/// reconnect budget.
	/// </summary>
	public void SetChatAppId() {
		ChatSettings.Instance.AppId = ChatAppIdAndroid;
		_currentRetryCount = 0;
	}

	private void ChatOnDestroy() {

	}
	
	/// <summary>
	/// Setting ConnectStart first posts the "Connecting" line. The client is reused across
	/// reconnects, and its AuthenticationValues are rebuilt only when the user's hashId has
	/// changed, which is the case after switching account.
	/// </summary>
	public void ConnectChat()
	{	
		Debug.Log("chat debug: Connect");
		string chatRegion = ChatRegionList [_chatRegionIndex];
		Debug.Log("chat debug: ChatRegion " + chatRegion);
		Debug.Log("chat debug: chatAppId " + ChatSettings.Instance.AppId);
		Debug.Log("chat debug: ChatVersion " + ChatVersion);
		Debug.Log("chat debug: hashId " + DataHandler<UserDataHandler>.Instance.GameUserData.hashId);
		ConnectStatus =  ChatConnectStatus.ConnectStart;
		if(ChatClientObj == null){
			ChatClientObj = new ChatClient(this);
		}
		ChatClientObj.UseBackgroundWorkerForSending = true;
		ChatClientObj.ChatRegion = chatRegion;
		if(_authenticationValues == null || _authenticationValues.UserId != DataHandler<UserDataHandler>.Instance.GameUserData.hashId.ToString())
		{
			_authenticationValues = new AuthenticationValues(DataHandler<UserDataHandler>.Instance.GameUserData.hashId.ToString());
		}
		ChatClientObj.Connect(ChatSettings.Instance.AppId, ChatVersion, _authenticationValues);
	}
	
	/// <summary>
	/// Maps Photon chat states to ConnectStatus. Being queued or disconnecting from the front end
	/// counts as a drop. Reaching the name server is reported as Connected, before authentication.
	/// </summary>
	public void OnChatStateChange(ChatState state){
		Debug.Log("chat debug: OnChatStateChange state " + state);
		if( state == ChatState.QueuedComingFromFrontEnd || 
		    state == ChatState.DisconnectingFromFrontEnd){
			ConnectStatus = ChatConnectStatus.DropConnect;
		}
		else if(state == ChatState.ConnectedToNameServer){
			ConnectStatus = ChatConnectStatus.Connected;
		}
		else if(state == ChatState.ConnectedToFrontEnd){
			Debug.Log("chat debug:OnChatStateChange check auth");
		}
		else if(state == ChatState.Authenticated){
			Debug.Log("chat debug: OnChatStateChange Authenticated");
			ConnectStatus = ChatConnectStatus.Authenticated;			
		}else if(state == ChatState.Disconnected){
			Debug.Log("chat debug: OnChatStateChange this.ConnectStatus " + this.ConnectStatus);
		}
	}

	private void ChatOnApplicationQuit() {
		Debug.Log("chat debug: OnApplicationQuit");
		ConnectStatus = ChatConnectStatus.ExitConnect;
	}
	
	/// <summary>
	/// Setting JoinedChannel triggers the channel subscriptions in the status setter before the
	/// online status is published.
	/// </summary>
	public void OnConnected(){
		ConnectStatus = ChatConnectStatus.JoinedChannel;
		ChatClientObj.SetOnlineStatus(ChatUserStatus.Online);
	}
	
	/// <summary>
	/// Only a disconnect from an active status counts as a drop and starts reconnecting. After
	/// ExitConnect, DropConnect or Reconnect it goes to Node, so a disconnect on quit does not
	/// start reconnecting.
	/// </summary>
	public void OnDisconnected(){
		Debug.Log("chat debug: OnDisconnected end ");
		Debug.Log("chat debug: OnDisconnected this.ConnectStatus " + ConnectStatus);
		if(ConnectStatus == ChatConnectStatus.Connected ||
		   ConnectStatus == ChatConnectStatus.ConnectStart ||
		   ConnectStatus == ChatConnectStatus.Authenticated ||
		   ConnectStatus == ChatConnectStatus.JoinedChannel){
			ConnectStatus = ChatConnectStatus.DropConnect;
		}else{
			ConnectStatus = ChatConnectStatus.Node;
		}
	}
	
	/// <summary>
	/// Service has to be called every frame for the Photon client to send and dispatch callbacks.
	/// The delay timer only runs once the immediate retries are used up and the status is still
	/// DropConnect. Example: with _retryDelay 10, a reconnect fires about 10 seconds after the last
	/// drop.
	/// </summary>
	public void UpdateChat(){
		if(ChatClientObj != null)
		{
			ChatClientObj.Service();
		}
		if(_currentRetryCount >= _retryCount && this.ConnectStatus == ChatConnectStatus.DropConnect){
			_currentDelay += Time.deltaTime;
			if(_currentDelay >= _retryDelay){
				_currentDelay = 0;
				ConnectStatus = ChatConnectStatus.Reconnect;
			}
		}
	}

	/// <summary>
	/// Empty input and input longer than MessageLengthLimit in UTF-8 bytes are rejected before
	/// anything is built. Accepted text has bad words replaced and is sent as a JSON "system"
	/// record holding channel type and NTP send time.
	/// </summary>
	public ServerErrorCode SendSystemChatMessage(string inputLine, string chatType)
	{
		if (string.IsNullOrEmpty(inputLine))
		{
			return ServerErrorCode.CHAT_INPUT_EMPTY;
		}

		if(StringConvert.GetUTF8Length(inputLine) > ConfigHandler<ChatDataHandler>.Instance.MessageLengthLimit){
			return ServerErrorCode.CHAT_INPUT_LENGTH;
		}
		Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
		systemDic["msg"] = Crosstales.BWF.Manager.BadWordManager.ReplaceAll(inputLine);
		systemDic["channelType"] = chatType;
		systemDic["sendTime"] = NTPManger.Instance.time;
		return SendChatMessage(JsonParse.SerializeObject(systemDic), chatType);
	}

	/// <summary>
	/// Same checks and JSON shape as system messages, but built from the "normal" template.
	/// </summary>
	public ServerErrorCode SendNormalChatMessage(string inputLine, string chatType)
	{
		if (string.IsNullOrEmpty(inputLine))
		{
			return ServerErrorCode.CHAT_INPUT_EMPTY;
		}
		if(StringConvert.GetUTF8Length(inputLine) > ConfigHandler<ChatDataHandler>.Instance.MessageLengthLimit){
			return ServerErrorCode.CHAT_INPUT_LENGTH;
		}
		Dictionary<string , object> normalDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("normal");
		normalDic["msg"] = Crosstales.BWF.Manager.BadWordManager.ReplaceAll(inputLine);
		normalDic["channelType"] = chatType;
		normalDic["sendTime"] = NTPManger.Instance.time;
		return SendChatMessage(JsonParse.SerializeObject(normalDic), chatType);
	}

	/// <summary>
	/// chatType must be "alliance" or "global". Any other value, an unsubscribed channel, or a
	/// client that can't chat yet returns CHAT_CONNECTING. A successful publish resets the
	/// reconnect budget.
	/// </summary>
	private ServerErrorCode SendChatMessage(string inputLine, string chatType)
	{
		string _sendChannel = string.Empty;
		if(chatType == "alliance")
		{
			_sendChannel = _allianceChannel;
		}
		else if(chatType == "global")
		{
			_sendChannel = _globalChannel;
		}
		if (_sendChannel == string.Empty || !ChatClientObj.CanChat)
		{
			return ServerErrorCode.CHAT_CONNECTING;
		}
		Debug.Log ("chat debug: SendChatMessage chatChannel " + _sendChannel);
        Debug.Log("chat debug: SendChatMessage message " + inputLine);
		this.ChatClientObj.PublishMessage(_sendChannel, inputLine, false);
		_currentRetryCount = 0;
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Each message is turned into a string and passed on unchanged, since it is already the JSON
	/// built by the send methods. Empty strings are skipped.
	/// </summary>
	public void OnGetMessages(string channelName, string[] senders, object[] messages)
	{
		if(senders.Length > 0){
			for(int i = 0; i < senders.Length; i++){
				string getMessage = messages[i].ToString();
				if(getMessage != null && getMessage != string.Empty){
					Debug.Log("chat debug: OnGetMessages message " + getMessage);
					ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(getMessage);
				}
			}
		}
	}

	public void OnPrivateMessage(string sender, object message, string channelName)
	{
		Debug.Log(string.Format("chat debug: OnPrivateMessage: {0} ({1}) > {2}", channelName, sender, message));
	}

	/// <summary>
	/// Only works in JoinedChannel status. The channel name is "globalChannel_" plus the
	/// environment, and HistoryLengthToFetchGlobal past messages are requested.
	/// </summary>
	public void SubscribeGlobalChannel(){
		if(ConnectStatus != ChatConnectStatus.JoinedChannel){
			Debug.Log("chat debug: can't Subscribe Channel, _connectStatus is " +ConnectStatus);
			return;
		}
		_globalChannel = string.Format("{0}_{1}", ChatChannelGlobal, ClientEnv.channelEnv);
		this.ChatClientObj.Subscribe(
			new string[] {_globalChannel}, ConfigHandler<ChatDataHandler>.Instance.HistoryLengthToFetchGlobal);
		Debug.Log ("chat debug: Subscribe channel " + _globalChannel);
	}
	
	/// <summary>
	/// Does nothing without an alliance. The channel name becomes "allianceChannel" + alliance id +
	/// "_" + environment.
	/// </summary>
	public void SubscribeAllianceChannel(){
		if(ConnectStatus != ChatConnectStatus.JoinedChannel){
			Debug.Log("chat debug: can't Subscribe Channel, _connectStatus is " +ConnectStatus);
			return;
		}
		if(DataHandler<AllianceDataHandler>.Instance.HadAlliance){
			string _chatChannelAlliance = string.Format(ChatChannelAlliance , DataHandler<AllianceDataHandler>.Instance.AllianceUserData.AllianceId);
			_allianceChannel = string.Format("{0}_{1}", _chatChannelAlliance, ClientEnv.channelEnv);
			this.ChatClientObj.Subscribe(
			new string[] {_allianceChannel}, ConfigHandler<ChatDataHandler>.Instance.HistoryLengthToFetchAlliance);
			Debug.Log ("chat debug: Subscribe channel " + _allianceChannel);
		}
	}
	
	/// <summary>
	/// For each channel it posts an "Enter ... channel" line and then replays the channel's fetched
	/// history into chat data. If a channel can't be found, the method returns and the channels
	/// after it in the array are not processed.
	/// </summary>
	public void OnSubscribed(string[] channels, bool[] results){
		for(int i = 0; i < channels.Length; i++){
			string channelName = channels[i];
			bool isSuccess = results[i];
			Debug.Log("chat debug: OnSubscribed channelName " + channelName + " result " + isSuccess);
			var tryGetChannel = this.ChatClientObj.TryGetChannel(channelName, out ChatChannel _channel);
			if (!tryGetChannel)
			{
				Debug.Log (string.Format ("chat debug: ShowChannel failed to find channel: {0}", channelName));
				return;
			}
			if(channelName == _allianceChannel){
					Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
					systemDic["msg"] = Common.LocalizedStringForKey("Enter alliance channel");
					systemDic["channelType"] = "alliance";
					systemDic["sendTime"] = NTPManger.Instance.time;
					ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
			}
			else if(channelName == _globalChannel){
				Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
				systemDic["msg"] = Common.LocalizedStringForKey("Enter global channel");
				systemDic["channelType"] = "global";
				systemDic["sendTime"] = NTPManger.Instance.time;
				ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
			}
			foreach (object channelMessage in _channel.Messages)
			{
				string getMessage = channelMessage.ToString();
				if(getMessage != null && getMessage != string.Empty){
					Debug.Log("chat debug: OnSubscribed OnGetMessages message " + getMessage);
					ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(getMessage);
				}
			}
		}
	}

	/// <summary>
	/// Unsubscribes only when the client holds the channel, and clears _allianceChannel only in
	/// that case, so a later send can't reach a stale channel.
	/// </summary>
	public void UnAllianceSubscribe(){
		if(ChatClientObj == null){
			return;
		}
		if(_allianceChannel != string.Empty){
			var tryGetChannel = this.ChatClientObj.TryGetChannel(_allianceChannel, out ChatChannel _channel);
			if (!tryGetChannel)
			{
				Debug.Log (string.Format ("chat debug: UnAllianceSubscribe failed to find channel: {0}", _allianceChannel));
				return;
			}
			this.ChatClientObj.Unsubscribe(new string[]{_allianceChannel});
			_allianceChannel = string.Empty;
		}
	}

	/// <summary>
	/// Returns early when a client exists but can't chat. Otherwise it unsubscribes the known
	/// global channel and clears its name.
	/// </summary>
	public void UnGlobalSubscribe(){
		if(ChatClientObj != null && !ChatClientObj.CanChat){
            return;
        }
		if(_globalChannel != string.Empty){
			var tryGetChannel = this.ChatClientObj.TryGetChannel(_globalChannel, out ChatChannel _channel);
			if (!tryGetChannel)
			{
				Debug.Log (string.Format ("chat debug: UnAllianceSubscribe failed to find channel: {0}", _globalChannel));
				return;
			}
			this.ChatClientObj.Unsubscribe(new string[]{_globalChannel});
			_globalChannel = string.Empty;
		}
	}

	/// <summary>
	/// Posts a "Leave" system line for each channel that matches: the exact name "global", or any
	/// name containing "alliance".
	/// </summary>
	public void OnUnsubscribed(string[] channels){
		foreach (string ch in channels)
		{
			Debug.Log("chat debug: Unsubscribed from channel '" + ch + "'.");
			if(ch == "global"){
				Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
				systemDic["msg"] = Common.LocalizedStringForKey("Leave global channel");
				systemDic["channelType"] = "global";
				systemDic["sendTime"] = NTPManger.Instance.time;
				ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
			}else if(ch.Contains("alliance")){
				Dictionary<string , object> systemDic = ConfigHandler<ChatDataHandler>.Instance.GetNormalData("system");
				systemDic["msg"] = Common.LocalizedStringForKey("Leave Alliance channel");
				systemDic["channelType"] = "alliance";
				systemDic["sendTime"] = NTPManger.Instance.time;
				ConfigHandler<ChatDataHandler>.Instance.AddChatDatas(JsonParse.SerializeObject(systemDic));
			}
		}
	}

	public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
	{
		Debug.LogWarning(string.Format("chat debug: status: " + string.Format("{0} is {1}. Msg:{2}", user, status, message), new object[0]));
	}

	public void DebugReturn(DebugLevel level, string message)
	{
		if (level == DebugLevel.ERROR)
		{
			Debug.LogWarning("chat debug: " + message);
		}
		else if (level == DebugLevel.WARNING)
		{
			Debug.LogWarning("chat debug: " + message);
		}
		else
		{
			Debug.Log("chat debug: " + message);
		}
	}

	/// <summary>
	/// TextFormat is read, changed and assigned back, because changing the copy alone doesn't
	/// update the label.
	/// </summary>
	public void ModifiedLabelFontSize(GTextField label ,int size)
	{
		TextFormat tft = label.textFormat;
		tft.size = size;
		label.textFormat = tft;
	}
	#endregion

	#region PC quit
	private bool _quitflag;
	/// <summary>
	/// Escape also carries the Android back button. It is ignored while a close is in progress
	/// (_quitflag), while the network loading overlay is visible, and during a guide. With no popup
	/// open it asks to quit; otherwise it closes the top popup if that popup allows it, and clears
	/// the flag once the popup has left the stage.
	/// </summary>
	private void CheckQuit(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(this._quitflag) return;
			Common.Log("退出按钮");
			if(_loadingNode != null && _loadingNode.visible){
				return;
			}
			if(DataHandler<GuideDataHandler>.Instance.IsGuiding){
				return;
			}
			IPopupWindow iPopup = SingletonData<PopupManager>.Instance.GetTopWindow ();
			if(iPopup == null){
				SimpleAlertWindow alertView = new SimpleAlertWindow("", Common.LocalizedStringForKey ("Do you really want to exit the game?"), () => {
					Application.Quit();
				}, null);
				SingletonData<PopupManager>.Instance.ShowWindow(alertView);
			} else if(iPopup.CanQuit ()){	
				this._quitflag = true;
				iPopup.CloseWindowDoEvent(new OnRemovedFromStageEvent(() => {
					this._quitflag = false;
				}));
			}
		}
	}
	#endregion

	#region GuideLayer

	private GuideNodeLayer _guideLayer;

	public GuideNodeLayer GuideLayer {
		get{
			return _guideLayer;
		}
	}

	public GlobalControlType controlType;

	/// <summary>
	/// Guides run only under User control. Animations also run under Guide control.
	/// </summary>
	public bool DontTriggerGuide {
		get{
			return controlType != GlobalControlType.User;
		}
	}

	public bool DontTriggerAnimation{
		get{
			return controlType != GlobalControlType.User && controlType != GlobalControlType.Guide;
		}
	}

	/// <summary>
	/// Creats the guide layer node.
	/// No guide layer only when using character dialogue and battle GuideLayerType.CharacterLayer
	/// Guide layer exists only by using any other way, including GuideLayerType.GuideLayer
	/// </summary>
	public void CreateGuideLayerNode() {
		// The layer is created only once and, on iPhone X, inset by the top and bottom safe
		// heights. It is reset on every call, including calls where it already exists.
		if (!HadGuideLayer ()) {
			_guideLayer = GuideNodeLayer.CreateInstance ();
			GRoot.inst.AddChild (_guideLayer);
			_guideLayer.sortingOrder = ScreenParams.GuideLayerSortingOrder;
			if(Instance.isIPhoneX){
				_guideLayer.SetSize(GRoot.inst.width,GRoot.inst.height-ScreenParams.IphoneXTopHeight-ScreenParams.IphoneXBottomHeight);
				_guideLayer.xy = new Vector2(0,ScreenParams.IphoneXTopHeight);
			}else{
				_guideLayer.MakeFullScreen();
			}
		}
		ResetGuideLayer ();
	}

	/// <summary>
	/// Removes the guide layer node.
	/// No guide layer only when using character dialogue and battle GuideLayerType.CharacterLayer
	/// Guide layer exists only by using any other way, including GuideLayerType.GuideLayer
	/// </summary>
	public void RemoveGuideLayerNode() {
		// Disposes the layer when removing it from GRoot, so a later create makes a fresh
		// instance.
		if (HadGuideLayer ()) {
			GRoot.inst.RemoveChild (_guideLayer, true);
			_guideLayer = null;
		}
	}
	/// <summary>
	/// Whether to create guide layer node
	/// </summary>
	/// <returns><c>true</c> if this instance had guide layer; otherwise, <c>false</c>.</returns>
	public bool HadGuideLayer() {
		return _guideLayer != null;
	}
	/// <summary>
	/// Hide hand & gesture
	/// </summary>
	public void HideGesture() {
		_guideLayer.guideGesture.HadEffect = false;
		_guideLayer.guideGesture.HadGestures = false;
	}

	public void SetTouchStatus(GuideNodeLayerTouchStatus status)
	{
		if (_guideLayer == null) {
			return;
		}
		_guideLayer.TouchStatus = status;
	}
	/// <summary>
	/// Reset GuideLayer.
	/// </summary>
	public void ResetGuideLayer() {
		_guideLayer.ResetGuideLayer ();
	}

	#region Instance guide
	/// <summary>
	/// 1.Gaming
	/// 2.Character Dialogue
	/// 3.Animation
	/// </summary>
	public void UpdateGuideStatus() {
            DataHandler<GuideDataHandler>.Instance.UpdateGuideStepStatus ();
	}
	#endregion

	#region SceneManager Delegate
	private void OnSceneUnloadedGuideHandler(Scene scene) {
	}

	private void OnSceneLoadedGuideHandler(Scene scene, LoadSceneMode mode) {
	}

	#endregion

	#endregion

	#region Locus Animation
	private LocusAnimationNode _locusNode;

	/// <summary>
	/// Created once on the given sorting order and left visible. SetLocusAnimation calls it without
	/// a null check, so this must run first.
	/// </summary>
	public void CreatLocusAnimationNode() {
		if (_locusNode == null) {
			_locusNode = UIPackage.CreateObject ("CommonUI", "LocusAnimationNode") as LocusAnimationNode;
			GRoot.inst.AddChild(_locusNode);
			_locusNode.sortingOrder = locusAnimationOrder;
			if(Instance.isIPhoneX){
				_locusNode.SetSize(GRoot.inst.width,GRoot.inst.height-ScreenParams.IphoneXTopHeight-ScreenParams.IphoneXBottomHeight);
				_locusNode.xy = new Vector2(0,ScreenParams.IphoneXTopHeight);
			}else{
				_locusNode.MakeFullScreen();
			}
			_locusNode.visible = true;
		}
	}

	/// <summary>
	/// First creates the item node at startPos, then the node that carries it along a path to
	/// endPos; random and locusName are passed on to choose the path.
	/// </summary>
	public ObjectLocusNode SetLocusAnimation(Vector2 startPos ,Vector2 endPos , ObjectConfig objectData ,bool pivotAsAnchor, bool random , float scale = 1.0f, string locusName = null){
		ObjectNode obj = _locusNode.CreateObjectNode(startPos , objectData , pivotAsAnchor, scale);
		ObjectLocusNode loc = _locusNode.CreateObjectLocusNode(obj , startPos , endPos , random, locusName);
		return loc;
	}

	/// <summary>
	/// Collects the object animation.
	/// </summary>
	/// <param name="product">Product.</param>
	/// <param name="startPos">Start position.</param>
	/// <param name="size">Size.</param>
	/// <param name="scale">文字缩放</param>
	public void CollectObjectAnimation(ObjectKeyCount product,Vector2 startPos, Vector2 size, bool isAdd = true,float scale = 1.0f, bool changePivot = true){

		if (_locusNode == null) {
			return;
		}
		_locusNode.status.selectedPage = "stay";
		_locusNode.CreateIncomeCountNode (product, 0, startPos, isAdd, scale, 0);

		_locusNode.CreateEffectPoolNode (startPos, size, scale, changePivot);
	}

	/// <summary>
	/// The "stay" page is set even when the list is empty. Each product gets its own index (0, 1,
	/// 2...) so its count node can be placed apart from the others, and the effect plays once after
	/// all of them.
	/// </summary>
	public void CollectObjectsAnimation(List<ObjectKeyCount> products,Vector2 startPos, Vector2 size, bool isAdd = true,float scale = 1.0f,int mantoId = 0){

		if (_locusNode == null) {
			return;
		}
		_locusNode.status.selectedPage = "stay";
		if(products.Count == 0){
			return;
		}
		int count = 0;
		foreach (ObjectKeyCount product in products) {
			_locusNode.CreateIncomeCountNode (product, count, startPos, isAdd, scale,mantoId);
			count++;
		}

		_locusNode.CreateEffectPoolNode (startPos, size, scale, true);
	}

	public void RemoveGetItemAni(){
		if (_locusNode == null) {
			return;
		}
		_locusNode.status.selectedPage = "remove";

	}
	#endregion

	#region Loading
	/// <summary>
	/// Number of outstanding show requests. The overlay is visible while it is above zero, so
	/// nested requests must be balanced by hides.
	/// </summary>
	private int _showLoadingCount = 0;
	private NetworkLoadingNode _loadingNode;
	/// <summary>
	/// Created hidden on networkLoadingOrder and made visible only by NetworkLoadingHandler.
	/// </summary>
	public void CreatNetworkLoadingNode() {
		if (_loadingNode == null) {
			_loadingNode = UIPackage.CreateObject ("NetworkLoadingUI", "NetworkLoadingNode") as NetworkLoadingNode;
			GRoot.inst.AddChild(_loadingNode);
			_loadingNode.sortingOrder = networkLoadingOrder;
			if(Instance.isIPhoneX){
				_loadingNode.SetSize(GRoot.inst.width,GRoot.inst.height-ScreenParams.IphoneXTopHeight-ScreenParams.IphoneXBottomHeight);
				_loadingNode.xy = new Vector2(0,ScreenParams.IphoneXTopHeight);
			}else{
				_loadingNode.MakeFullScreen();
			}
			_loadingNode.visible = false;
		}
	}

	/// <summary>
	/// A missing or non-bool UserInfo counts as a hide. The count is updated even before the node
	/// exists. Example: two shows and one hide leave 1, so the overlay stays visible. In Battle
	/// control it stays hidden whatever the count.
	/// </summary>
	private void NetworkLoadingHandler(NotificationMessage msg) {
		bool show = ObjectConvert.toBool (msg.UserInfo , false);
		if (show) {
			_showLoadingCount++;
		} else {
			_showLoadingCount--;
		}

		if (_loadingNode == null) {
			return;
		}
		_loadingNode.show = _showLoadingCount > 0 && (controlType != GlobalControlType.Battle);
	}
	#endregion

	#region Comment Notification

	/// <summary>
	/// The banner starts at y 700, invisible and not touchable, and rises 120 over 5/3 s. At the
	/// same time it fades in over 1/3 s, holds for 0.5 s and fades out over 5/6 s, also 5/3 s in
	/// total, and is removed when the fade finishes.
	/// </summary>
	public void PostNotification(string content) {
		NotificationNode node = NotificationNode.CreateInstance ();
		node.titleLabel.text = content;
		GRoot.inst.AddChild (node);
		node.SetSize (GRoot.inst.width, node.actualHeight);
		node.xy = new Vector2 (0f, 700f);
		node.alpha = 0f;
		node.touchable = false;
		Sequence posSequence = FairyGUIAction.CreateSequence (node);
		posSequence.Append(node.DoTweenMoveY (node.y - 120f, 5f/3f).SetEase(Ease.InOutSine));

		Sequence fadeSequence = FairyGUIAction.CreateSequence (node);
		fadeSequence.Append(node.DoTweenFade(1, 1f/3f).SetEase(Ease.InOutSine));
		fadeSequence.AppendInterval(0.5f);
		fadeSequence.Append(node.DoTweenFade(0f, 5f / 6f).SetEase(Ease.InOutSine));
		fadeSequence.OnComplete (FairyGUIAction.removeCallBack(node));
	}

	#endregion

	#region Share
	public void ShareText(string title, string message, string url) {
	}

	/// <summary>
	/// Share results from native code are passed on only as notifications, with no payload.
	/// </summary>
	public void OnNativeShareSuccess(string result) {
		Debug.Log ("success: " + result);
		NotificationCenter.Default.Post("ShareSuccessNotification", null, null, false);
	}

	public void OnNativeShareCancel(string result) {
		Debug.Log("cancel: " + result);
		NotificationCenter.Default.Post("ShareFailedNotification", null, null, false);
	}
	#endregion

	#region FPS
	float deltaTime = 0.0f;
	/// <summary>
	/// Exponential moving average of the frame time with weight 0.1. Example: an average of 0.016
	/// and a 0.033 s frame give 0.016 + 0.0017 = 0.0177.
	/// </summary>
	void UpdateFPS() {
		if (!CommonConfig.canShowFPS) return;
		deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
	}

	/// <summary>
	/// Text height and font size follow the screen height using integer math. Example: height 1920
	/// gives a 38-pixel rect and a font size of 64, next to a box 130 pixels high across half the
	/// width.
	/// </summary>
	void OnGUI()
	{
		if (!CommonConfig.canShowFPS) return;
		int w = Screen.width, h = Screen.height;
		GUI.Box(new Rect(0, 0, w * 0.5f, 130), "");
		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 60;
		style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
	#endregion

	#region DaliyChallenge && RankCup && League Timer
	/// <summary>
	/// Called every frame from Update, so the cup, friend-match and league countdowns advance
	/// without any coroutine.
	/// </summary>
	public void UpdateTimer() {
		ConfigHandler<CupRankDataHandler>.Instance.UpdateFinalTime();
		ConfigHandler<CupRankDataHandler>.Instance.UpdateFriendMatchDataTime();
		ConfigHandler<LeagueDataHandler>.Instance.UpdateFinalTime();
		ConfigHandler<LeagueDataHandler>.Instance.UpdateSettleTime();
	}
	#endregion

	#region MessageBox
    private static CommonUI.AlertWindowOkEvent alertOkEvent;
	#endregion
}
