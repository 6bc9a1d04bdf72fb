/*
 * Provider built on AdModelData whose request only sets status to Request and then calls
 * UpdateSattaus. Its ShowVideoAd returns true without checking status.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public class AdUnityModelData : AdModelData
{
	private string gameId = "YOUR_UNITY_ADS_GAME_ID";
	private string _placementId = "rewardedVideo";

	public AdUnityModelData()
	{
	}

	public override void OnDestroy()
	{
		Timers.inst.Remove(UpdateSattaus);
	}

	public override void InitData()
	{
		base.InitData();
	}

	private void UpdateSattaus(object param = null)
	{
	}

	public override bool ShowVideoAd()
	{
		return true;
	}

	public override void RequestVideoAd(object param)
	{
		base.RequestVideoAd(param);
		UpdateSattaus();
	}
}
