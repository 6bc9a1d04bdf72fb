/*
 * Base state machine shared by the ad providers: status tracks the request cycle and playStatus
 * tracks the last playback. Subclasses override RequestVideoAd and ShowVideoAd. They report back
 * through RequestVideoAdResultSuccess or RequestVideoAdResultFailed, which post RequestAdResult
 * and drive the timed retries.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public class AdModelData
{
	protected int _currentRetryCount;
	protected int _retryCount = 3;
	/// <summary>
	/// Retry step in seconds: retry n waits n × 30, so the three default retries wait 30, 60 and 90
	/// seconds.
	/// </summary>
	protected float _delay = 30f;
	public float Delay;
	public AdsStatus status
	{
		get;
		protected set;
	}

	public AdsPlayStatus playStatus
	{
		get;
		protected set;
	}

	public bool HasVideoAd
	{
		get
		{
			return status == AdsStatus.Success;
		}
	}

	public bool ClosedVideoAd
	{
		get
		{
			// Becomes true as soon as the third consecutive failure sets _currentRetryCount to 3,
			// even while that last retry is still pending.
			return this.status == AdsStatus.Failed && _currentRetryCount >= _retryCount;
		}
	}

	public OnPlayAdResultDelegate OnPlayAdResult;

	public AdModelData()
	{
		// InitData is virtual, so a subclass override runs here, before that subclass's own
		// constructor body.
		this.InitData();
	}

	~AdModelData()
	{
		// Subclass cleanup in OnDestroy also runs when the object is finalized.
		this.OnDestroy();
	}

	public virtual void OnDestroy()
	{
	}

	public virtual void InitData()
	{
		status = AdsStatus.Init;
	}

	public virtual void HandlerEvent(string ev)
	{
	}

	public virtual bool ShowVideoAd()
	{
		return false;
	}

	public virtual void UserClosedEarly()
	{
		Debug.Log("广告中途退出");
		playStatus = AdsPlayStatus.ClosedEarly;
		GameLib.NotificationCenter.NotificationCenter.Default.Post(AdsNotification.PlayAdOut, null, null);
	}

	public virtual void PlayAdWithRewarded(bool rewarded)
	{
		GameSoundManager.resumeMusic();
		GameLib.NotificationCenter.NotificationCenter.Default.Post(AdsNotification.PlayAdResult, null, rewarded);
		GameSoundManager.playSFX(CommonDefine.TimeSavingSuccessSFX);
		if (OnPlayAdResult != null)
		{
			OnPlayAdResult(rewarded);
			// Cleared after one call, so a handler fires for a single playback unless it is
			// reassigned.
			OnPlayAdResult = null;
		}
	}

	public virtual void RequestVideoAdResultSuccess(object param = null)
	{
		_currentRetryCount = 0;
		status = AdsStatus.Success;
		GameLib.NotificationCenter.NotificationCenter.Default.Post(AdsNotification.RequestAdResult, null, null);
		Debug.Log("广告申请成功 RequestVideoAdResultSuccess");
	}

	public virtual void RequestVideoAdResultFailed(object param = null)
	{
		// Status must become Failed before ScheduleRequestVideoAd runs; otherwise that method's
		// Request guard would drop the retry.
		status = AdsStatus.Failed;
		if (_retryCount > _currentRetryCount)
		{
			_currentRetryCount++;
			ScheduleRequestVideoAd(_currentRetryCount * _delay);
		}
		GameLib.NotificationCenter.NotificationCenter.Default.Post(AdsNotification.RequestAdResult, null, null);
		Debug.Log("广告申请失败 RequestVideoAdResultFailed");
	}

	public virtual void ScheduleRequestVideoAd(float delay = 0.0f)
	{
		if (this.status == AdsStatus.Request)
		{
			return;
		}

		// Removes any pending request first, so at most one timed request is queued.
		Timers.inst.Remove(RequestVideoAd);
		if (FloatConvert.isZero(delay))
		{
			RequestVideoAd(null);
		}
		else
		{
			// With FairyGUI Timers, a repeat count of 1 fires the callback once after delay
			// seconds.
			Timers.inst.Add(delay, 1, RequestVideoAd);
		}
	}

	public virtual void RequestVideoAd(object param)
	{
		Debug.Log("请求广告");
		this.status = AdsStatus.Request;
	}

	public virtual void onPause()
	{
	}

	public virtual void onResume()
	{
	}
}
