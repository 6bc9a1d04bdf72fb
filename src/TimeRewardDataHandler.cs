using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

/// <summary>
/// The timed reward that flies over the home screen: entries of "timeReward.json" drawn by weight
/// once the player has logged in, and the request that claims one.
/// </summary>
public class TimeRewardDataHandler : DataHandler<TimeRewardDataHandler>
{
	public const string WebSocketModuleTimeReward = "TimeReward";
	public const string WebSocketActionGetReward = "getReward";
	public const string GetRewardNotification = "TimeRewardGetRewardNotification";

	private Dictionary<int, TimeRewardData> _rewardDatas;
	private int _loginTime;

	/// <summary>
	/// Seconds the home screen waits before it asks for the next reward; 0 means its own default.
	/// </summary>
	public float TimeRewardDelay { get; set; }

	protected override void OnInit()
	{
		_configRelativeURL = "timeReward.json";
		_rewardDatas = new Dictionary<int, TimeRewardData>();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		_rewardDatas.Clear();
		Dictionary<string, object> config = DictionaryConvert.dictionaryValue(_config, "config");
		if (config == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> kvp in config)
		{
			TimeRewardData data = new TimeRewardData();
			data.ReloadData(ObjectConvert.toDictionary(kvp.Value));
			_rewardDatas[ObjectConvert.toInt(kvp.Key)] = data;
		}
	}

	/// <summary>
	/// Called when a login ends; rewards are drawn only after it.
	/// </summary>
	public void SetLoginTime()
	{
		_loginTime = NTPManger.Instance.time;
	}

	/// <summary>
	/// Draws the next reward by weight; null before the first login or with an empty table.
	/// </summary>
	public TimeRewardData DoPlayReward()
	{
		if (_loginTime == 0 || _rewardDatas.Count == 0)
		{
			return null;
		}
		Dictionary<int, int> weights = new Dictionary<int, int>();
		foreach (KeyValuePair<int, TimeRewardData> kvp in _rewardDatas)
		{
			weights[kvp.Key] = kvp.Value.Weight;
		}
		int id = Common.CountWeight(weights);
		return DictionaryConvert.objectValue<int, TimeRewardData>(_rewardDatas, id);
	}

	public void WebRewardGetReward(int rewardId)
	{
		WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleTimeReward, WebSocketActionGetReward, WebRewardGetRewardHandler);
		request.SetParams("rewardId", rewardId);
		request.RequestStart();
	}

	/// <summary>
	/// On success the changed objects are applied and the claimed reward id is posted.
	/// </summary>
	private void WebRewardGetRewardHandler(HTTPRequest request, HTTPMessage response)
	{
		if (response.ErrorCode != ServerErrorCode.NO_ERROR)
		{
			return;
		}
		Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
		Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, ServerKey.ChangeObject);
		ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
		int rewardId = request.Params.intValue("rewardId");
		NotificationCenter.Default.Post(GetRewardNotification, request, rewardId);
	}
}
