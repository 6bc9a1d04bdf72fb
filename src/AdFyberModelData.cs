/*
 * Connects the Fyber SDK to the shared AdModelData flow for rewarded video. InitData runs from the
 * base constructor; it subscribes to the FyberCallback events and starts the SDK. RequestVideoAd
 * asks for an ad, and the availability and failure callbacks pass the outcome through
 * RequestVideoAdResult into the base success or retry logic. A received ad is held until
 * ShowVideoAd starts it. OnAdFinished then turns the SDK result into playStatus, reports the
 * reward and schedules the next request.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using FyberPlugin;
using GameLib.NotificationCenter;

public class AdFyberModelData : AdModelData
{
	/// <summary>
	/// Holds the ad delivered by the last successful request; null means nothing is ready.
	/// ShowVideoAd clears it after starting it, so each received ad is started only once.
	/// </summary>
	private FyberPlugin.Ad _rewardedVideoAd;

	public AdFyberModelData()
	{
	}

	public override void OnDestroy()
	{
		FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;
		FyberCallback.AdAvailable -= OnAdAvailable;
		FyberCallback.AdNotAvailable -= OnAdNotAvailable;
		FyberCallback.RequestFail -= OnRequestFail;
		FyberCallback.AdStarted -= OnAdStarted;
		FyberCallback.AdFinished -= OnAdFinished;
		// Wraps RequestVideoAd in a TimerCallback so that a retry queued by ScheduleRequestVideoAd
		// is cancelled as well.
		Timers.inst.Remove(new TimerCallback(RequestVideoAd));
	}

	public override void InitData()
	{
		base.InitData();
		string appId = string.Empty;
		string securityToken = string.Empty;

		appId = "YOUR_FYBER_APP_ID";
		securityToken = "YOUR_FYBER_SECURITY_TOKEN";
		// Register callbacks to retrieve ads availability and response
		FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
		FyberCallback.AdAvailable += OnAdAvailable;
		FyberCallback.AdNotAvailable += OnAdNotAvailable;
		FyberCallback.RequestFail += OnRequestFail;
		FyberCallback.AdStarted += OnAdStarted;
		FyberCallback.AdFinished += OnAdFinished;

		Fyber.With(appId)
		.WithSecurityToken(securityToken)
		.Start();
		_rewardedVideoAd = null;
	}

	private void OnNativeExceptionReceivedFromSDK(string message)
	{
		Debug.LogWarning(message);
	}

	private void OnAdAvailable(FyberPlugin.Ad ad)
	{
		Debug.Log("广告拉取成功 OnAdAvailable");
		switch (ad.AdFormat)
		{
			case AdFormat.REWARDED_VIDEO:
				{
					RequestVideoAdResult(ad);
					break;
				}
		}
	}

	private void OnAdNotAvailable(AdFormat adFormat)
	{
		Debug.LogWarning("广告拉取失败 OnAdNotAvailable");
		switch (adFormat)
		{
			case AdFormat.REWARDED_VIDEO:
				{
					RequestVideoAdResult(null);
					break;
				}
		}
	}

	/// <summary>
	/// Treats every request error as an empty result, whatever the format, which starts the base
	/// retry countdown.
	/// </summary>
	private void OnRequestFail(RequestError error)
	{
		Debug.LogWarning("广告拉取失败 OnRequestError: " + error.Description);
		RequestVideoAdResult(null);
	}

	private void OnAdStarted(FyberPlugin.Ad ad)
	{
		switch (ad.AdFormat)
		{
			case AdFormat.REWARDED_VIDEO:
				{
					Debug.Log("广告开始播放");
					break;
				}
		}
	}

	private void OnAdFinished(AdResult result)
	{
		var finishedWithReward = false;
		switch (result.AdFormat)
		{
			case AdFormat.REWARDED_VIDEO:
				{
					Debug.Log("广告播放完成 rewarded video closed with result: " + result.Status + "and message: " + result.Message);
					// Only an OK status together with the CLOSE_FINISHED message earns the reward.
					// Any other format leaves finishedWithReward false.
					finishedWithReward = result.Status == AdStatus.OK && result.Message == "CLOSE_FINISHED";
					// User closed ad early: ignore reward in that case
					if (result.Message == "CLOSE_ABORTED")
					{
						UserClosedEarly();
					}
					break;
				}
		}
		if (finishedWithReward)
		{
			playStatus = AdsPlayStatus.Rewarded;
		}
		else
		{
			// Keeps the ClosedEarly status set by UserClosedEarly for an aborted ad instead of
			// overwriting it with Rejected.
			if (playStatus != AdsPlayStatus.ClosedEarly)
				playStatus = AdsPlayStatus.Rejected;
		}
		PlayAdWithRewarded(finishedWithReward);
		// A zero delay requests the next ad at once, unless a request is already in flight.
		ScheduleRequestVideoAd();
	}

	public void RequestVideoAdResult(FyberPlugin.Ad ad)
	{
		_rewardedVideoAd = ad;
		if (_rewardedVideoAd == null)
			RequestVideoAdResultFailed();
		else
			RequestVideoAdResultSuccess();
	}

	public override void RequestVideoAd(object param)
	{
		base.RequestVideoAd(param);
		// Because the user is not notified on completion, the answer arrives only through
		// OnAdAvailable, OnAdNotAvailable or OnRequestFail.
		RewardedVideoRequester requester = RewardedVideoRequester.Create()
		.NotifyUserOnCompletion(false);
		// Request
		requester.Request();
	}

	public override bool ShowVideoAd()
	{
		if (_rewardedVideoAd == null)
		{
			return false;
		}
		Debug.Log("广告开始播放");
		_rewardedVideoAd.Start();
		GameSoundManager.pauseMusic();
		_rewardedVideoAd = null;
		playStatus = AdsPlayStatus.Show;
		return true;
	}
}
