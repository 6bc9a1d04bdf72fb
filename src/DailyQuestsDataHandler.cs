/*
 * Keeps the player's daily quest list in step with a protobuf config table and with server user
 * data, and sends reward claims over the WebSocket. Config parsing fills ConfigRoot.
 * OnLoadUserData then builds one entry per unlocked quest and overlays the saved progress from
 * userData "main". The pass-zero-time notification registered in OnInit resets the refresh times
 * and rebuilds the list from config alone. SetCacheData merges server pushes into userData, saves,
 * rebuilds and posts DataReload, while a bit flag in _webStatus keeps only one reward request in
 * flight at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;

public sealed class DailyQuestsDataHandler : DataHandler<DailyQuestsDataHandler>
{
	// WebSocket
	public const string WebSocketModuleDailyQuests        = "DailyQuests";
	public const string WebSocketActionGetReward          = "getReward";

	public int RefreshTime { get; private set; }
	/// <summary>
	/// Time left until NextRefreshTime by the NTP clock, clamped at zero. With NextRefreshTime 1000
	/// and time 940 it gives 60; with time 1010 it gives 0.
	/// </summary>
	public int RemainingTime { get { return Mathf.Max(0, NextRefreshTime - NTPManger.Instance.time); } }

	public DailyQuestsConfigRoot ConfigRoot;

	/// <summary>
	/// Quest entries keyed by config id. _list holds the same entries sorted by Config.Order, and
	/// each rebuild replaces _list rather than changing it in place.
	/// </summary>
	private Dictionary<int, DailyQuestsData> _dataList = new Dictionary<int, DailyQuestsData>();
	private List<DailyQuestsData> _list = new List<DailyQuestsData>();
	/// <summary>
	/// Bit set of DailyQuestsWebStatus flags for requests now in flight.
	/// </summary>
	private DailyQuestsWebStatus _webStatus;
	public int NextRefreshTime;

	~DailyQuestsDataHandler()
	{
		// Drops the registration made in OnInit so the notification center stops calling back into
		// this instance.
		NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this, null);
	}

	protected override void OnInit()
	{
		_configRelativeURL = "dailyQuests.bytes";
		_tableName = "dailyQuests";
		isProtobuf = true;

		// Ties the daily reset to the pass-zero-time broadcast; the callback ignores the message
		// payload.
		NotificationCenter.Default.Register("PassZeroTimeNotification", this, (msg) =>
			{
				PassZeroTimeEvent();
			}
		);
	}

	public override void CleanCacheData()
	{
		_dataList.Clear();
		RefreshTime = 0;
	}

	public override void ChangeLanguage()
	{
		base.ChangeLanguage();
		foreach (KeyValuePair<int, DailyQuestsConfig> pair in ConfigRoot.Config)
		{
			pair.Value.ChangeLanguage();
		}
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);

		ConfigRoot = DailyQuestsConfigRoot.Parser.ParseFrom(textAsset.bytes);
	}

	protected override void OnLoadUserData()
	{
		base.OnLoadUserData();

		UpdateDailyQuestsDataList();

		UpdateUserData();
	}

	/// <summary>
	/// Moves both refresh times to the NTP zero timestamp and records it in userData. It then
	/// rebuilds the entries fresh from config, so no saved progress is overlaid before listeners
	/// hear PassZeroTime.
	/// </summary>
	private void PassZeroTimeEvent()
	{
		RefreshTime = NTPManger.Instance.ZeroTimeStamp;
		_userData["refreshTime"] = RefreshTime;
		NextRefreshTime = NTPManger.Instance.ZeroTimeStamp;
		UpdateDailyQuestsDataList();

		NotificationCenter.Default.Post(DailyQuestsNotification.PassZeroTime);
	}

	//新活动任务更新数据，需要手动添加新数据
	private void UpdateDailyQuestsDataList()
	{
		// Clearing first drops every entry, including ones UpdateUserData added for locked ids, so
		// only unlocked configs remain.
		_dataList.Clear();
		foreach (KeyValuePair<int, DailyQuestsConfig> pair in ConfigRoot.Config)
		{
			Common.Log("UpdateDailyQuestsDataList id " + pair.Value.Id + " isUnlock " + pair.Value.IsUnlock);
			if (pair.Value.IsUnlock)
			{
				DailyQuestsData data = new DailyQuestsData();
				data.InitData(pair.Value);
				_dataList[pair.Value.Id] = data;
			}
		}
		_list = DictionaryConvert.getValuesList<int, DailyQuestsData>(_dataList);

		// Sorting by Config.Order gives the display order: orders 3, 1, 2 come out as 1, 2, 3.
		_list.Sort(
			(x, y) =>
			{
				return x.Config.Order.CompareTo(y.Config.Order);
			}
		);
	}

	/// <summary>
	/// Returns the shared sorted list itself, so a caller holding it keeps the old list after the
	/// next rebuild.
	/// </summary>
	public List<DailyQuestsData> GetDailyQuestsDataList()
	{
		return _list;
	}

	public DailyQuestsData GetCompleteAllDailyQuestsData()
	{
		List<DailyQuestsData> list = GetDailyQuestsDataList();
		// Null when the complete-all quest is not in the list, for example when its config is
		// locked.
		return list.Find(x => x.Id == DailyQuestsIds.DailyQuestsIdCompleteAll);
	}

	public List<DailyQuestsData> GetOtherDailyQuestsDataList()
	{
		List<DailyQuestsData> list = GetDailyQuestsDataList();
		// FindAll returns a new list, so sorting it leaves _list untouched.
		List<DailyQuestsData> otherList = list.FindAll(x => x.Id != DailyQuestsIds.DailyQuestsIdCompleteAll);

		otherList.Sort(
			(x, y) =>
			{
				return x.Config.Order.CompareTo(y.Config.Order);
			}
		);

		return otherList;
	}

	/// <summary>
	/// Overlays saved progress on the entries built by UpdateDailyQuestsDataList, which must run
	/// first or every id takes the config lookup path. A saved id whose quest is locked still gets
	/// an entry when its config exists. Ids with no config are logged and skipped. The dictionary
	/// is not cleared here, so entries merge.
	/// </summary>
	private void UpdateUserData()
	{
		RefreshTime = DictionaryConvert.intValue<string, object>(_userData, "refreshTime", 0);
		// NextRefreshTime comes from the NTP clock, not from the saved refreshTime.
		NextRefreshTime = NTPManger.Instance.ZeroTimeStamp;

		Dictionary<string, object> main = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
		foreach (KeyValuePair<string, object> kvp in main)
		{
			Dictionary<string, object> dict = ObjectConvert.toDictionary(kvp.Value);
			int id = DictionaryConvert.intValue<string, object>(dict, "id", 0);
			DailyQuestsData data = DictionaryConvert.objectValue<int, DailyQuestsData>(_dataList, id);
			if (data == null)
			{
				DailyQuestsConfig config = GetCacheConfig(id);
				if (config != null)
				{
					data = new DailyQuestsData();
					data.InitData(config);
					_dataList[config.Id] = data;
				}
				else
				{
					Debug.LogError("配置id " + id + " 不存在");
					continue;
				}
			}
			data.ReloadData(dict);
		}

		_list = DictionaryConvert.getValuesList<int, DailyQuestsData>(_dataList);
		_list.Sort(
			(x, y) =>
			{
				return x.Config.Order.CompareTo(y.Config.Order);
			}
		);
	}

	public bool HadCanClaim()
	{
		foreach (DailyQuestsData data in _list)
		{
			// A quest counts as claimable when it is complete and not yet claimed; the first such
			// quest ends the scan.
			if (!data.Claim && data.Complete)
			{
				return true;
			}
		}

		return false;
	}

	public override void SetCacheData(object userData)
	{
		Dictionary<string, object> dict = ObjectConvert.toDictionary(userData);
		// An empty push is ignored, with nothing saved or posted.
		if(true == DictionaryConvert.isEmpty(dict))
		{
			return;
		}

		Dictionary<string, object> main = DictionaryConvert.dictionaryValue<string, object>(dict, "main");
		// When "main" is empty, the push's refreshTime is not applied either; only an error is
		// logged.
		if (!DictionaryConvert.isEmpty(main))
		{
			Dictionary<string, object> userDataMain = DictionaryConvert.dictionaryValue<string, object>(_userData, "main");
			foreach (KeyValuePair<string, object> kvp in main)
			{
				string key = kvp.Key;
				Dictionary<string, object> dict2 = ObjectConvert.toDictionary(kvp.Value);
				Dictionary<string, object> userDataMain2 = DictionaryConvert.dictionaryValue<string, object>(userDataMain, key);
				// A quest not yet in userData is stored whole; an existing one has the pushed
				// fields merged into its dictionary.
				if (DictionaryConvert.isEmpty(userDataMain2))
				{
					userDataMain[key] = dict2;
				}
				else
				{
					DictionaryConvert.addEntriesFromDictionary<string, object>(userDataMain2, dict2);
				}
			}

			if (dict.ContainsKey("refreshTime"))
			{
				_userData["refreshTime"] = DictionaryConvert.objectValue<string, object>(dict, "refreshTime");
			}
			// The merged userData is saved and then re-read into entries, and only after that is
			// DataReload posted, so listeners see the new state.
			SaveUserData();

			UpdateUserData();
			NotificationCenter.Default.Post(DailyQuestsNotification.DataReload);
		}
		else
		{
			Debug.LogError("每日任务没有数据！");
		}
	}

	public DailyQuestsConfig GetCacheConfig(int id)
	{
		return MapFieldConvert.objectValue<int, DailyQuestsConfig>(ConfigRoot.Config, id);
	}

	public void addWebStatus(DailyQuestsWebStatus webStatus)
	{
		_webStatus |= webStatus;
	}

	public void removeWebStatus(DailyQuestsWebStatus webStatus)
	{
		_webStatus &= ~webStatus;
	}

	public bool checkWebStatus(DailyQuestsWebStatus webStatus)
	{
		return (_webStatus & webStatus) != 0;
	}

	public void GetReward(int questId)
	{
		// While a claim is in flight this call does nothing, so repeated taps send one request.
		if (checkWebStatus(DailyQuestsWebStatus.DailyQuestsGetReward))
		{
			return;
		}
		addWebStatus(DailyQuestsWebStatus.DailyQuestsGetReward);
		WebGetReward(questId);
	}

	private void WebGetReward(int questId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleDailyQuests, WebSocketActionGetReward, WebGetRewardHandler);
		request.SetParams("dailyQuestsId", questId);
		request.RequestStart();
	}

	void WebGetRewardHandler(HTTPRequest request, HTTPMessage response)
	{
		// The flag is cleared before the error check, so a failed claim also allows the next one.
		removeWebStatus(DailyQuestsWebStatus.DailyQuestsGetReward);

		if (response.ErrorCode == ServerErrorCode.NO_ERROR)
		{
			Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data);

			Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject");
			// Changed objects and redis data go to ModuleManager; this handler updates no quest
			// entry itself. The result is posted either way.
			ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
			Dictionary<string, object> redisData = DictionaryConvert.dictionaryValue<string, object>(dict, "redisData");
			ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
		}
		NotificationCenter.Default.Post(DailyQuestsNotification.GetRewardResult, request, response);
	}
}
