/*
 * Wraps the Facebook SDK for login, profile, friend lists and app requests, and persists friends
 * and sent requests in per-user data under the "friends" and "requests" keys. Login initializes
 * the SDK if needed and asks for read permissions; after a successful login it fires four FBGraph
 * fetches, and the Set* methods take their parsed results into the in-memory collections. Sent
 * requests pass through AppRequest, AppRequestCallback, SyncRequest, AddRequest and
 * AddRequestHandler, which repeats until no unsynced request is left. Received invites pass
 * through CheckInviteRequests, CompleteRequest and CompleteRequestHandler, which loops back and
 * also starts a one-at-a-time deletion chain through DeleteAppRequest and DeletedAppRequest.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Persists through the DataHandler base. OnInit creates every collection and sets the DB save type
/// and the "facebook" table, so every other member depends on it having run first.
/// </summary>
public class FacebookManager : DataHandler<FacebookManager>
{
    public const string RequestTypeInvite = "invite";
    /// <summary>
    /// Maximum number of friend ids that one SyncFriends call sends. Any others stay unsynced and
    /// go out on a later call.
    /// </summary>
    public const int SyncFriendLimit = 50;

    public string Username = string.Empty;
    public string Email = "unknown";
    public string PlayerImgUrl;
    public string LocalSavePlayerImgUrl;
    /// <summary>
    /// Friends keyed by Facebook id. It is rebuilt from the stored "friends" map on load and grows
    /// through SetFriends, and its entries mirror that stored map.
    /// </summary>
    public Dictionary<string, FacebookFriendData> _myFriends;
    /// <summary>
    /// Invitable friends are held in memory only and are cleared on each successful login before
    /// being fetched again.
    /// </summary>
    public List<FacebookInvitableFriendData> _invitableFriends;
    /// <summary>
    /// Textures cached by the URL they were loaded from (see LoadAvatarFromURL).
    /// </summary>
    private Dictionary<string, Texture> _avatarTextures;
    /// <summary>
    /// Requests this user sent, keyed by RequestId and persisted under "requests"; the Synced flag
    /// tracks whether the server has recorded each one.
    /// </summary>
    public Dictionary<string, FacebookRequestData> _requestDatas;
    /// <summary>
    /// Received requests are held in memory only. SetAppRequests replaces them all, and
    /// DeletedAppRequest removes them one by one.
    /// </summary>
    public Dictionary<string, FacebookRequestData> _receiveDatas;
    /// <summary>
    /// Non-null while a request dialog is pending, which makes any further AppRequest call return
    /// without doing anything.
    /// </summary>
    private FacebookRequestData _requestingData = null;
    /// <summary>
    /// Request whose Graph deletion is in flight. While it is set, DeleteAppRequest returns at
    /// once, so only one deletion runs at a time.
    /// </summary>
    private FacebookRequestData _deletingData = null;
    /// <summary>
    /// Friend-id JSON kept here when SyncFriends runs before the game login has finished.
    /// </summary>
    public string facebookFriendsJson = null;
    /// <summary>
    /// Set by Login and passed to every FacebookLogin call, whether login succeeds or fails.
    /// </summary>
    private bool _isFacebookShareLogin;

    public static bool IsLoggedIn
    {
        get
        {
            return FB.IsLoggedIn;
        }
    }

    public static bool IsInitialized
    {
        get
        {
            return FB.IsInitialized;
        }
    }

    public static bool HavePublishActions
    {
        get
        {
            // True only when the user is logged in and the current access token's permission list
            // contains "publish_actions".
            if (FB.IsLoggedIn && (AccessToken.CurrentAccessToken.Permissions as List<string>).Contains("publish_actions"))
                return true;
            return false;
        }
    }

	protected override void OnInit()
	{
        // The collections are created before ReloadUserData is called, because the load hook
        // OnLoadUserData clears and fills them.
        _myFriends = new Dictionary<string, FacebookFriendData>();
        _invitableFriends = new List<FacebookInvitableFriendData>();
        _avatarTextures = new Dictionary<string, Texture>();
        this._dataSaveType = DataSaveType.DB;
        this._requestDatas = new Dictionary<string, FacebookRequestData>();
        this._receiveDatas = new Dictionary<string, FacebookRequestData>();
		this._tableName = "facebook";
        this._isFacebookShareLogin = false;
        this.ReloadUserData();
	}

    /// <summary>
    /// Saves an empty store and then reloads it, so the friend and request maps come back empty and
    /// the share-login flag is reset.
    /// </summary>
    public void ClearFacebookUserData()
    {
        this._userData = new Dictionary<string, object>();
        this._isFacebookShareLogin = false;
        this.SaveUserData();
        this.ReloadUserData();
    }

    /// <summary>
    /// Rebuilds _myFriends and _requestDatas from the stored maps. _receiveDatas and
    /// _invitableFriends are not stored, so they are left unchanged here.
    /// </summary>
    protected override void OnLoadUserData()
	{
        _myFriends.Clear();
        _requestDatas.Clear();
        var friendDataDict = this.GetFriends();
        foreach(var kvp in friendDataDict)
        {
            Dictionary<string, object> json = ObjectConvert.toDictionary(kvp.Value);
            FacebookFriendData friend = new FacebookFriendData();
            friend.Reload(json);
            _myFriends.Add(friend.Id, friend);
        }
        var requestListDict = this.GetRequests();
        foreach(var kvp in requestListDict)
        {
            Dictionary<string, object> json = ObjectConvert.toDictionary(kvp.Value);
            FacebookRequestData request = new FacebookRequestData();
            request.Reload(json);
            _requestDatas.Add(request.RequestId, request);
        }
        LocalSavePlayerImgUrl = GetUserDataString("LocalSavePlayerImgUrl");

        if (!CommonConfig.IsProduction())
        {
            Common.Log("Facebook OnLoadUserData friendlists " + JsonParse.SerializeObject(friendDataDict));
        }
	}

    /// <summary>
    /// Returns the stored "friends" map. If the map is missing, an empty one is stored first, so
    /// callers always get a dictionary.
    /// </summary>
    private Dictionary<string, object> GetFriends()
    {
        Dictionary<string, object> datas = DictionaryConvert.dictionaryValue(_userData, "friends", null);
        if (datas == null)
        {
            datas = new Dictionary<string, object>();
            this.SetUserData("friends", datas, true);
        }

        if (!CommonConfig.IsProduction())
        {
            Common.Log("GetFriends " + JsonParse.SerializeObject(datas));
        }
        return datas;
    }

    /// <summary>
    /// Works the same way as GetFriends, but for the "requests" map.
    /// </summary>
    private Dictionary<string, object> GetRequests()
    {
        Dictionary<string, object> datas = DictionaryConvert.dictionaryValue(_userData, "requests", null);
        if (datas == null)
        {
            datas = new Dictionary<string, object>();
            this.SetUserData("requests", datas, true);
        }
        return datas;
    }

    /// <summary>
    /// Initializes the SDK or only records an app activation; it never prompts for login.
    /// </summary>
    public void InitOrActivate()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(
                () =>
                {
                    FB.ActivateApp();
                    return;
                },
                OnHideUnity,
                null
            );
        }
    }

    public void Logout()
    {
        FB.LogOut();
    }

    public void Login(bool isFacebookShareLogin = false)
    {
        // The flag is stored before the asynchronous Init, so it is still available when
        // OnLoginComplete later reports the result to FacebookLogin.
        _isFacebookShareLogin = isFacebookShareLogin;
        if (!FB.IsInitialized)
        {
            FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            this.PromptForLogin();
        }
    }

    private void OnInitComplete()
    {
        FB.ActivateApp();
        this.PromptForLogin();
    }

    public void OnHideUnity(bool isGameShown)
    {
        Common.Log(String.Format("Success Response: OnHideUnity Called {0}\n", isGameShown));
        Common.Log("Is game shown: " + isGameShown);
    }

    private void PromptForLogin()
    {
        if (FacebookManager.IsLoggedIn)
        {
            Common.Log("Facebook 已经登录了，处理登录");
            // Passing null is fine here, because the logged-in branch of OnLoginComplete never
            // reads result.
            this.OnLoginComplete(null);
        }
        else
        {
            Common.Log("申请授权登录");
            var perms = new List<string> { "public_profile", "email", "user_friends", "user_photos", "user_posts" };
            FB.LogInWithReadPermissions(perms, this.OnLoginComplete);
        }
    }

    private void OnLoginComplete(ILoginResult result)
    {
        if (FacebookManager.IsLoggedIn)
        {
            Common.Log("登录成功 获取用户信息");
            GameLib.NotificationCenter.NotificationCenter.Default.Post("LoginSuccess");

            // The invitable list is cleared so that a new login does not mix in entries from an
            // earlier session.
            _invitableFriends.Clear();
            FBGraph.GetPlayerInfo();
            FBGraph.GetFriends();
            FBGraph.GetInvitableFriends();
            FBGraph.GetAppRequests();
        }
        else
        {
            Common.Log("登录失败");
            // The warning is skipped for cancelled logins and for a null result; every failure
            // still posts LoginFailed and tells FacebookLogin with null.
            if (result != null && !result.Cancelled)
            {
                Debug.LogWarningFormat("Facebook Login Failed, Error: {0}, RawResult: {1}", result.Error != null ? result.Error : string.Empty, result.RawResult != null ? result.RawResult : string.Empty);
            }
            GameLib.NotificationCenter.NotificationCenter.Default.Post("LoginFailed");
            DataHandler<UserDataHandler>.Instance.FacebookLogin(this._isFacebookShareLogin, null);
        }
    }

    /// <summary>
    /// A null userData still reaches FacebookLogin, as null, and GetPlayerInfoResult is posted in
    /// either case, with userData as its payload.
    /// </summary>
    public void SetPlayerInfo(Dictionary<string, object> userData)
    {
        if (userData != null)
        {
            this.Username = DictionaryConvert.stringValue(userData, "name");
            // "unknown" is the fallback when the profile has no email.
            this.Email = DictionaryConvert.stringValue(userData, "email", "unknown");
            if (!CommonConfig.IsProduction())
            {
                Common.Log("SetPlayerInfo json " + JsonParse.SerializeObject(userData));
            }           
            this.PlayerImgUrl = GraphUtil.DeserializePictureURL(userData);
            DataHandler<UserDataHandler>.Instance.FacebookLogin(this._isFacebookShareLogin, userData);
        }
        else
        {
            DataHandler<UserDataHandler>.Instance.FacebookLogin(this._isFacebookShareLogin, null);
        }

        GameLib.NotificationCenter.NotificationCenter.Default.Post("GetPlayerInfoResult", null, userData);
    }

    public void GetUserPicture(string platformKey, string platformId)
    {
        // PlayerImgUrl must already be set by SetPlayerInfo, because it is the source passed to
        // the avatar loader.
        UserAvatarData file = ConfigHandler<UserAvatarDataHander>.Instance.LoadPlatformAvatarTexture(platformKey, platformId, this.PlayerImgUrl);
        file.AutoDelete = true;
        file.DoLoadAvatarTexture((Dictionary<string, object> results) =>
        {
            Texture2D avatar = DictionaryConvert.objectValue(results, "texture", null) as Texture2D;
            ConfigHandler<UserAvatarDataHander>.Instance.PlatformGetUserPicture(avatar != null);
            // The PNG is saved only when the picture belongs to the game user currently loaded,
            // matched by platformId. Success is reported either way.
            if (avatar != null && DataHandler<UserDataHandler>.Instance.GameUserData.platformId == platformId)
            {
                string userId = ObjectConvert.toString(DataHandler<UserDataHandler>.Instance.GameUserData.userId);
                string avatarFilename = GlobalController.Instance.GetUserAvatarPath(userId);
                var bytes = avatar.EncodeToPNG();
                GlobalController.Instance.SaveAvatarImagePath(bytes, avatarFilename);
            }
        });
    }

    /// <summary>
    /// Only ids not already in _myFriends are added, so existing entries keep their Synced flag.
    /// The stored map is written back only when at least one friend was new.
    /// </summary>
    public void SetFriends(List<object> datas)
    {
        Dictionary<string, object> _userFriends = this.GetFriends();
        bool changed = false;
        for (int i = 0; i < datas.Count; i++)
        {
            Dictionary<string, object> json = ListConvert.dictionaryValue(datas, i);
            FacebookFriendData friend = this.GetFriendData(DictionaryConvert.stringValue(json, "id"));
            if (friend == null)
            {
                friend = new FacebookFriendData();
                friend.Reload(json);
                this._myFriends.Add(friend.Id, friend);
                _userFriends[friend.Id] = friend.Data;
                changed = true;
            }
        }
        if (changed)
        {
            this.SetUserData("friends", _userFriends, true);
        }
    }

    /// <summary>
    /// Returns the uninvited friends, capped at limit. For example, with 3 uninvited and limit 5 it
    /// returns all 3; with limit 2 it returns the first 2 in list order.
    /// </summary>
    public List<FacebookInvitableFriendData> GetInvitableFriends(int limit)
    {
        List<FacebookInvitableFriendData> _datas = _invitableFriends.FindAll(x=> x.Invited == false);
        if (limit >= _datas.Count)
        {
            return _datas;
        }
        return _datas.GetRange(0, limit);
    }

    public List<FacebookInvitableFriendData> GetSearchResultOfInvitableFriends(string searchPattern, int limit)
    {
        // Prefix match on Name combined with the same uninvited filter and cap as
        // GetInvitableFriends.
        List<FacebookInvitableFriendData> _datas = _invitableFriends.FindAll(x => x.Name.StartsWith(searchPattern) && x.Invited == false);
        if (limit >= _datas.Count)
        {
            return _datas;
        }
        return _datas.GetRange(0, limit);
    }

    public FacebookInvitableFriendData GetInvitableFriendData(string token)
    {
        // Returns null when no entry has the given Token.
        return _invitableFriends.Find(x => x.Token == token);
    }

    public Texture GetInvitableFriendAvatar(string token)
    {
        return DictionaryConvert.objectValue(_avatarTextures, token, (Texture)null);
    }

    /// <summary>
    /// An incoming entry is skipped when an existing entry's Token equals its "id"; otherwise it is
    /// appended, so the list keeps arrival order.
    /// </summary>
    public void SetInvitableFriends(List<object> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            Dictionary<string, object> json = ListConvert.dictionaryValue(datas, i);
            FacebookInvitableFriendData friend = this.GetInvitableFriendData(DictionaryConvert.stringValue(json, "id"));
            if (friend == null)
            {
                friend = new FacebookInvitableFriendData();
                friend.Reload(json);
                this._invitableFriends.Add(friend);
            }
        }
    }

    /// <summary>
    /// On a cache hit, result is called synchronously. On a miss, the image is loaded, and a
    /// non-null texture is cached under url before result is called.
    /// </summary>
    public void LoadAvatarFromURL(string url, GetUserAvatarResult result)
    {
        Texture avatar;
        if (_avatarTextures.TryGetValue(url, out avatar))
        {
            result(avatar);
        }
        else
        {
            GraphUtil.LoadImgFromURL(url, (Texture obj) =>
            {
                if (obj == null) return;
                _avatarTextures[url] = obj;
                result(obj);
            });
        }
    }

    /// <summary>
    /// Example: if PlayerImgUrl is "a" and the saved URL is null or "b", the result is true; if the
    /// saved URL is "a", it is false. An unknown PlayerImgUrl always gives false.
    /// </summary>
    public bool IsNeedUploadUserPicture()
    {
        if (this.PlayerImgUrl == null) return false;
        if (LocalSavePlayerImgUrl == null) return true;
        if (!LocalSavePlayerImgUrl.Equals(this.PlayerImgUrl)) return true;
        return false;
    }

    /// <summary>
    /// Records the URL that was uploaded, so IsNeedUploadUserPicture stays false until the profile
    /// picture URL changes.
    /// </summary>
    public void SaveUploadUserPictureUrl()
    {
        if (this.PlayerImgUrl == null) return;
        this.LocalSavePlayerImgUrl = this.PlayerImgUrl;
        this.SetUserData("LocalSavePlayerImgUrl", this.LocalSavePlayerImgUrl, true);
    }

    public void SetAppRequests(List<object> datas)
    {
        // Each call replaces the received set completely, including any Completed flags from
        // before.
        this._receiveDatas.Clear();
        foreach (var d in datas)
        {
            Dictionary<string, object> json = ObjectConvert.toDictionary(d);
            if (!CommonConfig.IsProduction())
            {
                Common.Log("SetAppRequests data " + JsonParse.SerializeObject(json));
            }
            
            FacebookRequestData requestData = new FacebookRequestData();
            // Only the part before the first underscore is kept: "123_456" becomes "123".
            // DeleteAppRequest later rebuilds the full id from RequestId and ToId.
            requestData.RequestId = DictionaryConvert.stringValue(json, "id").Split('_')[0];
            requestData.FromId = DictionaryConvert.stringValue(DictionaryConvert.dictionaryValue(json, "from"), "id");
            requestData.ToId = DictionaryConvert.stringValue(DictionaryConvert.dictionaryValue(json, "to"), "id");
            // The created time is turned into a timestamp with Common.DateTimeToGreenwichTimestamp
            // against NTPManger.UnixDateTime and stored as an int.
            var time = DateTime.ParseExact(DictionaryConvert.stringValue(json, "created_time"), "yyyy-MM-ddTHH:mm:ss+ffff", System.Globalization.CultureInfo.InvariantCulture);
            var timeString = Common.DateTimeToGreenwichTimestamp(time, NTPManger.UnixDateTime);
            requestData.RequestTime = ObjectConvert.toInt(double.Parse(timeString));
            string dataString = DictionaryConvert.stringValue(json, "data");

            Common.Log("dataString " + dataString);
            // A request without a data payload has no type, so it is marked Completed at once.
            // GetReceiveRequests then skips it, while GetCompletedRequest can still pick it for
            // deletion.
            if (string.IsNullOrEmpty(dataString))
            {
                requestData.RequestType = null;
                requestData.Completed = true;
            }
            else
            {
                // The payload is the JSON that AppRequest builds, so "requestType" is read back
                // under the same key.
                Dictionary<string, object> dataJson = JsonParse.DeserializeObject<Dictionary<string, object>>(dataString);
                requestData.RequestType = DictionaryConvert.stringValue(dataJson, "requestType");
            }
            this._receiveDatas.Add(requestData.RequestId, requestData);
            Debug.LogFormat("receive request with id:{0}", requestData.RequestId);
        }
    }

    /// <summary>
    /// Returns the received requests of the given type that are not completed. Requests with no
    /// type are never returned.
    /// </summary>
    public List<FacebookRequestData> GetReceiveRequests(string requestType)
    {
        List<FacebookRequestData> list = new List<FacebookRequestData>();
        foreach (var kvp in this._receiveDatas)
        {
            FacebookRequestData data = kvp.Value;
            if (string.IsNullOrEmpty(data.RequestType)) continue;
            if (!data.RequestType.Equals(requestType)) continue;
            if (data.Completed) continue;
            list.Add(data);
        }
        return list;
    }

    public void CheckRequests()
    {
        CheckInviteRequests();
    }

    /// <summary>
    /// Does nothing unless Facebook is bound to the account. Otherwise it sends, in one call, every
    /// open invite from the sender of the first listed request. Example: r1 and r2 from A plus r3
    /// from B give "r1,r2" now, and r3 on the next round.
    /// </summary>
    public void CheckInviteRequests()
    {
        bool bindSocial = DataHandler<UserDataHandler>.Instance.CheckFacebookBindSocial();
        if (!bindSocial)
        {
            Common.Log("没有绑定");
            return;
        }

        List<FacebookRequestData> list = GetReceiveRequests(RequestTypeInvite);

        if (list.Count == 0)
        {
            Common.Log("没有请求");
            return;
        }

        var firstData = ListConvert.objectValue(list, 0);
        List<string> requestIds = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            var data = ListConvert.objectValue(list, i);
            if (!data.FromId.Equals(firstData.FromId)) continue;
            if (data.Completed) continue;
            requestIds.Add(data.RequestId);
        }

        if (!CommonConfig.IsProduction())
        {
            Common.Log("请求ids " + JsonParse.SerializeObject(requestIds));
        }

        // fromId, toId and requestType come from the first request even when several ids are sent
        // together.
        this.CompleteRequest(Utilities.ToCommaSeparateList(requestIds), firstData.FromId, firstData.ToId, firstData.RequestType);
    }

    public void CompleteRequest(string requestId, string fromId, string toId, string requestType)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest("Friend", "completeRequest", this.CompleteRequestHandler);
        // No indicator and no error popup, so this runs silently in the background.
        request.IndicatorType = GameHTTP.ActivityIndicatorType.None;
        request.PopupType = GameHTTP.ErrorPopupType.None;
        request.SetParams("platform", "facebookId");
        request.SetParams("requestId", requestId);
        request.SetParams("requestType", requestType);
        request.SetParams("fromId", fromId);
        request.SetParams("toId", toId);
        request.RequestStart();
    }

    private void CompleteRequestHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // NOT_FOUND_USER counts as handled, so those requests are still marked completed. Any
        // other error leaves them open until the next check.
        if (response.ErrorCode != ServerErrorCode.NONE && response.ErrorCode != ServerErrorCode.NOT_FOUND_USER) return;

        string requestIdString = DictionaryConvert.stringValue(request.Params, "requestId");
        // Splits the comma list that CheckInviteRequests joined, so each id can be marked
        // individually.
        var requestIds = requestIdString.Split(',');

        foreach (var id in requestIds)
        {
            var data = _receiveDatas[id];
            data.Completed = true;
        }
        // Checking again picks up the next sender's invites. The loop ends when GetReceiveRequests
        // finds nothing open.
        this.CheckRequests();

        this.DeleteAppRequest();
    }

    /// <summary>
    /// Returns the first completed request in dictionary enumeration order, or null when there is
    /// none.
    /// </summary>
    public FacebookRequestData GetCompletedRequest()
    {
        FacebookRequestData completedRequest = null;
        foreach (var kvp in this._receiveDatas)
        {
            FacebookRequestData data = kvp.Value;
            if (data.Completed)
            {
                completedRequest = data;
                break;
            }
        }
        return completedRequest;
    }

    /// <summary>
    /// Example: RequestId "123" and ToId "456" delete the Graph request "123_456".
    /// </summary>
    public void DeleteAppRequest()
    {
        if (this._deletingData != null) return;
        this._deletingData = this.GetCompletedRequest();
        if (this._deletingData == null) return;
        string fbId = String.Format("{0}_{1}", this._deletingData.RequestId, this._deletingData.ToId);
        FBGraph.DeleteAppRequest(fbId);
    }

    /// <summary>
    /// Completion step of the deletion chain. It removes the deleted request from _receiveDatas,
    /// clears the guard, and tries the next deletion; if nothing was in flight, it only tries to
    /// start one.
    /// </summary>
    public void DeletedAppRequest()
    {
        if (this._deletingData != null)
        {
            this._receiveDatas.Remove(_deletingData.RequestId);
            this._deletingData = null;
        }
        this.DeleteAppRequest();
    }

    public FacebookFriendData GetFriendData(string facebookId)
    {
        return DictionaryConvert.objectValue(_myFriends, facebookId, (FacebookFriendData)null);
    }

    /// <summary>
    /// Returns ids of friends not yet synced, at most limit of them, taken in dictionary order.
    /// </summary>
    public List<string> GetUnSyncFriends(int limit)
    {
        List<string> list = new List<string>();
        foreach (var kvp in _myFriends)
        {
            FacebookFriendData data = kvp.Value;
            if (data.Synced) continue;
            list.Add(data.Id);
        }
        if (limit >= list.Count)
        {
            return list;
        }
        return list.GetRange(0, limit);
    }

    public void SyncFriends()
    {
        List<string> list = GetUnSyncFriends(SyncFriendLimit);
        
        Common.Log("friends " + JsonParse.SerializeObject(list));

        if (list.Count > 0)
        {
            var friendList = JsonParse.SerializeObject(list);
            if (DataHandler<UserDataHandler>.Instance.FinishLogin)
            {
                if (DataHandler<UserDataHandler>.Instance.GameUserData.LoginedBindPlatform)
                {
                    DataHandler<FriendDataHandler>.Instance.WebFindMyFriends(friendList, "facebookId");
                }                
            }
            else
            {
                facebookFriendsJson = friendList;
            }           
        }        
    }

    /// <summary>
    /// Marks each returned id as synced and writes the "friends" map back. The map is saved even
    /// when the list does not parse.
    /// </summary>
    public void SyncFriendsHandler(string friendList)
    {
        Common.Log("SyncFriendsHandler friendlist " + friendList);
        Dictionary<string, object> _userFriends = this.GetFriends();

        var idList = JsonParse.DeserializeObject<List<object>>(friendList);

        if (idList != null)
        {
            for (int i = 0; i < idList.Count; i++)
            {
                string id = ObjectConvert.toString(idList[i]);
                FacebookFriendData friend = this.GetFriendData(id);

                Common.Log("SyncFriendsHandler friendData " + friend);
                friend.Synced = true;
                _userFriends[friend.Id] = friend.Data;
            }
        }              
        this.SetUserData("friends", _userFriends, true);
    }

    /// <summary>
    /// Only one request can be pending at a time. The pending data records the sender and recipient
    /// tokens, which are needed later when the callback adds the request id.
    /// </summary>
    public void AppRequest(string title, string message, List<string> toList, List<string> excludeIds, string requestType)
    {
        if (this._requestingData != null)
        {
            return;
        }
        if (DataHandler<UserDataHandler>.Instance.GameUserData == null)
        {
            Debug.LogWarning("FacebookManager AppRequest 缺少 GameUserData");
            return;
        }
        this._requestingData = new FacebookRequestData();
        this._requestingData.FromId = DataHandler<UserDataHandler>.Instance.GameUserData.platformId;
        this._requestingData.RequestType = requestType;
        this._requestingData.toTokens = toList;
        // The single-key payload {"requestType": requestType} is what SetAppRequests parses on the
        // receiving side.
        string data = JsonParse.SerializeObject(new Dictionary<string, object>
        {
            {
                "requestType",
                requestType
            }
        });
        FB.AppRequest(message, toList, null, excludeIds, null, data, title, AppRequestCallback);
    }

    private void AppRequestCallback(IAppRequestResult result)
    {
        Debug.Log("AppRequestCallback");
        // On an error or a cancel, the pending slot is freed and AppRequestResult is posted with
        // no payload.
        if (result.Error != null)
        {
            Debug.LogWarning(result.Error);
            this._requestingData = null;
            GameLib.NotificationCenter.NotificationCenter.Default.Post("AppRequestResult");
            return;
        }

        Debug.Log(result.RawResult);
        object _object;
        if (result.ResultDictionary.TryGetValue("cancelled", out _object))
        {   
            Debug.Log("Request cancelled");
            this._requestingData = null;
            GameLib.NotificationCenter.NotificationCenter.Default.Post("AppRequestResult");
        }
        else if (result.ResultDictionary.TryGetValue("request", out _object))
        {
            Debug.Log("Request sent");
            // Without a RequestID nothing is recorded, but the pending slot is still cleared after
            // this block.
            if(result.RequestID != null)
            {
                FacebookRequestData requestData = this._requestingData;
                requestData.RequestTime = NTPManger.Instance.time;
                requestData.RequestId = result.RequestID;
                requestData.ToId = Utilities.ToCommaSeparateList(result.To);
                this._requestDatas.Add(requestData.RequestId, requestData);
                // Marking recipients as invited removes them from GetInvitableFriends and its
                // search.
                foreach (string token in requestData.toTokens)
                {
                    FacebookInvitableFriendData invitable = this.GetInvitableFriendData(token);
                    if (invitable != null)
                    {
                        invitable.Invited = true;
                    }
                }

                Dictionary<string, object> _userRequests = this.GetRequests();
                // Stores a fresh Data snapshot, so later changes to the object do not reach this
                // map by themselves (see AddRequestHandler).
                _userRequests[requestData.RequestId] = requestData.Data;
                this._requestingData = null;
                this.SaveUserData();
                GameLib.NotificationCenter.NotificationCenter.Default.Post("AppRequestResult", null, requestData);
                // Starts the server sync chain for any sent requests that are not yet synced.
                this.SyncRequest();
            }
            this._requestingData = null;
        }        
    }

    /// <summary>
    /// Returns the first unsynced sent request, or null once all are synced.
    /// </summary>
    public FacebookRequestData GetUnSyncRequestData()
    {
        FacebookRequestData requestData = null;
        foreach (var kvp in this._requestDatas)
        {
            FacebookRequestData data = kvp.Value;
            if (!data.Synced)
            {
                requestData = data;
                break;
            }
        }
        return requestData;
    }

    private FacebookRequestData GetRequestData(string requestId)
    {
        return DictionaryConvert.objectValue(_requestDatas, requestId, (FacebookRequestData)null);
    }

    private void SyncRequest()
    {
        FacebookRequestData requestData = this.GetUnSyncRequestData();
        if (requestData == null) return;
        AddRequest(requestData);
    }

    /// <summary>
    /// Sends one sent request to the server. AddRequestHandler continues with the next request only
    /// on success.
    /// </summary>
    private void AddRequest(FacebookRequestData requestData)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest("friend", "addRequest", this.AddRequestHandler);
        request.IndicatorType = GameHTTP.ActivityIndicatorType.None;
        request.SetParams("platform", "facebookId");
        request.SetParams("requestId", requestData.RequestId);
        request.SetParams("requestType", requestData.RequestType);
        request.SetParams("fromId", requestData.FromId);
        request.SetParams("toId", requestData.ToId);
        request.SetParams("addRequestTime", requestData.RequestTime);
        request.RequestStart();
    }

    /// <summary>
    /// On an error the chain stops here, and the remaining unsynced requests wait until a later
    /// SyncRequest.
    /// </summary>
    private void AddRequestHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NONE)
        {
            string requestId = DictionaryConvert.stringValue(request.Params, "requestId");
            FacebookRequestData requestData = this.GetRequestData(requestId);
            requestData.Synced = true;
            Dictionary<string, object> _userRequests = this.GetRequests();
            Dictionary<string, object> requestInfo = DictionaryConvert.dictionaryValue(_userRequests, requestId);
            // The stored map holds its own snapshot from Data, so the synced flag has to be set in
            // it directly before saving.
            requestInfo["synced"] = true;
            this.SaveUserData();

            Dictionary<string, object> json = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(json, "changeObject");
            if (changeObject != null)
            {
                // Any changed objects that the server returns are passed on to ModuleManager.
                ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            }
            this.SyncRequest();
        }
    }
}
