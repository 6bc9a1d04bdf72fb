/*
 * Singleton that owns one AdModelData per provider key and picks which one serves the game. OnInit
 * builds the Test and Fyber models, sets the current type through WeightCount and requests ads
 * from all of them at once. HasVideoAd and ShowVideoAd consult the current type first, then fall
 * back to any other non-Test provider that has an ad.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

public class AdsManager : SingletonData<AdsManager>
{
	/// <summary>
	/// Only keys listed here get a model in OnInit, so the AppLovin and Vungle lookups below have
	/// no entry in _ads.
	/// </summary>
	public static string[] AdsKeys = new string[] { AdvertisersName.Test, AdvertisersName.Fyber };
	private Dictionary<string, AdModelData> _ads;
	private string _type = AdvertisersName.Fyber;

	public bool HasVideoAd
	{
		get
		{
			bool isHas = false;
			AdModelData adData = GetCacheData(_type);
			if (adData != null)
			{
				isHas = adData.HasVideoAd;
			}
			// 当前的不可以，换一个
			if (!isHas)
			{
				Debug.Log("原来的 " + _type + " 不能看 重新选择");
				// This getter can change _type: it switches to the first non-Test provider that
				// has an ad, in dictionary enumeration order.
				foreach (var item in _ads)
				{
					// 如果 只有黑屏了 就从新切换 
					if (item.Key != AdvertisersName.Test && item.Value.HasVideoAd) 
					{
						_type = item.Key;
						isHas = item.Value.HasVideoAd;
						Debug.Log("重新选择 " + _type);
						break;
					}
				}
			}
			return isHas;
		}
	}

	public bool ClosedVideoAd
	{
		get
		{
			bool isHas = false;
			AdModelData adData = GetCacheData(_type);
			if (adData != null)
			{
				isHas = adData.ClosedVideoAd;
			}
			return isHas;
		}
	}

	protected override void OnInit()
	{
		float delay = 0f;
		_ads = new Dictionary<string, AdModelData>();
		foreach (var adsKey in AdsKeys)
		{
			AdModelData item = null;
			if (adsKey == AdvertisersName.Fyber)
			{
				item = new AdFyberModelData();
			}
			else if (adsKey == AdvertisersName.Test)
			{
				item = new AdTestModelData();
			}
			if (item != null)
			{
				// 一个加载失败换一个
				item.OnPlayAdResult = ReloadAds;
				// delay is 0, so every model gets Delay 0 and the first requests start
				// immediately.
				item.Delay = delay;
				_ads[adsKey] = item;
			}
		}
		WeightCount();
		this.ScheduleRequestVideoAd(delay);
	}

	public void WeightCount()
	{
		_type = AdvertisersName.Fyber; // 暂时就一款 广告 SDK
		Debug.Log("Ad WeightCount type " + _type);
	}

	public AdModelData GetCacheData(string type)
	{
		return _ads.objectValue(type);
	}

	public void ScheduleRequestVideoAd(float delay = 0)
	{
		foreach (var pair in _ads)
		{
			if (pair.Key != AdvertisersName.Vungle)// 这个广告 比较特殊，得先 停一段时间等他加载完成 , 在Vungle里面自己调用的 
				pair.Value.ScheduleRequestVideoAd(delay);
		}
	}

	public void onAppLovinEventReceived(string ev)
	{
		Debug.LogWarning("onAppLovinEventReceived " + ev);
		AdModelData data = GetCacheData(AdvertisersName.AppLovin);
		if (data != null)
			data.HandlerEvent(ev);
	}

	public bool ShowVideoAd()
	{
		if (!HasVideoAd)
		{
			return false;
		}

		Debug.Log("ShowVideoAd type " + _type);
		var played = false;
		AdModelData data = GetCacheData(_type);
		if (data != null)
		{
			played = data.ShowVideoAd();
		}
		Debug.Log("ShowVideoAd played " + played);
		// A failed show resets the type and asks every provider for a new ad at once.
		if (!played)
		{
			WeightCount();
			ScheduleRequestVideoAd();
		}
		return played;
	}

	private void ReloadAds(bool rewarded)
	{
		Debug.Log("重新选取广告");
		WeightCount();
	}

	public void onPause()
	{
		AdModelData data = GetCacheData(AdvertisersName.Vungle);
		if (data != null)
			data.onPause();
	}

	public void onResume()
	{
		AdModelData data = GetCacheData(AdvertisersName.Vungle);
		if (data != null)
			data.onResume();
	}
}
