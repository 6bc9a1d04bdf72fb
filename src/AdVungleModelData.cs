/*
 * Provider built on AdModelData that waits for its own initialization. onInitializeEvent sets
 * _isInitData and schedules a request after Delay, which is why AdsManager.ScheduleRequestVideoAd
 * skips the Vungle key. RequestVideoAd is overridden without calling the base.
 */
using FairyGUI;
using UnityEngine;

public class AdVungleModelData : AdModelData
{
	private bool _isInitData;
	private string gameId = "YOUR_VUNGLE_APP_ID";
	private string _placementId = "YOUR_VUNGLE_PLACEMENT_ID";

	public AdVungleModelData()
	{
	}

	public override void OnDestroy()
	{
	}

	public override void InitData()
	{
		base.InitData();
	}

	// Vungle Start Ad
	private void onAdStartedEvent(string placementID)
	{
		Debug.Log("Ad " + placementID + " is starting!  Pause your game  animation or sound here.");
	}

	// Vungle Ad Playable
	private void adPlayableEvent(string placementID, bool playable)
	{
	}

	private void onInitializeEvent()
	{
		Debug.Log("Vungle SDK initialized");
		_isInitData = true;
		this.ScheduleRequestVideoAd(Delay);
	}

	public override bool ShowVideoAd()
	{
		return true;
	}

	public override void RequestVideoAd(object param)
	{
	}
}
