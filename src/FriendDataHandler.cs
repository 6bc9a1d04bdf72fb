/*
 * Keeps the client's copy of the player's friend lists (friends under "main", "pendings",
 * "requests" and server recommendations) and friendship-point state, and sends the Friend socket
 * actions that change them. OnLoadUserData builds dictionaries keyed by user id string from the
 * persisted _userData. Each dictionary has a list snapshot that is reassigned whenever the
 * dictionary changes. SetCacheData and the Remove* helpers edit the typed dictionaries and the raw
 * _userData sections together, so SaveUserData writes what the typed state shows. Each Web* method
 * runs local checks and either returns an error code without sending or sends a request. Its
 * handler applies the response's "changeObject" through ModuleManager, updates local state and
 * posts a notification; the *Message methods do the same for server-pushed events. OnLoadUserData
 * hands FriendConfig to the friendship-point data, so the config is expected to be loaded before
 * user data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameHTTP;
using GameLib.NotificationCenter;

/// <summary>
/// Overrides the DataHandler hooks (OnInit, OnLoadConfig, OnLoadUserData, SetCacheData,
/// SetRedisData) and works on the base's _config and _userData dictionaries and its
/// SaveUserData/SetUserData methods.
/// </summary>
internal sealed class FriendDataHandler : DataHandler<FriendDataHandler> {
	public FriendConfig FriendConfig { get; private set; }
	/// <summary>
	/// Every request in this class goes to this module; the action constants below pick the server
	/// operation, each paired with one Web* sender and its handler.
	/// </summary>
	public const string WebSocketModuleFriend = "Friend";
	public const string WebSocketActionSearchUser = "searchUser";
	public const string WebSocketActionAddFriend = "addFriend";
	public const string WebSocketActionDeleteFriend = "deleteFriend";
	public const string WebSocketActionConfirmFriend = "confirmFriend";
	public const string WebSocketActionRecommendFriend = "recommendFriend";
	public const string WebSocketActionCancelRequest = "cancelRequest";
	/// <summary>
	/// Used by WebFindMyFriends, which sends friend ids from a platform rather than game user ids.
	/// </summary>
	public const string WebSocketActionAddFbFriend = "addFbFriend";
	public const string WebSocketActionDonateFriendshipPoint = "donateFriendshipPoint";
	public const string WebSocketActionReceiveFriendshipPoint = "receiveFriendshipPoint";
	public const string WebSocketActionDonateAll = "donateAll";
	public const string WebSocketActionReceiveAll = "receiveAll";
	public const string WebSocketActionGetInviteShareLink = "getInviteShareLink";
	public const string WebSocketActionAddFriendByShareLink = "addFriendByShareLink";
	public const string WebSocketActionInviteFriendJoinAlliance = "inviteFriendJoinAlliance";
	public const string WebSocketActionUpdateNewFriendStatus = "updateNewFriendStatus";

	/// <summary>
	/// Keys are user ids as strings, matching the keys of the "main" section in _userData;
	/// GetCacheData and the Remove* helpers look users up by userId.ToString().
	/// </summary>
	private Dictionary<string, FriendData> _friendDatas;
	/// <summary>
	/// Entries from the "pendings" section; WebCancelRequest works only on users found here.
	/// </summary>
	private Dictionary<string, FriendData> _pendingDatas;
	/// <summary>
	/// Entries from the "requests" section; WebConfirmFriend accepts or declines only users found
	/// here.
	/// </summary>
	private Dictionary<string, FriendData> _requestDatas;
	/// <summary>
	/// Filled only by WebRecommendFriendHandler and emptied only in OnLoadUserData, so
	/// recommendations are fetched at most once per user-data load.
	/// </summary>
	private Dictionary<string, FriendData> _recommendDatas;
	/// <summary>
	/// Int ids rebuilt from the raw "inviteJoinAllianceFriendIdList" by
	/// inviteJoinAllianceFriendsReload; it is never edited directly.
	/// </summary>
	private List<int> _inviteJoinAllianceDatas;
	private List<PlatformRequestData> _platformRequestDatas;
	/// <summary>
	/// Holds donate and receive state for friendship points; reloaded by SetRedisData, told about
	/// day rollover through the PassZeroTimeNotification listener, and cleared on each user-data
	/// load.
	/// </summary>
	private FriendshipPointData _friendshipPointData;
	/// <summary>
	/// Recomputed on every read: a copy of _recommendDatas is passed through filterBy against
	/// _pendingDatas and then _friendDatas before its values are listed, so _recommendDatas itself
	/// is not passed to filterBy.
	/// </summary>
	public List<FriendData> RecommendDatas
	{
		get
		{
			var resultDic = DictionaryConvert.copy(_recommendDatas);
			DictionaryConvert.filterBy (resultDic, _pendingDatas);
			DictionaryConvert.filterBy (resultDic, _friendDatas);
			return DictionaryConvert.getValuesList (resultDic);
		}
	}

	/// <summary>
	/// Reads FriendConfig, which stays null until OnLoadConfig runs, so reading this earlier throws
	/// a NullReferenceException; WebAddFriend and WebConfirmFriend read it.
	/// </summary>
	public int maxCount{
		get{ return FriendConfig.Max; }
	}
	public int inviteRewardId{
		get{ return FriendConfig.InviteRewardId; }
	}
	public int acceptRewardId
	{
		get{ return FriendConfig.AcceptRewardId; }
	}
	public bool isShowFriendWindow = false;
	/// <summary>
	/// Reassigned from _friendDatas after every change rather than edited in place, so readers
	/// should fetch FriendDatas again after a FriendDataReload notification.
	/// </summary>
	private List<FriendData> _friendDataList;
	public List<FriendData> FriendDatas {
		get{ return _friendDataList;}
	}
	/// <summary>
	/// Snapshot of _pendingDatas, reassigned with a PendingDataReload notification whenever pending
	/// entries change.
	/// </summary>
	private List<FriendData> _pendingDataList;
	public List<FriendData> PendingDatas{
		get{ return _pendingDataList;}
	}
	/// <summary>
	/// Snapshot of _requestDatas, reassigned with a RequestDataReload notification whenever request
	/// entries change.
	/// </summary>
	private List<FriendData> _requestDataList;
	public List<FriendData> RequestDatas{
		get{ return _requestDataList;}
	}

	public List<PlatformRequestData> PlatformRequestDatas
	{
		get{ return _platformRequestDatas; }
	}

	public List<int> InvitedAllianceFriendDatas
	{
		get{ return _inviteJoinAllianceDatas; }
	}


	/// <summary>
	/// Set from _userData in OnLoadUserData and overwritten in SetCacheData only when the pushed
	/// data carries the matching key.
	/// </summary>
	public bool hasGetInviteReward{
		get;
		private set;
	}

	public bool hasGetAcceptReward{
		get;
		private set;
	}

	/// <summary>
	/// Set only in OnLoadUserData; WebUpdateNewFriendStatus does not change it.
	/// </summary>
	public bool hasNewFriendRequest {
		get;
		private set;
	}

	/// <summary>
	/// Counts every friend flagged isFbFriend, with no cap; the cap is applied in FbFriendDatas and
	/// FbFriendGoldBoostPercent.
	/// </summary>
	public int FbFriendDataCount {
		get{ return _friendDataList.FindAll (x => x.isFbFriend).Count; }
	}

	/// <summary>
	/// Returns at most limit / percent flagged friends, using integer division. For example, a
	/// limit of 50 and a percent of 10 give 5, so 8 flagged friends yield the first 5 in list
	/// order. A percent of 0 makes the division throw.
	/// </summary>
	public List<FriendData> FbFriendDatas {
		get {
			var result = _friendDataList.FindAll (x => x.isFbFriend);
			var limitCount = ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostLimit / ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostPercent;
			var realCount = Mathf.Min (limitCount, result.Count);
			return result.GetRange (0, realCount);
		}
	}

	/// <summary>
	/// Each flagged friend adds the configured percent, capped at the limit. For example, a percent
	/// of 10 and 3 friends give 30; with 8 friends, 80 is capped to 50.
	/// </summary>
	public int FbFriendGoldBoostPercent {
		get{ return Mathf.Min (ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostPercent * FbFriendDataCount, ConfigHandler<CommonDataHandler>.Instance.fbFriendGoldBoostLimit); }
	}

	/// <summary>
	/// Adds the boost percent to a base amount in long integer math, truncating toward zero. For
	/// example, count 1000 at 30 percent gives 1300, and count 7 gives 910 / 100 = 9.
	/// </summary>
	public long GetFbFriendGoldBoostCount(long count){
		return count * (FbFriendGoldBoostPercent + 100) / 100;
	}

	/// <summary>
	/// Undoes the PassZeroTimeNotification registration made in OnInit; as a finalizer it runs only
	/// when the garbage collector collects the instance.
	/// </summary>
	~FriendDataHandler(){
		NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this);
	}

	/// <summary>
	/// Creates every container up front, so the Clear calls in OnLoadUserData and
	/// inviteJoinAllianceFriendsReload never meet a null field, and sets the config file and table
	/// names the base uses.
	/// </summary>
	protected override void OnInit(){
		_friendDatas = new Dictionary<string, FriendData>();
		_pendingDatas = new Dictionary<string, FriendData>();
		_requestDatas = new Dictionary<string, FriendData>();
		_recommendDatas = new Dictionary<string, FriendData>();
		_inviteJoinAllianceDatas = new List<int>();
		_platformRequestDatas = new List<PlatformRequestData>();
		_friendshipPointData = new FriendshipPointData();

		_configRelativeURL = "friend.json";
		_tableName = "friend";

		// Forwards day rollover to the friendship-point data; the registration lives until the
		// finalizer removes it.
		NotificationCenter.Default.Register("PassZeroTimeNotification", this, (a) => {
			_friendshipPointData.passZeroTime();
		});
	}

	/// <summary>
	/// The base parses the text asset into _config first; only its "config" sub-dictionary feeds a
	/// newly created FriendConfig, replacing any earlier one.
	/// </summary>
	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig (textAsset);
		var configDic = DictionaryConvert.dictionaryValue <string, object>(_config, "config");
		FriendConfig = new FriendConfig ();
		FriendConfig.ReloadConfig (configDic);
	}

	/// <summary>
	/// Rebuilds all typed state from _userData. Clearing first lets the Add calls below run on a
	/// reload without duplicate-key exceptions. The config is passed to the friendship-point data
	/// before clearData so the cleared state uses the current FriendConfig.
	/// </summary>
	protected override void OnLoadUserData()
	{
		_friendDatas.Clear();
		_pendingDatas.Clear();
		_requestDatas.Clear();
		_recommendDatas.Clear();
		_platformRequestDatas.Clear();
		_friendshipPointData.Config = FriendConfig;
		_friendshipPointData.clearData ();

		var mainDic = DictionaryConvert.dictionaryValue <string, object>(_userData, "main");
		if (mainDic != null)
		{
			// Each key/value pair becomes one FriendData; keys come from a dictionary, so they are
			// unique and Add cannot collide after the Clear above.
			foreach (var pair in mainDic)
			{
				var data = new FriendData();
				data.ReloadData(pair.Value.ToDictionary());
				_friendDatas.Add(pair.Key, data);
			}
		}
		else
		{
			// Seeds an empty section so later calls that read _userData["main"] (SetCacheData,
			// RemoveDeletedFriend) get a dictionary to write into or remove from.
			_userData["main"] = new Dictionary<string, object>();

		}
		_friendDataList = _friendDatas.getValuesList ();

		var pendingsDic = DictionaryConvert.dictionaryValue <string, object>(_userData, "pendings");
		if (pendingsDic != null)
		{
			foreach (var pair in pendingsDic)
			{
				var data = new FriendData();
				data.ReloadData(pair.Value.ToDictionary());
				_pendingDatas.Add(pair.Key, data);
			}
		}
		else
		{
			// Seeded for the same reason as "main": SetCacheData and RemoveDeletedPending read
			// this section back from _userData.
			_userData["pendings"] = new Dictionary<string, object>();
		}
		_pendingDataList = _pendingDatas.getValuesList ();

		var requestsDic = DictionaryConvert.dictionaryValue <string, object>(_userData, "requests");
		if (requestsDic != null)
		{
			foreach (var pair in requestsDic)
			{
				var data = new FriendData();
				data.ReloadData(pair.Value.ToDictionary());
				_requestDatas.Add(pair.Key, data);
			}
		}
		else
		{
			// Seeded so SetCacheData and RemoveDeletedRequest find a "requests" section to edit.
			_userData["requests"] = new Dictionary<string, object>();
		}
		_requestDataList = _requestDatas.getValuesList ();

		// Unlike the friend sections, platform requests are stored as a list, so entries are
		// appended in stored order and have no user-id keys.
		var platformRequestArray = DictionaryConvert.listValue<string, object>(_userData, "platformRequest");
		if (platformRequestArray != null)
		{
			foreach (var platformRequest in platformRequestArray)
			{
				var newPlatformRequestData = new PlatformRequestData();
				newPlatformRequestData.ReloadData(platformRequest.ToDictionary());
				_platformRequestDatas.Add(newPlatformRequestData);
			}
		}
		else
		{
			_userData["platformRequest"] = new List<object>();
		}

		hasGetInviteReward = DictionaryConvert.boolValue<string, object> (_userData, "hasGetInviteReward");
		hasGetAcceptReward = DictionaryConvert.boolValue<string, object> (_userData, "hasGetAcceptReward");
		hasNewFriendRequest = DictionaryConvert.boolValue<string, object> (_userData, "hasNewFriendRequest");

		// Runs last so the alliance invite list is rebuilt from the same _userData the rest of the
		// state came from.
		inviteJoinAllianceFriendsReload ();
	}

	/// <summary>
	/// Clears and refills _inviteJoinAllianceDatas from the raw list, converting each element with
	/// ToInt. A missing list is seeded as an empty List&lt;object&gt; so SetCacheData can AddRange
	/// into it later.
	/// </summary>
	private void inviteJoinAllianceFriendsReload()
	{
		_inviteJoinAllianceDatas.Clear();
		var inviteFriendIdList = DictionaryConvert.listValue<string, object> (_userData, "inviteJoinAllianceFriendIdList");
		if (inviteFriendIdList != null) {
			foreach (var obj in inviteFriendIdList) {
				_inviteJoinAllianceDatas.Add (obj.ToInt ());
			}
		} else {
			_userData ["inviteJoinAllianceFriendIdList"] = new List<object>();
		}
	}	

	/// <summary>
	/// These accessors hand out the lists held by the friendship-point data instead of building new
	/// ones.
	/// </summary>
	public List<ObjectKeyCount> getFriendDonateRewardList(){
		return _friendshipPointData.donateRewardList;
	}
	public List<ObjectKeyCount> getFriendDonateFacebookRewardList(){
		return _friendshipPointData.donateFacebookRewardList;
	}
	public List<ObjectKeyCount> getFriendReceiveRewardList(){
		return _friendshipPointData.receiveRewardList;
	}
	public List<ObjectKeyCount> getFriendReceiveFacebookRewardList(){
		return _friendshipPointData.receiveFacebookRewardList;
	}
	public bool checkCanDonate(int userId){
		return _friendshipPointData.checkCanDonate (userId);
	}
	public bool checkCanReceive(int userId)
	{
		return _friendshipPointData.checkCanReceive (userId);
	}
	/// <summary>
	/// Returns true as soon as any current friend passes checkCanReceive, and false for an empty
	/// friend list or missing containers. Pending, request and recommended users are not checked.
	/// </summary>
	public bool haveFriendShipPoint(){
		if (_friendDatas == null) {
			return false;
		}
		if(_friendshipPointData == null)
		{
			return false;
		}
		var redPointActive = false;
		foreach(var pair in _friendDatas)
		{
			redPointActive = _friendshipPointData.checkCanReceive(pair.Value.userId);
			if (redPointActive)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// friendship point
	/// </summary>
	public override void SetRedisData(object data)
	{
		// Only the "friendshipPoint" section of the pushed data is used; when it is empty, the
		// current point data is kept as is.
		var redisDic = data.ToDictionary ();
		var friendshipPointDic = DictionaryConvert.dictionaryValue<string, object> (redisDic, "friendshipPoint");
		if (friendshipPointDic.isEmpty()) {
			return;
		}
		_friendshipPointData.ReloadData (friendshipPointDic);
	}

	/// <summary>
	/// Sends the cached Facebook friend list only when the user is logged in through a bound
	/// platform whose key is "facebookId" and the friend JSON has been fetched; otherwise nothing
	/// is sent.
	/// </summary>
	public void FacebookFindMyFriends(){
		if (DataHandler<UserDataHandler>.Instance.GameUserData.LoginedBindPlatform
			&& DataHandler<UserDataHandler>.Instance.GameUserData.platformKey == "facebookId"
			&& DataHandler<FacebookManager>.Instance.facebookFriendsJson != null) {
			WebFindMyFriends (DataHandler<FacebookManager>.Instance.facebookFriendsJson, "facebookId");
		}
	}

	/// <summary>
	/// Merges the four dictionaries by key, so a user found in more than one section is listed
	/// once. It asks UserDataHandler for summaries of those users and returns whether a request was
	/// sent, which is false when all four are empty.
	/// </summary>
	public bool ReloadSummary ()
	{
		var userIds = new Dictionary<string, FriendData> ();
		userIds.addEntriesFromDictionary (_friendDatas);
		userIds.addEntriesFromDictionary (_requestDatas);
		userIds.addEntriesFromDictionary (_pendingDatas);
		userIds.addEntriesFromDictionary (_recommendDatas);

		var userIdList = new List<int> ();
		foreach (var userIdPair in userIds) {
			userIdList.Add (userIdPair.Value.userId);
		}

		if (userIdList.Count > 0) {
			DataHandler<UserDataHandler>.Instance.WebSummary (userIdList, ActivityIndicatorType.None);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Filters on each entry's complete flag and returns a new list; _platformRequestDatas itself
	/// is unchanged.
	/// </summary>
	public List<PlatformRequestData> GetUnCompletedRequestData(){
		return _platformRequestDatas.FindAll (x => !x.complete);
	}

	/// <summary>
	/// Looks up the friend list only; returns null when the id is not a friend, which the Web*
	/// checks use as the not-a-friend test.
	/// </summary>
	public FriendData GetCacheData(int userId)
	{
		return DictionaryConvert.objectValue(_friendDatas, userId.ToString(), null as FriendData);
	}

	public FriendData GetRequestData(int userId)
	{
		return DictionaryConvert.objectValue(_requestDatas, userId.ToString(), null as FriendData);
	}

	public FriendData GetPendingData(int userId)
	{
		return DictionaryConvert.objectValue(_pendingDatas, userId.ToString(), null as FriendData);
	}

	/// <summary>
	/// Merges a server push into state in three passes: pendings, requests, then main. Existing
	/// entries are reloaded in place and new ones added, and each merged entry's Data is written
	/// back to the matching _userData section. Main runs last so RemoveConfirmedFriend can remove a
	/// newly added friend from pendings and requests even if the same push listed them there. Each
	/// section's notification is posted even when the push lacks that section. SaveUserData
	/// persists everything at the end.
	/// </summary>
	public override void SetCacheData(object userData)
	{
		var data = userData.ToDictionary();
		if (data.isEmpty()) {
			return;
		}

		object friendCount;
		// friendCount is stored as is through SetUserData and not read anywhere else in this
		// class.
		if (data.TryGetValue ("friendCount", out friendCount)) {
			SetUserData ("friendCount", friendCount);
		}

		// pendings
		var pendingDataDic = DictionaryConvert.dictionaryValue<string, object>(data, "pendings");
		if (pendingDataDic != null)
		{
			// Relies on OnLoadUserData having seeded the "pendings" section; the typed and raw
			// dictionaries are updated with the same key.
			var pendingUserData = DictionaryConvert.dictionaryValue<string, object>(_userData, "pendings");
			foreach (var pair in pendingDataDic)
			{
				var userId = pair.Key;
				var dataDic = pair.Value.ToDictionary();
				var friendData = DictionaryConvert.objectValue(_pendingDatas, userId, null as FriendData);
				if (friendData == null)
				{
					friendData = new FriendData();
					_pendingDatas.Add(userId, friendData);
				}
				friendData.ReloadData(dataDic);
				pendingUserData[userId] = friendData.Data;
			}
		}
		_pendingDataList = _pendingDatas.getValuesList ();
		NotificationCenter.Default.Post("PendingDataReload");

		// requests
		var requestDataDic = DictionaryConvert.dictionaryValue<string, object>(data, "requests");
		if (requestDataDic != null)
		{
			var requestUserData = DictionaryConvert.dictionaryValue<string, object>(_userData, "requests");
			foreach (var pair in requestDataDic)
			{
				var userId = pair.Key;
				var dataDic = pair.Value.ToDictionary();
				var friendData = DictionaryConvert.objectValue(_requestDatas, userId, null as FriendData);
				if (friendData == null)
				{
					friendData = new FriendData();
					_requestDatas.Add(userId, friendData);
				}
				friendData.ReloadData(dataDic);
				requestUserData[userId] = friendData.Data;
			}
		}
		_requestDataList = _requestDatas.getValuesList ();
		NotificationCenter.Default.Post("RequestDataReload");

		// main
		var mainDataDic = DictionaryConvert.dictionaryValue<string, object>(data, "main");
		if (mainDataDic != null)
		{
			var mainUserData = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
			foreach (var pair in mainDataDic)
			{
				var userId = pair.Key;
				var dataDic = pair.Value.ToDictionary();
				var friendData = DictionaryConvert.objectValue(_friendDatas, userId, null as FriendData);
				if (friendData == null)
				{
					friendData = new FriendData();
					_friendDatas.Add(userId, friendData);
					// A user first seen as a friend is removed from requests and pendings, raw and
					// typed; each removal also posts its own reload notification.
					RemoveConfirmedFriend (userId);
				}
				friendData.ReloadData(dataDic);
				mainUserData [userId] = friendData.Data;
			}
		}
		_friendDataList = _friendDatas.getValuesList ();
		NotificationCenter.Default.Post ("FriendDataReload");

		object giveTo;
		if (data.TryGetValue ("hasGetInviteReward", out giveTo)) {
			hasGetInviteReward = giveTo.ToBool ();
		}
		object getFrom;
		if (data.TryGetValue ("hasGetAcceptReward", out getFrom)) {
			hasGetAcceptReward = getFrom.ToBool ();
		}

		// The id list may arrive either as a list or as a dictionary whose values are the ids; the
		// dictionary form is flattened to its values.
		var inviteJoinAllianceFriendIdList = DictionaryConvert.listValue<string, object> (data, "inviteJoinAllianceFriendIdList");
		if (inviteJoinAllianceFriendIdList.isEmpty()) {
			var inviteJoinAllianceFriends = DictionaryConvert.dictionaryValue<string, object> (data, "inviteJoinAllianceFriendIdList");
			if (!inviteJoinAllianceFriends.isEmpty ()) {
				inviteJoinAllianceFriendIdList = DictionaryConvert.getValuesList (inviteJoinAllianceFriends);
			}
		}
		if(!inviteJoinAllianceFriendIdList.isEmpty())
		{
			var userdata = DictionaryConvert.listValue<string, object>(_userData, "inviteJoinAllianceFriendIdList");
			if (userdata != null) {
				// AddRange appends to the stored list without checking for ids already there;
				// inviteJoinAllianceFriendsReload then rebuilds the typed list from the result.
				userdata.AddRange (inviteJoinAllianceFriendIdList);
			}
		}
		inviteJoinAllianceFriendsReload ();

		SaveUserData();
	}

	/// <summary>
	/// Clears a user from both the request and pending sections, which is what is needed once that
	/// user becomes a friend or a request is declined.
	/// </summary>
	private void RemoveConfirmedFriend(string key){
		RemoveDeletedRequest (key);
		RemoveDeletedPending (key);
	}

	/// <summary>
	/// Removes the key from the raw section and the typed dictionary, then reassigns the list and
	/// posts RequestDataReload even when the key was absent. It does not call SaveUserData; callers
	/// that need persistence do that themselves.
	/// </summary>
	private void RemoveDeletedRequest(string key)
	{
		var requestUserData = DictionaryConvert.dictionaryValue<string, object>(_userData, "requests");
		requestUserData.Remove (key);
		FriendData data = null;
		if (_requestDatas.TryGetValue (key, out data)) {
			_requestDatas.Remove (key);
		}
		_requestDataList = _requestDatas.getValuesList();
		NotificationCenter.Default.Post("RequestDataReload");
	}

	/// <summary>
	/// Same pattern as RemoveDeletedRequest for the "pendings" section, posting PendingDataReload.
	/// </summary>
	private void RemoveDeletedPending(string key)
	{
		var pendingUserData = DictionaryConvert.dictionaryValue<string, object>(_userData, "pendings");
		pendingUserData.Remove (key);
		FriendData data = null;
		if (_pendingDatas.TryGetValue (key, out data)) {
			_pendingDatas.Remove (key);
		}
		_pendingDataList = _pendingDatas.getValuesList();
		NotificationCenter.Default.Post("PendingDataReload");
	}

	/// <summary>
	/// Same pattern for the friend list, posting FriendDataReload; the raw "main" section must
	/// exist, as OnLoadUserData ensures.
	/// </summary>
	private void RemoveDeletedFriend(string key)
	{
		var mainUserData = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
		mainUserData.Remove (key);
		FriendData data = null;
		if (_friendDatas.TryGetValue (key, out data)) {
			_friendDatas.Remove (key);
		}
		_friendDataList = _friendDatas.getValuesList();
		NotificationCenter.Default.Post ("FriendDataReload");
	}

	// searchUser
	public void WebSearchUser(string name)
	{
		var request = WebSocketRequest.CreateRequest(WebSocketModuleFriend, WebSocketActionSearchUser, WebSearchUserHandler);
		request.SetParams("key", name);
		request.PopupType = ErrorPopupType.None;
		request.RequestStart();
	}
	public void WebSearchUserHandler(HTTPRequest request, HTTPMessage response)
	{
		// On an error the empty dictionary is still passed on, so listeners of SearchUserResult
		// always get a dictionary. Two results with the same userId would make Add throw.
		var resultDic = new Dictionary<string, FriendData>();
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var resultDataArray = response.Data.ToList();

			foreach (var searchUserData in resultDataArray)
			{
				var searchUserDataDic = searchUserData.ToDictionary();
				var friendData = new FriendData();
				friendData.ReloadData(searchUserDataDic);
				resultDic.Add(friendData.userId.ToString(), friendData);
			}
		}
		DataHandler<UserDataHandler>.Instance.WebSummaryFriends (resultDic);
		NotificationCenter.Default.Post("SearchUserResult", null, resultDic);
	}

	// addFriend
	public ServerErrorCode WebAddFriend(List<int> userIds)
	{
		foreach (var userId in userIds) {
			var cacheData = GetCacheData(userId);
			if (cacheData != null) {
				return ServerErrorCode.HAS_ALREADY_BEEN_FRIEND;
			}
			if (_friendDatas.Count >= this.maxCount) {
				return ServerErrorCode.FRIEND_NUM_IS_MAX;
			}
		}

		var request = WebSocketRequest.CreateRequest(WebSocketModuleFriend, WebSocketActionAddFriend, WebAddFriendHandler);
		request.SetParams("friendId", JsonParse.SerializeObject(userIds));
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Only applies changeObject and refreshes summaries; the friend dictionaries are not changed
	/// here. AddFriendResult is posted on success and on error.
	/// </summary>
	public void WebAddFriendHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var data = response.Data.ToDictionary();
			var changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			ReloadSummary();		
		}
		NotificationCenter.Default.Post("AddFriendResult", request, response);
	}

	//deleteFriend
	public ServerErrorCode WebDeleteFriend(int userId)
	{
		var cacheData = GetCacheData(userId);
		if (cacheData == null) {
			return ServerErrorCode.NOT_YOUR_FRIEND;
		}

		var request = WebSocketRequest.CreateRequest(WebSocketModuleFriend, WebSocketActionDeleteFriend, WebDeleteFriendHandler);
		request.SetParams("friendId", userId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// The deleted id is read back from the request's own parameters, since the response is not
	/// used for it; the removal is saved right away.
	/// </summary>
	public void WebDeleteFriendHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var data = response.Data.ToDictionary();
			var changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

			var userId = DictionaryConvert.intValue<string, object>(request.Params, "friendId");
			RemoveDeletedFriend(userId.ToString());
			SaveUserData();
		}
		NotificationCenter.Default.Post("DeleteFriendResult", request, response);
	}

	//confirmFriend
	public ServerErrorCode WebConfirmFriend(List<int> userIds, bool result)
	{
		foreach (var userId in userIds) {
			var cacheData = GetCacheData(userId);
			if (cacheData != null) {
				return ServerErrorCode.HAS_ALREADY_BEEN_FRIEND;
			}
			cacheData = GetRequestData(userId);
			if (cacheData == null) {
				return ServerErrorCode.ILLEGAL_CONFIRM_FRIEND;
			}
			if (result && _friendDatas.Count >= this.maxCount) {
				return ServerErrorCode.FRIEND_NUM_IS_MAX;
			}
		}
		var request = WebSocketRequest.CreateRequest(WebSocketModuleFriend, WebSocketActionConfirmFriend, WebConfirmFriendHandler);
		request.SetParams("friendId", JsonParse.SerializeObject(userIds));
		request.SetParams("agree", result ? 1 : 0);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// On decline the ids are parsed back from the JSON parameter and cleared from requests and
	/// pendings. On accept this handler removes nothing; SetCacheData does that when the id first
	/// appears under main.
	/// </summary>
	public void WebConfirmFriendHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var data = response.Data.ToDictionary();
			var changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

			var agree = DictionaryConvert.intValue<string, object> (request.Params, "agree");
			if (agree == 0) {
				var jsonStr = DictionaryConvert.stringValue<string, object> (request.Params, "friendId");
				var idTempList = JsonParse.DeserializeObject<List<object>> (jsonStr);
				foreach (var id in idTempList) {
					RemoveConfirmedFriend (id.ToString ());
				}
			}
			ReloadSummary();
		}
		NotificationCenter.Default.Post("ConfirmFriendResult", request, response);
	}

	// cancelRequest
	public ServerErrorCode WebCancelRequest(int userId)
	{
		var cacheData = GetPendingData(userId);
		if (cacheData == null) {
			return ServerErrorCode.CAN_NOT_FIND_THE_APPLY;
		}

		var request = WebSocketRequest.CreateRequest(WebSocketModuleFriend, WebSocketActionCancelRequest, WebCancelRequestHandler);
		request.SetParams("friendId", userId);
		request.RequestStart();
		return ServerErrorCode.NO_ERROR;
	}

	/// <summary>
	/// Unlike most handlers, this one checks changeObject for null before applying it, then removes
	/// and saves the pending entry.
	/// </summary>
	public void WebCancelRequestHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var data = response.Data.ToDictionary();
			var changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			if (changeObject != null) {
				ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			}

			var userId = DictionaryConvert.intValue<string, object>(request.Params, "friendId");
			RemoveDeletedPending(userId.ToString());
			SaveUserData();
		}
		NotificationCenter.Default.Post("CancelRequestResult", request, response);
	}

	// recommendFriend
	public void WebRecommendFriend()
	{
		if (_recommendDatas.Count > 0)
		{
			return;
		}

		var request = WebSocketRequest.CreateRequest(WebSocketModuleFriend, WebSocketActionRecommendFriend, WebRecommendFriendHandler);
		request.IndicatorType = ActivityIndicatorType.None;
		request.PopupType = ErrorPopupType.None;
		request.RequestStart();
	}
	public void WebRecommendFriendHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			var requestDataArray = response.Data.ToList();
			// The count is checked again because a second request can finish after the first has
			// already filled the dictionary; only the first non-null result is kept.
			if (requestDataArray != null && _recommendDatas.Count == 0)
			{
				_recommendDatas.Clear();
				foreach (var requestUserData in requestDataArray)
				{
					var requestDataDic = requestUserData.ToDictionary();
					var requestFriendData = new FriendData();
					requestFriendData.ReloadData(requestDataDic);
					_recommendDatas.Add(requestFriendData.userId.ToString(), requestFriendData);
				}
			}
			ReloadSummary();
		}
		NotificationCenter.Default.Post("RecommendFriendResult", request, response);
	}

	/// <summary>
	/// Handles a pushed add-friend event; summaries are refreshed only when a changeObject was
	/// included.
	/// </summary>
	public void AddFriendMessage(Dictionary<string, object> data)
	{
		var changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
		if (changeObject != null) {
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			ReloadSummary();
		}
	}

	/// <summary>
	/// The user is cleared from requests and pendings whether the request was accepted or declined;
	/// only an acceptance applies changeObject and refreshes summaries.
	/// </summary>
	public void ConfirmFriendMessage(Dictionary<string, object> data)
	{
		var result = data.boolValue("agree");
		var friendId = data.stringValue("friendId");
		RemoveConfirmedFriend (friendId);		
		if (result) {
			var changeObject = DictionaryConvert.dictionaryValue<string, object>(data, "changeObject");
			if (changeObject != null) {
				ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			}
			ReloadSummary();
		}
	}

	/// <summary>
	/// Pushed removal; unlike WebDeleteFriendHandler, this does not call SaveUserData.
	/// </summary>
	public void DeleteFriendMessage(Dictionary<string, object> data)
	{
		var friendId = data.stringValue("friendId");
		RemoveDeletedFriend(friendId);
	}

	/// <summary>
	/// The other user withdrew the request, so it is removed from "requests" rather than
	/// "pendings"; this is not saved here.
	/// </summary>
	public void CancelRequestMessage(Dictionary<string, object> data)
	{
		var friendId = data.stringValue("friendId");
		RemoveDeletedRequest(friendId);
	}

	/// <summary>
	/// Passes the pushed receiveLog list to the receive cache, so checkCanReceive and
	/// haveFriendShipPoint see the new donations.
	/// </summary>
	public void DonateRequestMessage(Dictionary<string, object> data){
		var dataObject = DictionaryConvert.listValue<string, object>(data, "receiveLog");
		_friendshipPointData.addReceiveCacheData (dataObject);
	}

	/// <summary>
	/// The friends string is always sent under the "facebookId" parameter, and the handler reads it
	/// back from there.
	/// </summary>
	public void WebFindMyFriends(string friends, string type){
		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionAddFbFriend, FindMyFriendsHandler);
		request.IndicatorType = ActivityIndicatorType.None;
		request.PopupType = ErrorPopupType.None;
		if (type == "facebookId") {
			request.SetParams ("facebookId", friends);
		} else {
			request.SetParams ("facebookId", friends);
		}
		request.RequestStart ();
	}
	/// <summary>
	/// The id string is read from the request parameters before the error check. On success,
	/// FacebookManager syncs only if the account is still keyed by "facebookId". No notification is
	/// posted.
	/// </summary>
	public void FindMyFriendsHandler(HTTPRequest request, HTTPMessage response){
		var friendIds = DictionaryConvert.stringValue<string, object> (request.Params, "facebookId");
		if (response.ErrorCode == ServerErrorCode.NO_ERROR) {
			var data = response.Data.ToDictionary ();
			var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
			if (DataHandler<UserDataHandler>.Instance.GameUserData.platformKey == "facebookId") {
				DataHandler<FacebookManager>.Instance.SyncFriendsHandler (friendIds);
			}
		}
	}

	/// <summary>
	/// Refuses a friend already donated to, then refuses when the donation limit is reached; only
	/// then is the request sent.
	/// </summary>
	public ServerErrorCode WebDonateFriendshipPoint(int friendId){
		if (!_friendshipPointData.checkCanDonate (friendId)) {
			return ServerErrorCode.FRIENDSHIP_POINT_IS_DONATE;
		}
		if (_friendshipPointData.checkIsMaxDonate ()) {
			return ServerErrorCode.FRIENDSHIP_POINT_DONATE_COUNT_LIMIT;
		}

		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionDonateFriendshipPoint, DonateFriendshipPointHandler);
		request.SetParams ("friendId", friendId);
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// The single id is wrapped in a List&lt;object&gt; because addDonateCacheData takes a list,
	/// the same shape DonateAllHandler passes.
	/// </summary>
	public void DonateFriendshipPointHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode == ServerErrorCode.NO_ERROR) {
			var data = response.Data.ToDictionary ();
			var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
			var friendId = DictionaryConvert.intValue<string, object> (request.Params, "friendId");
			List<object> friendIds = new List<object>();
			friendIds.Add(friendId);
			_friendshipPointData.addDonateCacheData (friendIds);
			NotificationCenter.Default.Post ("FriendshipPointLogReload");
			NotificationCenter.Default.Post ("FriendshipPointLogDonateResult", null, friendId);
			GameSoundManager.playSFX (CommonDefine.FriendshipSFX);
		}
	}

	/// <summary>
	/// Mirrors WebDonateFriendshipPoint with the receive checks and error codes.
	/// </summary>
	public ServerErrorCode WebReceiveFriendshipPoint(int friendId){
		if (!_friendshipPointData.checkCanReceive (friendId)) {
			return ServerErrorCode.FRIENDSHIP_POINT_IS_RECEIVE;
		}
		if (_friendshipPointData.checkIsMaxReceive ()) {
			return ServerErrorCode.FRIENDSHIP_POINT_RECEIVE_COUNT_LIMIT;
		}

		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionReceiveFriendshipPoint, ReceiveFriendshipPointHandler);
		request.SetParams ("friendId", friendId);
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// Removing the id from the receive cache makes checkCanReceive and haveFriendShipPoint drop
	/// it.
	/// </summary>
	public void ReceiveFriendshipPointHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode == ServerErrorCode.NO_ERROR) {
			var data = response.Data.ToDictionary ();
			var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
			var friendId = DictionaryConvert.intValue<string, object> (request.Params, "friendId");
			_friendshipPointData.removeReceiveCacheData (friendId);
			NotificationCenter.Default.Post ("FriendshipPointLogReload");
			NotificationCenter.Default.Post ("FriendshipPointLogReceiveResult", null, friendId);
		}
	}

	/// <summary>
	/// Every id must pass checkCanReceive, but the limit is checked once for the batch, not against
	/// the number of ids. An empty list passes and is sent.
	/// </summary>
	public ServerErrorCode WebReceiveAll(List<int> friendIds){
		foreach (var friendId in friendIds) {
			if (!_friendshipPointData.checkCanReceive (friendId)) {
				return ServerErrorCode.FRIENDSHIP_POINT_IS_RECEIVE;	
			}
		}
		if (_friendshipPointData.checkIsMaxReceive ()) {
			return ServerErrorCode.FRIENDSHIP_POINT_RECEIVE_COUNT_LIMIT;
		}

		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionReceiveAll, ReceiveAllHandler);
		request.SetParams ("friendId", JsonParse.SerializeObject (friendIds));
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// The ids are parsed back from the JSON request parameter. The ReceiveAll notification carries
	/// the parsed objects, while the cache removals use ToInt conversions.
	/// </summary>
	public void ReceiveAllHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
			return;
		}
		var data = response.Data.ToDictionary ();
		var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
		ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
		var jsonStr = DictionaryConvert.stringValue<string, object> (request.Params, "friendId");
		var idTempList = JsonParse.DeserializeObject<List<object>> (jsonStr);
		foreach (var id in idTempList) {
			_friendshipPointData.removeReceiveCacheData (id.ToInt ());
		}
		NotificationCenter.Default.Post ("ReceiveAll", null, idTempList);
	}

	/// <summary>
	/// Same shape as WebReceiveAll: per-id donate checks, then one limit check for the whole batch.
	/// </summary>
	public ServerErrorCode WebDonateAll(List<int> friendIds){
		foreach (var friendId in friendIds) {
			if (!_friendshipPointData.checkCanDonate (friendId)) {
				return ServerErrorCode.FRIENDSHIP_POINT_IS_DONATE;	
			}
		}
		if (_friendshipPointData.checkIsMaxDonate ()) {
			return ServerErrorCode.FRIENDSHIP_POINT_DONATE_COUNT_LIMIT;
		}

		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionDonateAll, DonateAllHandler);
		request.SetParams ("friendId", JsonParse.SerializeObject (friendIds));
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// Parsed ids are converted to int before caching so the cache gets the same element type as
	/// the single-donate path; the notification still sends the parsed objects.
	/// </summary>
	public void DonateAllHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
			return;
		}
		var data = response.Data.ToDictionary ();
		var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
		ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
		var jsonStr = DictionaryConvert.stringValue<string, object> (request.Params, "friendId");
		var idTempList = JsonParse.DeserializeObject<List<object>> (jsonStr);
		var idList = new List<object> ();
		foreach (var idTemp in idTempList) {
			idList.Add (idTemp.ToInt ());
		}
		_friendshipPointData.addDonateCacheData (idList);
		NotificationCenter.Default.Post ("DonateAll", null, idTempList);
		GameSoundManager.playSFX (CommonDefine.FriendshipSFX);
	}

	public ServerErrorCode WebInviteShareLink(){
		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionGetInviteShareLink, InviteShareLinkHandler);
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// The response data is passed on as a string via ToString, with no parsing; on error nothing
	/// is posted.
	/// </summary>
	public void InviteShareLinkHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
			return;
		}
		var shareLink = response.Data.ToString ();
		NotificationCenter.Default.Post ("GetInviteShareLink", null, shareLink);
	}

	public ServerErrorCode WebAddFriendByShareLink(string friendHashId){
		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionAddFriendByShareLink, AddFriendShareLinkHandler);
		request.SetParams ("friendHashId", friendHashId);
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// Each entry under "friendData" is read for its "id", and that user is cleared from requests
	/// and pendings. Friends themselves are not added here, and summaries are refreshed afterwards.
	/// </summary>
	public void AddFriendShareLinkHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
			return;
		}
		var data = response.Data.ToDictionary ();
		var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
		ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
		var addedFriendsDataDic = DictionaryConvert.dictionaryValue<string, object> (data, "friendData");
		foreach (var key in addedFriendsDataDic) {
			var userId = DictionaryConvert.intValue<string, object> (key.Value.ToDictionary (), "id");
			RemoveConfirmedFriend (userId.ToString());
		}
		ReloadSummary ();
		NotificationCenter.Default.Post ("AddFriendByShareLink");
	}

	public ServerErrorCode WebInviteFriendJoinAlliance(List<int> ids){
		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionInviteFriendJoinAlliance, InviteFriendJoinAllianceHandler);
		request.SetParams ("friendId", JsonParse.SerializeObject (ids));
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// Leaves _inviteJoinAllianceDatas unchanged; that list is only rebuilt in OnLoadUserData and
	/// SetCacheData.
	/// </summary>
	public void InviteFriendJoinAllianceHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
			return;
		}
		var data = response.Data.ToDictionary ();
		var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
		ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
		NotificationCenter.Default.Post ("InviteFriendJoinAlliance");
	}

	public ServerErrorCode WebUpdateNewFriendStatus(){
		var request = WebSocketRequest.CreateRequest (WebSocketModuleFriend, WebSocketActionUpdateNewFriendStatus, UpdateNewFriendStatusHandler);
		request.RequestStart ();
		return ServerErrorCode.NO_ERROR;
	}
	/// <summary>
	/// Applies changeObject only; hasNewFriendRequest keeps its loaded value.
	/// </summary>
	public void UpdateNewFriendStatusHandler(HTTPRequest request, HTTPMessage response){
		if (response.ErrorCode != ServerErrorCode.NO_ERROR) {
			return;
		}
		var data = response.Data.ToDictionary ();
		var changeObject = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
		ConfigHandler<ModuleManager>.Instance.SetObjects (changeObject);
	}

}
