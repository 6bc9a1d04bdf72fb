/*
 * Manages the local player's account and talks to the server's User module on its behalf.
 * OnLoadUserData rebuilds the cached user from the local database, and LoginStart then either asks
 * the UI for a login, starts a Facebook login, or sends a login by stored user id. WebLoginHandler
 * passes the response to LoginHandler, which either falls back to Register (WebRegister, then
 * RegisterHandler) or imports the server data and runs LoginEnd once. The _finishLogin flag set by
 * LoginEnd decides whether later logins only resync objects, whether a reopened socket triggers a
 * new login, and whether a Facebook result binds or logs in. Other players' summaries are cached
 * in _players and fetched only when missing or outdated; avatar, binding, reward, rename and
 * IP-country requests apply the server's changed objects on success.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;
using GamePurchasing;
/// <summary>
/// Reached through DataHandler&lt;UserDataHandler&gt;.Instance, and several handlers below call
/// back through that instance rather than through this.
/// </summary>
public sealed class UserDataHandler: DataHandler<UserDataHandler> {
	/// <summary>
	/// Module name used by every request built in this class; the constants below are the action
	/// names sent with it.
	/// </summary>
	public const string WebSocketModuleUser = "User";
	public const string WebSocketActionRegister = "register";
	public const string WebSocketActionLogin = "login";
	public const string WebSocketActionSummary = "summary";
	public const string WebSocketActionVisit = "visit";

	public const string WebSocketActionUploadAvatar = "uploadAvatar";
	public const string WebSocketActionUpdateAvatar = "updateAvatar";
	public const string WebSocketActionBindThirdId = "bindThirdId";

	public const string WebSocketActionGetOfflineReward = "getOfflineReward";
	public const string WebSocketActionGetSocialReward = "getSocialReward";
	public const string WebSocketActionUpdateIpCountry = "updateIpCountry";

	public const string WebSocketActionRename = "rename";

	/// <summary>
	/// Used in two roles: as the platform key compared with GameUserData.platformKey, and as the
	/// request parameter name that carries the Facebook id.
	/// </summary>
	public const string FacebookIdKey = "facebookId";
	public const string RegistrationFacebookReward = "registrationFacebookReward";
    public const string BindFacebookReward = "bindFacebookReward";
	public const string ShipBindFacebookReward = "shipBindFacebookReward";
	public const string FacebookLikeRewardId = "facebookLikeRewardId";
	public const string FacebookShareRewardId = "facebookShareRewardId";
	public const string FacebookAttactionRewardId = "facebookAttactionRewardId";
	public const string InstagramAttactionRewardId = "instagramAttactionRewardId";

	public const string LocalSaveFacebookLikeStatus = "LocalSaveFacebookLikeStatus";
	public const string LoackSaveFacebookLikeCloseStatus = "LoackSaveFacebookLikeCloseStatus";
    public const string FacebookLoginReward = "facebookLoginReward";
    public const string GuestLogin = "guestLogin";

	/// <summary>
	/// Localization key for the fallback name that Register uses when neither an argument nor a
	/// platform name is given.
	/// </summary>
	public const string UserDefaultName = "Cowboy";

	public bool IsNullData { get { return _isNullData; } }
	public bool FinishLogin { get { return _finishLogin; } }

	/// <summary>
	/// Starts true, is cleared by OnLoadUserData when a nonzero user id is stored, and is cleared
	/// again by LoginEnd.
	/// </summary>
	private bool _isNullData = true;
	public UserLoginType  LoginType = UserLoginType.Normal;
	/// <summary>
	/// False until LoginEnd runs, and reset by every OnLoadUserData, so each reload of local data
	/// needs a fresh server login.
	/// </summary>
	private bool _finishLogin = false;

	/// <summary>
	/// Other players' summaries keyed by the user id as a string; filled by ReloadPlayerData and
	/// emptied in OnLoadUserData.
	/// </summary>
	private Dictionary<string, PlayerData> _players;
	public OfflineProductionData offlineData{get; private set;}

	private GameUserData _gameUserData;
	public GameUserData GameUserData {
		get {
			return _gameUserData;
		}
	}

	/// <summary>
	/// Set by HandlerLoginOriginUserLevelAndExp only when a login response has an originUserData
	/// block; otherwise the previous values remain.
	/// </summary>
	public int originUserLevel = 0;
	public long originUserExp = 0;


	/// <summary>
	/// Read from the local database in OnLoadUserData; 0 means no stored account, and it is the id
	/// sent by InternalLogin.
	/// </summary>
	private int _userId;
	/// <summary>
	/// These three fields are filled by FacebookLogin and read by Register to pick the name, the
	/// avatar and the platform pair sent.
	/// </summary>
	public string LoginPlatformId;
	public string LoginPlatformKey;
	public string LoginPlatformUserName;

	/// <summary>
	/// Taken from each successful login response.
	/// </summary>
	public int ChestAdSpeedUpCount;

	/// <summary>
	/// Sets the config file and table name, creates fresh containers, and listens for App.Opened so
	/// that a reopened connection after login sends the login again.
	/// </summary>
	protected override void OnInit() {
		LoginType = UserLoginType.Normal;
		_configRelativeURL = "user.json";
		_tableName = "user";
		_players = new Dictionary<string, PlayerData> ();
		visitData = new VisitData ();
		offlineData = new OfflineProductionData();
		NotificationCenter.Default.Register (App.Opened, this, (message) => {
			OnWebSocketOpened();
		});
	}
	/// <summary>
	/// Drops the App.Opened registration made in OnInit.
	/// </summary>
	~UserDataHandler() {
		NotificationCenter.Default.RemoveRegister (App.Opened, this, null);
	}

	/// <summary>
	/// Before the first login has finished, the flow started by LoginStart owns the login, so
	/// nothing is sent here.
	/// </summary>
	private void OnWebSocketOpened() {
		if (!_finishLogin) {
			return;
		}
		InternalLogin ();
	}

	protected override void OnLoadConfig (TextAsset textAsset) {
		base.OnLoadConfig(textAsset);
	}

	protected override void OnLoadUserData() {
		_players.Clear ();
		// 杂数据存储开始
		_userId = ObjectConvert.toInt(SingletonData<DatabaseManager>.Instance.GetValueByDeserialize<object>("userId"), 0);
		// ObjectConvert.toInt falls back to 0, so a missing userId entry reads as no account.
		_userData [UserKey.UserId] = _userId;

		Dictionary<string, object> localUserData = SingletonData<DatabaseManager>.Instance.GetValueByDeserialize<Dictionary<string, object>>("localUser");
		// Locally saved user entries are merged over the user id written just above.
		_userData.addEntriesFromDictionary (localUserData);

		_gameUserData = new GameUserData ();
		Dictionary<string, object> configData = _config.dictionaryValue (CommonKey.Config);
		// The level config is given to GameUserData before ReloadData fills it from _userData.
		_gameUserData.ReloadConfig (configData);
	
		_gameUserData.ReloadData (_userData);

		_finishLogin = false;
		// Example: a stored userId of 0 leaves _isNullData true, so _LoginStart will post
		// UserShowLoginNotification instead of logging in.
		if (_userId == 0) {
			_isNullData = true;
		} else {
			_isNullData = false;
			OnLoadUserId ();
		}
	}
	private void OnLoadUserId() {
		// Tags crash reports with the current user id.
		BuglyAgent.SetUserId (_userId.ToString ());
	}
	/// <summary>
	/// Returns the stored flag id; if none is stored, matches each configured flag name against the
	/// device region list and falls back to "1".
	/// </summary>
	public string GetNationalFlag() {
		string targetNation = _gameUserData.nationalFlag;
		if (targetNation == null) {
			List<object> localCountries = JsonParse.DeserializeObject<List<object>> (CommonConfig.MobileRegionJson);
			List<UserAvatarNationalFlagConfig> nationalFlags = ConfigHandler<UserAvatarDataHander>.Instance.GetNationalFlagList ();
			// The outer loop keeps going after a match, so the last matching flag in list order
			// wins. Example: flags {3,"US"} and {7,"USA"} with region "US" both contain "US",
			// giving "7".
			for (int j = 0; j < nationalFlags.Count; j++) {
				UserAvatarNationalFlagConfig flagConfig = nationalFlags [j];
				int id = flagConfig.Id;
				string name = flagConfig.Name;

				for (int i = 0; i < localCountries.Count; i++) {
					string countryName = ObjectConvert.toString (localCountries [i], null);
					// Substring match: the flag name only has to contain the region entry, not
					// equal it.
					if (name.Contains (countryName)) {
						targetNation = id.ToString ();
						break;
					}
				}
			}
		}

		return targetNation == null ? "1" : targetNation;
	}

	/// <summary>
	/// The "levels" table is keyed by level number as a string, as getOriginNpcLevel reads it.
	/// </summary>
	public Dictionary<string, object> GetUserLevelConfig() {
		Dictionary<string, object> configData = _config.dictionaryValue (CommonKey.Config);
		Dictionary<string, object> userLevelDic = configData.dictionaryValue ("levels");

		return userLevelDic;
	}

	/// <summary>
	/// Empty override, so cached user data is kept when caches are cleaned.
	/// </summary>
	public override void CleanCacheData() {
	}

	public GameUserData GetCacheData() {
		return _gameUserData;
	}

	/// <summary>
	/// Merges server user data into GameUserData, copies its Data back into _userData, saves it and
	/// posts UserDataReload; an empty input returns before anything changes.
	/// </summary>
	public override void SetCacheData(object userData) {
		Dictionary<string, object> userDictionary = userData.toDictionary ();
		if (userDictionary.isEmpty ()) {
			return;
		}
		GameUserData gameUserData = this.GetCacheData ();
		// Reload must come first so that gameUserData.Data already holds the merged values copied
		// on the next line.
		gameUserData.ReloadData (userDictionary);
		_userData.addEntriesFromDictionary (gameUserData.Data);

		// When the new user level equals OrderDataHandler's AllSelectUserLevel, the order handler
		// is switched to select-all.
		if (gameUserData.userLevel == DataHandler<OrderDataHandler>.Instance.AllSelectUserLevel) {
			DataHandler<OrderDataHandler>.Instance.SetSelectAll ();
		}

		SaveUserData ();

		NotificationCenter.Default.Post ("UserDataReload");
	}


	/// <summary>
	/// True only when a non-empty facebookId is stored in the user data.
	/// </summary>
	public bool CheckFacebookBindSocial() {
		string FaceBookId = GetUserDataString (UserDataHandler.FacebookIdKey);
		return !string.IsNullOrEmpty (FaceBookId);
	}

	/// <summary>
	/// Reloads local data, then logs in as the given user id; LoginType goes back to Normal so the
	/// next LoginStart takes the normal path.
	/// </summary>
	public void CustomLogin(int userId) {
		LoginType = UserLoginType.Normal;
		ReloadUserData ();
		Dictionary<string,object> loginParams = new Dictionary<string, object> () {
			{UserKey.UserId, userId}
		};
		WebLogin (loginParams);
	}

	/// <summary>
	/// Same as CustomLogin but logs in by Facebook id, using the paramkey entry that WebLogin reads
	/// to pick which value to send.
	/// </summary>
	public void CustomFacebookLogin(string facebookId) {
		LoginType = UserLoginType.Normal;
		ReloadUserData ();
		Dictionary<string,object> loginParams = new Dictionary<string, object> () {
			{"paramkey", FacebookIdKey},
			{UserDataHandler.FacebookIdKey, facebookId}
		};
		WebLogin (loginParams);
	}

	/// <summary>
	/// In Normal mode reloads local data and starts the login; in any other mode only posts the
	/// custom-login notification with the stored user id, 0 when none is stored.
	/// </summary>
	public void LoginStart() {
        if (LoginType == UserLoginType.Normal)
        {
            ReloadUserData();
            _LoginStart();
        }
        else
        {
            int userId = ObjectConvert.toInt(SingletonData<DatabaseManager>.Instance.GetValueByDeserialize<object>("userId"), 0);
            NotificationCenter.Default.Post(UserDataNotification.UserShowCustomLoginNotification, null, userId);
        }
	}

	/// <summary>
	/// No stored account shows the login prompt; a Facebook-bound account goes through the Facebook
	/// SDK login; any other account logs in by stored user id.
	/// </summary>
	private void _LoginStart() {
		if (_isNullData) {
			NotificationCenter.Default.Post (UserDataNotification.UserShowLoginNotification);
		} else {
			if (_gameUserData.platformKey == UserDataHandler.FacebookIdKey) {
				runFBLoginAction ();
			} else {
				InternalLogin ();
			}
		}
	}

	private void runFBLoginAction() {
		DataHandler<FacebookManager>.Instance.Login(false);
	}

	private void InternalLogin(){
		Dictionary<string,object> loginParams = new Dictionary<string, object> () {
			{UserKey.UserId, _userId}
		};
		WebLogin (loginParams);
	}
	/// <summary>
	/// Runs after server data has been imported, from LoginHandler's first login and from
	/// RegisterHandler. Game data is reloaded first so the systems notified after it see the
	/// imported data; setting _finishLogin makes later logins only resync and lets a reopened
	/// socket log in again.
	/// </summary>
	public void LoginEnd() {
		ConfigHandler<ModuleManager>.Instance.ReloadGameData ();
		_isNullData = false;
		_finishLogin = true;
		OnLoadUserId();
		SingletonData<IAPManager>.Instance.SetApplicationUserName(_userId.ToString());
		NotificationCenter.Default.Post (App.UserLoginEnd);
		SingletonData<NotificationManager>.Instance.HandleLogin();
		DataHandler<FacebookManager>.Instance.CheckRequests();
		LoadLocalAvatar();
		DataHandler<FriendDataHandler>.Instance.FacebookFindMyFriends();
		GameSDK.ChannelManager.Instance.TrackingRetentionEvent(_userId);
		DataHandler<InviteFriendsDataHandler>.Instance.ExtractCode();
		GlobalController.Instance.ConnectChat ();
		DataHandler<TimeRewardDataHandler>.Instance.SetLoginTime ();
    }

    /// <summary>
    /// One-shot flag kept in user defaults: the login reward popup is queued and the flag cleared,
    /// so it shows once per setting.
    /// </summary>
    private void CheckFacebookLoginReward()
    {
        if (Common.BoolFromUserDefaults(FacebookLoginReward))
        {
            SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.LoginRewardNode);
            Common.SetBoolToUserDefaults(false, FacebookLoginReward);
        }
    }

    /// <summary>
    /// Posts a single reload when any local email has mailId -1 and is still new; the loop stops at
    /// the first such email.
    /// </summary>
    private void CheckShowLocalEmail() {
        List<EmailData> emailDatas = DataHandler<LocalEmailDataHandler>.Instance.getCheckEmailList();
        foreach(EmailData emailData in emailDatas) {
            if (emailData.mailId == -1 && emailData.isNew) {
                NotificationCenter.Default.Post(LocalEmailKey.LocalEmailReload);
                break;
            }
        }
    }

	/// <summary>
	/// Always reports false.
	/// </summary>
	private bool CheckQuestionnaire(){
		return false;
	}

	/// <summary>
	/// Asks for IP information only when no ipCountry value is stored yet.
	/// </summary>
	public void CheckIpInfo() {
		string userCounty = GetUserDataString("ipCountry");
		if(userCounty == null) {
			GlobalController.Instance.GetIpInfo();
		}
	}

	/// <summary>
	/// Name priority is the argument, then the platform user name, then the localized default; the
	/// result is sent through WebRegister.
	/// </summary>
	public void Register(string userName = null, bool isGuest = false) {
		if (string.IsNullOrEmpty(userName)) {
			userName = LoginPlatformUserName;
		}
		if (string.IsNullOrEmpty(userName)) {
			userName = Common.LocalizedStringForKey (UserDefaultName, true);
		}

		List<object> localCountries = JsonParse.DeserializeObject<List<object>> (CommonConfig.MobileRegionJson);
		// The first region entry is used as the country, or "none" when the list has no first
		// string.
		string country = localCountries.stringValue (0);
		if (country == null) {
			country = "none";
		}

        string avatar = DataHandler<UserDataHandler>.Instance.GameUserData.avatar;
        // Any platform login sets the avatar to "0", even for a guest registration.
        if (LoginPlatformId != null)
        {
			avatar = "0";
        }

        string nationalFlag = DataHandler<UserDataHandler>.Instance.GetNationalFlag();
        Dictionary<string,object> registrationData = new Dictionary<string,object>() {
			{ "userName", userName },
			{ UserKey.Country, country },
			{ UserKey.Avatar, avatar },
			{ UserKey.NationalFlag, nationalFlag },
        };
        // The platform pair is added only for a non-guest platform login. Example: a Facebook
        // login registering with isGuest true sends no facebook id, so the new account is not
        // bound.
        if (LoginPlatformKey != null && !isGuest) {
			registrationData.Add ("platformIdKey", LoginPlatformKey);
			registrationData.Add (UserKey.PlatformId, LoginPlatformId);
        }
        // Registration data is logged only outside production.
        if(!CommonConfig.IsProduction()) {
            Common.Log("Register registerData " + registrationData.SerializeObject());
		}

		DataHandler<UserDataHandler>.Instance.WebRegister(registrationData);
	}

	/// <summary>
	/// Handles a successful registration: local data is dropped before the server data is imported,
	/// so nothing from an earlier account remains, and only then does LoginEnd run.
	/// </summary>
	public void RegisterHandler(Dictionary<string,object> userData) {
		Common.Log ("注册先清空本地数据 重新写入");
		NotificationCenter.Default.Post (UserDataNotification.UserRegisterEnd);
		ConfigHandler<ModuleManager>.Instance.DropDB();
		ConfigHandler<ModuleManager>.Instance.ImportServerData(userData);
		LoginEnd ();
		Dictionary<string, object> redisData = userData.dictionaryValue(RedisKey.RedisData);
		ConfigHandler<ModuleManager>.Instance.SetRedisData (redisData);
		string socketToken = userData.stringValue (UserKey.SocketToken);

		SingletonData<WebSocketManager>.Instance.CheckToken(socketToken);

		// A Facebook-bound new account sets the reward flag, which CheckFacebookLoginReward
		// consumes right away.
		if (CheckFacebookBindSocial ()) {
			Common.SetBoolToUserDefaults (true, FacebookLoginReward);
		}
		CheckFacebookLoginReward ();
		CheckShowLocalEmail ();
		ConfigHandler<CupRankDataHandler>.Instance.HandlerLoginCupRank(userData);
		ConfigHandler<LeagueDataHandler>.Instance.HandlerLoginLeague(userData);
	}

	/// <summary>
	/// Does nothing when the response has no originUserData entry.
	/// </summary>
	public void HandlerLoginOriginUserLevelAndExp(Dictionary<string,object> data) {
		if (data.ContainsKey("originUserData")) {
			Dictionary<string, object> originUserData = data.dictionaryValue ("originUserData");
			this.originUserLevel = originUserData.intValue ("userLevel");
			this.originUserExp = originUserData.longValue ("userExp");
		}
	}

	/// <summary>
	/// Looks up levels[originUserLevel].npcLevel. Example: originUserLevel 3 reads the "3" entry of
	/// the level table.
	/// </summary>
	public int getOriginNpcLevel () {
		Dictionary<string, object> levelsConfig = DataHandler<UserDataHandler>.Instance.GetUserLevelConfig ();
		return levelsConfig.dictionaryValue (this.originUserLevel.ToString()).intValue ("npcLevel");
	}


	/// <summary>
	/// Registers instead of logging in when the response is null or its environment differs from
	/// the local one; otherwise imports data once on the first login and only syncs objects on
	/// later ones.
	/// </summary>
	public void LoginHandler(Dictionary<string,object> userData) {
		
		Dictionary<string, object> userDictionary = userData.dictionaryValue ("userData").dictionaryValue ("user");
		string userEnv = userDictionary.stringValue (UserKey.Env);
		// Example: a server user without an env value is treated as Release, so any local env
		// other than Release leads to Register.
		if (string.IsNullOrEmpty (userEnv)) {
			userEnv = ClientEnv.Release.ToString ();
		}
		string gameEnv = DataHandler<UserDataHandler>.Instance.GameUserData.env;
		if(userData == null || !gameEnv.Equals(userEnv)) {
			this.Register();
		} else {
			Common.Log ("Users the login handler. 登录成功");
			NotificationCenter.Default.Post (UserDataNotification.UserLoginSuccessful,null,userData);
			// First login imports everything and runs LoginEnd; a repeat login, for example after
			// the socket reopened, only replaces the synced user objects.
			if (!_finishLogin) {
				ConfigHandler<ModuleManager>.Instance.ImportServerData(userData);
				LoginEnd ();
				// Offline production data is loaded only on the first login.
				Dictionary<string,object> offline = userData.dictionaryValue(UserKey.Offline);
				offlineData.ReloadData (offline);
				CheckFacebookLoginReward ();
				CheckShowLocalEmail ();
            } else {
				Dictionary<string,object> dbUserData = userData.dictionaryValue(UserKey.UserData);
				ConfigHandler<ModuleManager>.Instance.SetSyncObjects(dbUserData);
			}
			// Redis data, cup rank and league are refreshed on both paths.
			Dictionary<string,object> redisData = userData.dictionaryValue(RedisKey.RedisData);
			ConfigHandler<ModuleManager>.Instance.SetRedisData (redisData);

			ConfigHandler<CupRankDataHandler>.Instance.HandlerLoginCupRank (userData);
			ConfigHandler<LeagueDataHandler>.Instance.HandlerLoginLeague (userData);

			ChestAdSpeedUpCount = userData.intValue (UserKey.ChestViewAdSpeedUpCount);
			Common.Log("adsCount" + ChestAdSpeedUpCount);
			string socketToken = userData.stringValue (UserKey.SocketToken);
			// Passes the server's socket token to the WebSocket manager on every successful login.
			SingletonData<WebSocketManager>.Instance.CheckToken(socketToken);

			// Picks up originUserData when the response contains it.
			HandlerLoginOriginUserLevelAndExp (userData);
		}
	}

	/// <summary>
	/// Sends registration over HTTP with no spinner and no automatic error popup;
	/// WebRegisterHandler decides what the user sees.
	/// </summary>
	public void WebRegister(Dictionary<string,object> data) {
        string userName = data.stringValue("userName");
        string country = data.stringValue(UserKey.Country);
        string avatar = data.stringValue(UserKey.Avatar);
        string nationalFlag = data.stringValue(UserKey.NationalFlag);
        string platformKey = data.stringValue("platformIdKey");
        string platformId = data.stringValue(UserKey.PlatformId);

        string system_version = SystemInfo.operatingSystem;
		string device_model = SystemInfo.deviceModel;

        // Empty OS or device strings are sent as "unknown".
        if(string.IsNullOrEmpty(system_version)){
			system_version = "unknown";
		}
		if(string.IsNullOrEmpty(device_model)){
			device_model = "unknown";
		}

		string email = "unknown";
		// A real email is sent only for a Facebook registration whose SDK email is non-empty;
		// every other case sends "unknown".
		if (platformKey != null && platformKey.Equals (UserDataHandler.FacebookIdKey) && !string.IsNullOrEmpty(DataHandler<FacebookManager>.Instance.Email)) {
			email = DataHandler<FacebookManager>.Instance.Email;
		}

		HTTPRequest request = new HTTPRequest(WebSocketModuleUser, WebSocketActionRegister, WebRegisterHandler);
		request.IndicatorType = ActivityIndicatorType.None;
		request.PopupType = ErrorPopupType.None;
        request.SetParams("name", userName);
        request.SetParams(UserKey.Country, country);
        request.SetParams(UserKey.SystemLanguage, Application.systemLanguage.ToString());
        request.SetParams(UserKey.Avatar, avatar);
        request.SetParams(UserKey.NationalFlag, nationalFlag);
		request.SetParams(UserKey.PhoneDevice, device_model);
        request.SetParams(UserKey.PhoneSystemVer, system_version);
        request.SetParams(UserKey.Email, email);
		request.SetParams("timeZone", CommonConfig.TimeZone);
		// The platform id is sent under the platform key itself, for example a parameter named
		// facebookId holding the id.
		if (!string.IsNullOrEmpty (platformKey) && !string.IsNullOrEmpty (platformId)) {
			request.SetParams(platformKey, platformId);
		}
		request.RequestStart();
	}

	/// <summary>
	/// Success runs RegisterHandler and logs the sign-up with the facebookId parameter, which is
	/// present only for a Facebook registration. NOT_FOUND_USER goes to LoginHandler with null,
	/// REQUEST_CLEAN_ONRELOAD is ignored, and any other error shows a reload popup.
	/// </summary>
	private void WebRegisterHandler(HTTPRequest request,HTTPMessage response) {
		if (response.ErrorCode == 0) {
			DataHandler<UserDataHandler>.Instance.RegisterHandler(response.Data.toDictionary());
			string facebookId = request.Params.stringValue (UserDataHandler.FacebookIdKey);
			DataHandler<StatisticDataHandler>.Instance.LogSignUpEvent (facebookId);
		} else if (response.ErrorCode == ServerErrorCode.NOT_FOUND_USER) {
			DataHandler<UserDataHandler>.Instance.LoginHandler (null);
		} else if (response.ErrorCode != ServerErrorCode.REQUEST_CLEAN_ONRELOAD) {
			request.ShowErrorWindow (response.ErrorCode, ErrorPopupType.Reload);
		}
	}

	/// <summary>
	/// The paramkey entry names which other entry to send. Example: {paramkey: "facebookId",
	/// facebookId: "123"} sends facebookId=123; a user id is added only when it is non-empty.
	/// </summary>
	public void WebLogin(Dictionary<string,object> data, bool chrysanthemumTurn = false) {
        string userId = data.stringValue(UserKey.UserId);
        string paramkey = data.stringValue("paramkey");
        string paramvalue = string.Empty;
	   if(paramkey != null) {
           paramvalue =  data.stringValue(paramkey);
		}

        HTTPRequest request = new HTTPRequest(WebSocketModuleUser, WebSocketActionLogin, WebLoginHandler);
        // chrysanthemumTurn decides whether the activity indicator is shown for this request.
        request.IndicatorType = chrysanthemumTurn ?  ActivityIndicatorType.Always : ActivityIndicatorType.None;
        request.PopupType = ErrorPopupType.None;
		request.SetParams (UserKey.TimeZone, CommonConfig.TimeZone);
		if(!string.IsNullOrEmpty(userId)) {
            request.SetParams(UserKey.UserId, userId);
		}
        if (!string.IsNullOrEmpty(paramvalue)) {
            request.SetParams(paramkey, paramvalue);
		}
        request.RequestStart();
	}

	/// <summary>
	/// Like WebRegisterHandler, except that ILLEGAL_ACCOUNT shows a confirm popup instead of a
	/// reload popup, and success logs a login event with the user id and facebook id that were
	/// sent.
	/// </summary>
	private void WebLoginHandler(HTTPRequest request,HTTPMessage response) {
		if (response.ErrorCode == 0) {
			DataHandler<UserDataHandler>.Instance.LoginHandler(response.Data.toDictionary());
			int userId = request.Params.intValue (UserKey.UserId);
			string facebookId = request.Params.stringValue (UserDataHandler.FacebookIdKey);
			DataHandler<StatisticDataHandler>.Instance.LogLoginEvent(facebookId, userId);
		} else if (response.ErrorCode == ServerErrorCode.NOT_FOUND_USER) {
			DataHandler<UserDataHandler>.Instance.LoginHandler (null);
		} else if (response.ErrorCode == ServerErrorCode.ILLEGAL_ACCOUNT) {
			request.ShowErrorWindow (response.ErrorCode, ErrorPopupType.Confirm);
		} else if (response.ErrorCode != ServerErrorCode.REQUEST_CLEAN_ONRELOAD) {
			request.ShowErrorWindow (response.ErrorCode, ErrorPopupType.Reload);
		}
	}

	/// <summary>
	/// Both reward id getters read an int from the top level of this handler's config by the given
	/// key.
	/// </summary>
	public int GetBindFacebookRewardId(string key) {
		return _config.intValue (key);
	}

	public int GetFacebookShareRewardId(string key) {
		return _config.intValue (key);
	}

	/// <summary>
	/// The base64 image stays in the request parameters so that the handler can save the same image
	/// locally.
	/// </summary>
	public void WebUploadAvatar(string base64) {
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionUploadAvatar, WebUploadAvatarHandler);
		request.IndicatorType = ActivityIndicatorType.None;
		request.PopupType = ErrorPopupType.None;
		request.SetParams("image", base64);
		request.RequestStart();
	}

	/// <summary>
	/// On success, decodes the sent image and saves it at the user's avatar path, and for Facebook
	/// accounts also saves the uploaded picture url. The avatar handler always gets the outcome,
	/// false on any error.
	/// </summary>
	public void WebUploadAvatarHandler(HTTPRequest request,HTTPMessage response) {
		string image = request.Params.stringValue ("image");
		bool result = false;
		if (response.ErrorCode == 0) {
			string userId = _gameUserData.userId.ToString ();
			string path = GlobalController.Instance.GetUserAvatarPath(userId);
			byte[] imageData = System.Convert.FromBase64String(image);
			GlobalController.Instance.SaveAvatarImagePath (imageData, path);
			if (_gameUserData.platformKey == UserDataHandler.FacebookIdKey) {
				DataHandler<FacebookManager>.Instance.SaveUploadUserPictureUrl ();
			}
			NotificationCenter.Default.Post (UserAvatarNotification.UpdateAvatarCompleteNotification);
			result = true;
		}
		ConfigHandler<UserAvatarDataHander>.Instance.WebUploadAvatarComplete (result);
	}

	public void WebUpdateAvatar(int avatar) {
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionUpdateAvatar, WebHandlerUpdateAvatar);
		request.IndicatorType = ActivityIndicatorType.None;
		request.PopupType = ErrorPopupType.None;
		request.SetParams("avatar", avatar);
		request.RequestStart();
	}

	/// <summary>
	/// The avatar value sent is read back as a string, stored in the user data and reloaded into
	/// GameUserData so the cached user matches; a missing value skips that but still counts as
	/// success.
	/// </summary>
	private void WebHandlerUpdateAvatar(HTTPRequest request, HTTPMessage response) {
		bool result = false;
		if (response.ErrorCode == 0) {
			string back = request.Params.stringValue ("avatar");
			if (back != null) {
				this.SetUserData (UserKey.Avatar, back, true);
				GameUserData gameUserData = this.GetCacheData ();
				gameUserData.ReloadData (_userData);
			}

			NotificationCenter.Default.Post (UserAvatarNotification.UpdateAvatarCompleteNotification);
			result = true;

		}
		ConfigHandler<UserAvatarDataHander>.Instance.WebUpdateAvatarComplete (result);
	}

	/*
		type: [facebookId]
		thirdId: [platformId]
		name: [platformName]
	*/
	public void WebUserBindThirdId(string type, string thirdId, string name, 
		                              bool chrysanthemumTurn, bool showError) {
		// chrysanthemumTurn and showError decide whether the indicator and the error popups
		// appear.
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionBindThirdId, BindThirdIdHandler);
		request.IndicatorType = chrysanthemumTurn ? ActivityIndicatorType.Always : ActivityIndicatorType.None;
		request.PopupType = showError ? ErrorPopupType.Always : ErrorPopupType.None;
		request.SetParams("type",type);
		request.SetParams("thirdId",thirdId);
		request.SetParams("name",name);
		request.RequestStart();
	}

	/// <summary>
	/// On success applies the changed objects and, for a Facebook binding, flags the avatar for
	/// reload; the completion notification is posted with the response whether or not the call
	/// succeeded.
	/// </summary>
	public void BindThirdIdHandler(HTTPRequest request, HTTPMessage response){
		string type = request.Params.stringValue ("type");
		if (response.ErrorCode == 0) {
			Dictionary<string, object> back = response.Data.toDictionary();
			Dictionary<string, object> changeObjects = back.dictionaryValue (ServerKey.ChangeObject);
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObjects);

			// 更新头像(FB头像)
			if(type.Equals(UserDataHandler.FacebookIdKey)){
				LoadLocalAvatar();
			}
		
		}
		NotificationCenter.Default.Post (UserDataNotification.UserBindThirdIdCompleteNotification, null, response);
	}

	public void WebGetOfflineReward() {
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionGetOfflineReward, WebGetOfflineRewardHandler);
		request.RequestStart();
	}

	/// <summary>
	/// The result notification carries both request and response and is posted on error too.
	/// </summary>
	private void WebGetOfflineRewardHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode == 0) {
			Dictionary<string, object> back = response.Data.toDictionary();
			Dictionary<string, object> changeObjects = back.dictionaryValue (ServerKey.ChangeObject);
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObjects);
		}
		NotificationCenter.Default.Post (UserDataNotification.GetOfflineRewardResult, request, response);
	}

	/// <summary>
	/// Returns NO_ERROR when the request has been sent, not when the rename has succeeded. Names
	/// with a length of 0 or more than 20 are refused before any request.
	/// </summary>
	public ServerErrorCode WebPlayerRename(string name) {
		int length = StringConvert.GetUTF8Length(name);
		if (length > 20 || length <= 0) {
			return ServerErrorCode.ILLEGAL_NAME;
		}
		long cost = 0;
		// A free rename costs 0 and skips the balance check; otherwise the first cost entry's
		// count is kept and CheckEnough must return NO_ERROR.
		if (!_gameUserData.isFree) {
			cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_gameUserData.ConfigData.RenameCostId).Count;
			ServerErrorCode checkCostErrorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough (_gameUserData.ConfigData.RenameCostId);
			if (checkCostErrorCode != ServerErrorCode.NO_ERROR) {
				return checkCostErrorCode;
			}
		}
		WebSocketRequest request = WebSocketRequest.CreateRequest (WebSocketModuleUser, WebSocketActionRename, WebPlayerRenameHandler);
		request.SetParams ("name", name);
		// The cost travels with the request so the handler can log the spend.
		request.userData = cost;
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Failures are not reported here; success applies the changed objects and logs the dollar
	/// spend, which is 0 for a free rename.
	/// </summary>
	private void WebPlayerRenameHandler(HTTPRequest request, HTTPMessage response) {
		if (response.ErrorCode == ServerErrorCode.NO_ERROR) {
			Dictionary<string, object> back = response.Data.toDictionary();
			Dictionary<string, object> changeObjects = back.dictionaryValue (ServerKey.ChangeObject);
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObjects);
			long cost = ObjectConvert.toLong (request.userData, 0L);
			DataHandler<StatisticDataHandler>.Instance.LogSpendVirtualCurrencyEvent (UserDataHandler.WebSocketActionRename, CommonKey.ResourceDollar, cost);
		}
	}

	/// <summary>
	/// A null userInfo means the Facebook step failed: after login this posts a failure
	/// notification, before login it shows the login prompt again.
	/// </summary>
	public void FacebookLogin(bool isFacebookShareLogin, Dictionary<string, object> userInfo = null) {
		if (userInfo == null) {
			if (_finishLogin) {
				NotificationCenter.Default.Post (UserDataNotification.UserLoginWithFacebookLoginFail);
			} else {
				NotificationCenter.Default.Post (UserDataNotification.UserShowLoginNotification);
			}
			return;
		}

		string platformId = userInfo.stringValue ("id");
		LoginPlatformId = platformId;
		LoginPlatformKey = UserDataHandler.FacebookIdKey;
		LoginPlatformUserName = userInfo.stringValue ("name");
		if(!CommonConfig.IsProduction()) {
			Common.Log("FacebookLogin userInfo " + userInfo.SerializeObject());
		}
		// After login this only binds, and only when the current account has no platform id; a
		// share login turns off both indicator and popups.
		if(_finishLogin) {
            string playerOldId = _gameUserData.platformId;
			string playerNewName = LoginPlatformUserName;
			if (string.IsNullOrEmpty(playerOldId) && !string.IsNullOrEmpty(LoginPlatformKey) && !string.IsNullOrEmpty(LoginPlatformId) ) {
				WebUserBindThirdId(LoginPlatformKey, LoginPlatformId, playerNewName, !isFacebookShareLogin, !isFacebookShareLogin);
			}
		} else {
			Dictionary<string,object> loginParams = new Dictionary<string, object> ();
			loginParams.Add ("paramkey", UserDataHandler.FacebookIdKey);
			loginParams.Add (UserDataHandler.FacebookIdKey, LoginPlatformId);

			bool netState = false;
			if (!_isNullData) {
				string faceBookId = _gameUserData.platformId;
				// The local user id is added only when the stored platform id equals the new
				// Facebook id, so a different Facebook account logs in by Facebook id alone.
				if (!string.IsNullOrEmpty (faceBookId) && faceBookId.Equals(LoginPlatformId)) {
					loginParams.Add (UserKey.UserId, _gameUserData.userId);
				}
				// netState stays false on every path, so this login shows no indicator.
				netState = false;
			}
			DataHandler<UserDataHandler>.Instance.WebLogin (loginParams, netState);
		}
	}
	/// <summary>
	/// Only raises the avatar handler's update flag.
	/// </summary>
	public void LoadLocalAvatar() {
		ConfigHandler<UserAvatarDataHander>.Instance.UpdateUserAvatar = true;
	}

	public VisitData visitData{get; private set;}

	/// <summary>
	/// User id 0 is ignored; skipCheck bypasses the cache and always asks the server.
	/// </summary>
	public void getPlayerInfo(int userId, bool skipCheck = false) {
		if (userId == 0) {
			return;
		}
		List<int> playerIds = new List<int> (){ userId };
		if (skipCheck) {
			SkipCheckWebSummary (playerIds);
			return;
		}
		WebSummary (playerIds);
	}

	/// <summary>
	/// Refreshes the local player's own summary, bypassing the cache.
	/// </summary>
	public void reloadMyPlayerInfo () {
		this.getPlayerInfo (this.GameUserData.userId, true);
	}

	/// <summary>
	/// Returns null for a player not in the cache.
	/// </summary>
	public PlayerData GetPlayerData(int playerId) {
		return _players.objectValue (playerId.ToString (), null);
	}

	/// <summary>
	/// Updates the cached entry for the response's user id, creating and storing one first if
	/// missing.
	/// </summary>
	public PlayerData ReloadPlayerData(Dictionary<string,object> data) {
		int userId = data.intValue (ServerKey.UserId);
		PlayerData playerData = this.GetPlayerData (userId);
		if (playerData == null) {
			playerData = new PlayerData ();
			_players.Add (userId.ToString (), playerData);
		}
		playerData.ReloadData (data);
		return playerData;
	}

	/// <summary>
	/// A player counts as outdated when no entry is cached or its outdated flag is set; order
	/// follows the input list.
	/// </summary>
	public List<int> GetOutDatedPlayerData(List<int> playerIds) {
		List<int> outdatedPlayerIds = new List<int> ();
		foreach (int playerId in playerIds) {
			PlayerData playerData = GetPlayerData (playerId);
			if (null == playerData || playerData.outdated) {
				outdatedPlayerIds.Add (playerId);
			}
		}
		return outdatedPlayerIds;
	}

	/*
		playerIds数组类型
	*/
	public void WebSummaryFriends(Dictionary<string, FriendData> friendDatas) {
		// Duplicate user ids among the friends are not removed.
		List<int> playerIds = new List<int> ();
		foreach (var pair in friendDatas) {
			playerIds.Add (pair.Value.userId);
		}
		WebSummary (playerIds, ActivityIndicatorType.None);
	}

	/// <summary>
	/// When every player is cached, the result is posted at once with the full requested list;
	/// otherwise only the outdated ids are requested, and the handler posts only the ids it got
	/// back. Example: asking for [1,2,3] with only 2 outdated requests [2] and later posts [2].
	/// </summary>
	public void WebSummary(List<int> playerIds, ActivityIndicatorType indicatorType = ActivityIndicatorType.None) {
		List<int> outdatedPlayerIds = GetOutDatedPlayerData (playerIds);
		if(outdatedPlayerIds.Count == 0) {
			Debug.Log("查询玩家信息都有缓存");
			NotificationCenter.Default.Post (UserDataNotification.PlayerSummaryResult, null, playerIds);
			return;
		}
		Debug.Log("查询玩家信息有没有缓存");
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionSummary, WebSummaryHandler);
		request.SetParams("playerId", outdatedPlayerIds.SerializeObject());
		request.IndicatorType = indicatorType;
		request.RequestStart();
	}

	/// <summary>
	/// Requests every given id with the indicator always shown, whatever is cached.
	/// </summary>
	public void SkipCheckWebSummary(List<int> playerIds) {
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionSummary, WebSummaryHandler);
		request.SetParams("playerId", playerIds.SerializeObject());
		request.IndicatorType = ActivityIndicatorType.Always;
		request.RequestStart();
	}

	/// <summary>
	/// A failed response posts nothing, so listeners only hear about successes.
	/// </summary>
	private void WebSummaryHandler(HTTPRequest request, HTTPMessage response) {
		if (response.ErrorCode != 0) {
			return;
		}
		List<int> updatedPlayerIds = new List<int> ();
		List<object> datas = response.Data.toList ();
		for (int i = 0; i < datas.Count; i++){
			Dictionary<string, object> data = datas.dictionaryValue (i);
			PlayerData playerData = this.ReloadPlayerData(data);
			updatedPlayerIds.Add (playerData.userId);
		}
		NotificationCenter.Default.Post (UserDataNotification.PlayerSummaryResult, null, updatedPlayerIds);
	}

	public void WebVisit(int playerId) {
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionVisit, WebVisitHandler);
		request.SetParams ("playerId", playerId);
		request.RequestStart();
	}

	/// <summary>
	/// A successful visit replaces the previous visit data; the result notification is posted
	/// either way.
	/// </summary>
	private void WebVisitHandler(HTTPRequest request, HTTPMessage response) {
		if (response.ErrorCode == 0) {
			Dictionary<string, object> data = response.Data.toDictionary ();
			ClearAndReloadVisitData (data);
		}
		NotificationCenter.Default.Post (UserDataNotification.PlayerVisitResult, request, response);
	}

	public void ClearAndReloadVisitData(Dictionary<string, object> data) {
		// Clearing first drops entries from an earlier visit that the new data lacks;
		// ReloadVisitData merges without clearing.
		visitData.ClearData ();
		visitData.ReloadData (data);
	}

	public void ReloadVisitData(Dictionary<string, object> data) {
		visitData.ReloadData (data);
	}

	/// <summary>
	/// Keeps the input order and puts null for any player not cached.
	/// </summary>
	public List<PlayerData> getPlayerDatas(List<int> userIds) {
		List<PlayerData> playerDatas = new List<PlayerData> ();
		foreach (int userId in userIds) {
			PlayerData playerData = GetPlayerData (userId);
			playerDatas.Add (playerData);
		}
		return playerDatas;
	}
    //ins-reward
    public const string FbLoginRewardKey = "fbLoginReward";
    /// <summary>
    /// These reward type strings are sent as socialRewardType by webClaimReward.
    /// </summary>
    public const string FbAttentionRewardKey = "fbAttentionReward";
    public const string InsAttentionRewardKey = "insAttentionReward";


	public void FBAttentionRewardDollar()
	{
		this.webClaimReward(FbAttentionRewardKey);
	}
	public void InsAttentionRewardDollar()
    {
        this.webClaimReward(InsAttentionRewardKey);

    }

	/// <summary>
	/// Posts no notification; on success only the changed objects are applied.
	/// </summary>
	private void webClaimReward(string socialRewardType)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleUser, WebSocketActionGetSocialReward, webClaimRewardHandler);
        request.SetParams("socialRewardType", socialRewardType);
        request.RequestStart();
    }

    private void webClaimRewardHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == 0)
		{
			Dictionary<string, object> back = response.Data.toDictionary();

			Dictionary<string, object> changeObjects = back.dictionaryValue(ServerKey.ChangeObject);
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObjects);
		}
	}

	/// <summary>
	/// Sends the country with no indicator or popup; on success the handler applies the changed
	/// objects and posts nothing.
	/// </summary>
	public void webUploadIpInfo(string country)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(UserDataHandler.WebSocketModuleUser, UserDataHandler.WebSocketActionUpdateIpCountry, webUploadIpInfoHandler);
		request.PopupType = ErrorPopupType.None;
		request.IndicatorType = ActivityIndicatorType.None;
        request.SetParams("ipCountry", country);
		request.RequestStart();
	}

	public void webUploadIpInfoHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == 0)
		{
			Dictionary<string, object> back = response.Data.toDictionary();

			Dictionary<string, object> changeObjects = back.dictionaryValue(ServerKey.ChangeObject);
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObjects);
		}
	}
}
