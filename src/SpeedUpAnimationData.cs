/*
 * Tracks the speed-up rate for one ore and posts notifications whenever the rate or its display
 * value changes. Init must run first: it caches the prop with Id 6, builds one
 * SpeedUpMantoRateData per manto producing this ore, and subscribes to foreman, upgrade and prop
 * events. Those handlers refresh the affected manto entries and call ReloadRate. ReloadRate adds
 * up the active props and, while the Id 6 prop is in effect, adds the average of the manto rates.
 * Dispose removes the same seven subscriptions that Init adds.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using GameHTTP;
using UnityEngine;

public class SpeedUpAnimationData
{
	/// <summary>
	/// Filters props and mantos and is sent as the payload of both change notifications, so set it
	/// before calling Init.
	/// </summary>
	public int oreId;
	
	/// <summary>
	/// Keyed by manto id and holds only mantos whose productOreData.id equals oreId; it stays null
	/// until Init runs.
	/// </summary>
	private Dictionary<int, SpeedUpMantoRateData> _mantoRateDatas;

	public SpeedUpPropsData CowboyPropData { get; private set; }

	private int _speedRate;

	public int SpeedRate
	{
		get
		{
			return _speedRate;
		}
		set
		{
			// Setting the same value again is ignored, so listeners only hear about real changes.
			if (_speedRate == value)
			{
				return;
			}
			_speedRate = value;
			// 加速改变通知
			NotificationCenter.Default.Post(NotificationName.SpeedUpRateChangedNotification, oreId);
		}
	}

	private int _showSpeedRate;

	public int ShowSpeedRate
	{
		get
		{
			return _showSpeedRate;
		}
		set
		{
			if (_showSpeedRate == value)
			{
				return;
			}
			_showSpeedRate = value;
			// 显示加速改变通知
			NotificationCenter.Default.Post(NotificationName.ShowSpeedUpRateChangedNotification, oreId);
		}
	}
	
	public SpeedUpAnimationData()
	{
	}

	private int _basicSpeedRate = 0;

	/// <summary>
	/// Starts at 1 and adds Config.Rate for each prop that targets all ores (TargetOreId 0) or this
	/// ore and passes IsEffectInTime; for example, active rates 2 and 3 give 1 + 2 + 3 = 6.
	/// </summary>
	private int BasicSpeedRate
	{
		get
		{
			int now = NTPManger.Instance.time;
			int rate = 1;

			var list = DataHandler<SpeedUpPropsDataHandler>.Instance.GetDataList();
			foreach (var speedUpPropsData in list)
			{
				// 跳过自由人
				if (speedUpPropsData.Id == 6)
				{
					continue;
				}

				// 检查特定加速
				if (speedUpPropsData.Config.TargetOreId != 0
					&& speedUpPropsData.Config.TargetOreId != oreId)
				{
					continue;
				}
				
				// Uses the prop's own time check, whereas the display total below uses a raw
				// StartTime/EndTime window with both ends included.
				if (speedUpPropsData.IsEffectInTime(now))
				{
					rate += speedUpPropsData.Config.Rate;
				}
			}
			return rate;
		}
	}

	private int _basicShowSpeedRate = 0;

	/// <summary>
	/// Starts at 0 and adds Rate + 1 for each matching prop, so the same rates 2 and 3 give 3 + 4 =
	/// 7.
	/// </summary>
	private int BasicShowSpeedRate
	{
		get
		{
			int now = NTPManger.Instance.time;
			int showRate = 0;
			
			var list = DataHandler<SpeedUpPropsDataHandler>.Instance.GetDataList();
			foreach (var speedUpPropsData in list)
			{
				// 跳过自由人
				if (speedUpPropsData.Id == 6)
				{
					continue;
				}

				// 检查特定加速
				if (speedUpPropsData.Config.TargetOreId != 0
					&& speedUpPropsData.Config.TargetOreId != oreId)
				{
					continue;
				}
				
				if (speedUpPropsData.StartTime <= now
					&& now <= speedUpPropsData.EndTime)
				{
					showRate += speedUpPropsData.Config.Rate + 1;
				}
			}
			return showRate;
		}
	}


	
	// 初始化
	public void Init()
	{
		// 自由人
		CowboyPropData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheData(6);

		// 刷新和监听数据
		_mantoRateDatas = new Dictionary<int, SpeedUpMantoRateData>();
		foreach (var valuePair in DataHandler<MantoDataHandler>.Instance.MantoDatas)
		{
			MantoData mantoData = valuePair.Value;
			if (mantoData.productOreData == null)
			{
				continue;
			}
			
			if (oreId != mantoData.productOreData.id)
			{
				continue;
			}
						
			SpeedUpMantoRateData data = new SpeedUpMantoRateData();
			data.mantoId = mantoData.id;
			data.CowboyPropData = CowboyPropData;
			// Dictionary.Add throws if two mantos share an id.
			_mantoRateDatas.Add(data.mantoId, data);
		}
		
		// 矿工升级
		NotificationCenter.Default.Register(NotificationName.UpgradeStarNotification, this,
		(msg) => {
			int mantoId = ObjectConvert.toInt(msg.UserInfo);
			ReloadRateByForeman(mantoId);
		});
        
		// 工头派遣
		NotificationCenter.Default.Register(NotificationName.AssignForemanResult, this,
		(msg) => {
			// 协议响应
			WebSocketMessage webSocketMessage = msg.UserInfo as WebSocketMessage;
			// Failed responses are ignored, so the rates stay as they were.
			if (webSocketMessage.ErrorCode != ErrorCode.Success)
			{
				return;
			}
			
			// 请求数据
			WebSocketRequest webSocketRequest = msg.Source as WebSocketRequest;
			// The manto id comes from the parameters of the original request, not from the
			// response.
			int mantoId = DictionaryConvert.intValue(webSocketRequest.Params, "mantoId");
			ReloadRateByManto(mantoId);
		});
		
		// 工头撤回
		NotificationCenter.Default.Register(NotificationName.RemoveForemanResult, this,
		(msg) => {
			// 协议响应
			WebSocketMessage webSocketMessage = msg.UserInfo as WebSocketMessage;
			if (webSocketMessage.ErrorCode != ErrorCode.Success)
			{
				return;
			}

			// 请求数据
			WebSocketRequest webSocketRequest = msg.Source as WebSocketRequest;
			int mantoId = DictionaryConvert.intValue(webSocketRequest.Params, "mantoId");
			ReloadRateByManto(mantoId);
		});
		
		// 工头升级替换
		NotificationCenter.Default.Register(NotificationName.UpgradeForemanRemoveNotification, this,
		(msg) => {
			int foremanId = ObjectConvert.toInt(msg.UserInfo);
			ReloadRateByForeman(foremanId);
		});
		
		// 加速道具使用结果
		NotificationCenter.Default.Register(NotificationName.SpeedUpPropsUseResult, this,
		(msg) => {
			// 协议响应
			WebSocketMessage webSocketMessage = msg.UserInfo as WebSocketMessage;
			if (webSocketMessage.ErrorCode != ErrorCode.Success)
			{
				return;
			}

			// A prop can change both the base rate and the display rate, so everything is
			// recomputed.
			ReloadRate();
		});
		
		// 限时奖励领取
		NotificationCenter.Default.Register(NotificationName.TimeRewardGetRewardNotification, this, msg => {
			ReloadRate();
		});
		
		// 加速结束
		NotificationCenter.Default.Register(NotificationName.SpeedUpEndNotification, this, msg => {
			ReloadRate();
		});
	}
	
	/// <summary>
	/// Starts from the cached display base, which is 0 until ReloadRate has run. The manto's own
	/// ShowRate is added only while the Id 6 prop is in effect.
	/// </summary>
	public int GetMantoSpeedRate(int mantoId)
	{
		int rate = _basicShowSpeedRate;
		if (CowboyPropData.IsEffecting)
		{
			var rateData = DictionaryConvert.objectValue<int, SpeedUpMantoRateData>(_mantoRateDatas, mantoId);
			rate += rateData.ShowRate;
		}
		
		return rate;
	}
	
	// 读取数据
	public void ReloadData()
	{
		// Per-manto data is refreshed before ReloadRate, because ReloadRate reads each entry's
		// Rate and ShowRate.
		foreach (var valuePair in _mantoRateDatas)
		{
			SpeedUpMantoRateData data = valuePair.Value;
			data.ReloadData();
		}
		
		ReloadRate();
	}
	
	public void ReloadRateByManto(int mantoId)
	{
		foreach (var valuePair in _mantoRateDatas)
		{
			SpeedUpMantoRateData data = valuePair.Value;
			if (data.mantoId == mantoId)
			{
				data.ReloadData();
			}
		}
		
		// Manto rates only count while the Id 6 prop is in effect, so otherwise the totals are
		// left alone.
		if (CowboyPropData.IsEffecting)
		{
			ReloadRate();
		}
	}

	public void ReloadRateByForeman(int foremanId)
	{
		foreach (var valuePair in _mantoRateDatas)
		{
			SpeedUpMantoRateData data = valuePair.Value;
			// Entries with no foreman are reloaded as well, so a manto that has just gained a
			// foreman gets picked up.
			if (data.ForemanData == null || data.ForemanData.Id == foremanId)
			{
				data.ReloadData();
			}
		}
		
		if (CowboyPropData.IsEffecting)
		{
			ReloadRate();
		}
	}
	
	public void ReloadRate()
	{
		// Both bases are cached here because GetMantoSpeedRate reads _basicShowSpeedRate.
		_basicSpeedRate = BasicSpeedRate;
		_basicShowSpeedRate = BasicShowSpeedRate;
		
		if (!CowboyPropData.IsEffecting)
		{
			SpeedRate = _basicSpeedRate;
			ShowSpeedRate = _basicShowSpeedRate;
			return;
		}

		int rate = 0;
		int showRate = 0;
		int count = 0;
		foreach (var valuePair in _mantoRateDatas)
		{
			SpeedUpMantoRateData data = valuePair.Value;
			
			// 没有工头
			if (data.Rate == 0)
			{
				continue;
			}

			// Mantos with Rate 0 are left out of both the sum and the count, so they do not pull
			// the average down.
			rate += data.Rate;
			showRate += data.ShowRate;
			count += 1;
		}

		// Example: manto rates 2, 3 and 0 give rate 5 and count 2, so floor(2.5) = 2. With no
		// counted mantos, nothing is added.
		int averageRate = count > 0 ? Mathf.FloorToInt((float)rate / count) : 0;
		int averageShowRate = count > 0 ? Mathf.FloorToInt((float)showRate / count) : 0;
		SpeedRate = _basicSpeedRate + averageRate;
		ShowSpeedRate = _basicShowSpeedRate + averageShowRate;
	}
	
	
	/// <summary>
	/// Any handler registered by Init stays live until this runs.
	/// </summary>
	public void Dispose()
	{
		NotificationCenter.Default.RemoveRegister(NotificationName.UpgradeStarNotification, this);
		NotificationCenter.Default.RemoveRegister(NotificationName.AssignForemanResult, this);
		NotificationCenter.Default.RemoveRegister(NotificationName.RemoveForemanResult, this);
		NotificationCenter.Default.RemoveRegister(NotificationName.UpgradeForemanRemoveNotification, this);
		NotificationCenter.Default.RemoveRegister(NotificationName.SpeedUpPropsUseResult, this);
		NotificationCenter.Default.RemoveRegister(NotificationName.TimeRewardGetRewardNotification, this);
		NotificationCenter.Default.RemoveRegister(NotificationName.SpeedUpEndNotification, this);
	}
}
