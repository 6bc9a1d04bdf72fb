/*
 * Simulated provider for exercising the ad flow without an SDK. A request succeeds after 3 seconds
 * on a FairyGUI timer. A shown ad ends after 10 seconds, always with a reward, and then triggers a
 * new request.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public class AdTestModelData : AdModelData
{
	public AdTestModelData()
	{
	}

	public override void OnDestroy()
	{
		// Cancels the one-shot timers that RequestVideoAd and ShowVideoAd may leave pending.
		Timers.inst.Remove(RequestVideoAdResultSuccess);
		Timers.inst.Remove(PlayAdFinished);
	}

	public override void InitData()
	{
		base.InitData();
	}

	public override void ScheduleRequestVideoAd(float delay = 0.0f)
	{
		if (this.status == AdsStatus.Request)
		{
			return;
		}

		Timers.inst.Remove(RequestVideoAd);
		if (FloatConvert.isZero(delay))
		{
			RequestVideoAd(null);
		}
		else
		{
			Timers.inst.Add(delay, 1, RequestVideoAd);
		}
	}

	public override void RequestVideoAd(object param)
	{
		base.RequestVideoAd(param);
		Timers.inst.Add(3f, 1, RequestVideoAdResultSuccess);
	}

	public override bool ShowVideoAd()
	{
		// Only a successful request can be shown, and status stays Success afterwards.
		if (this.status != AdsStatus.Success)
		{
			return false;
		}

		Timers.inst.Add(10f, 1, PlayAdFinished);
		GameSoundManager.pauseMusic();
		playStatus = AdsPlayStatus.Show;
		return true;
	}

	public void PlayAdFinished(object param = null)
	{
		var finishedWithReward = true;
		PlayAdWithRewarded(finishedWithReward);
		ScheduleRequestVideoAd();
	}

	public override void RequestVideoAdResultSuccess(object param = null)
	{
		base.RequestVideoAdResultSuccess(param);
	}
}
