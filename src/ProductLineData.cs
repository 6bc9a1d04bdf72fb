/*
 * Models one production line's output between settlements. ReloadData merges server fields and
 * looks up the line's config, foreman and decoration rate. The computed properties turn the time
 * elapsed since SettleTime into whole production cycles and produced items, plus speed-up bonuses.
 * Settle folds that output into Current and moves SettleTime forward. Collect settles first, then
 * reserves part of Current as CollectCount, which hides ProductCount until ClearCollectCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProductLineData : IReloadData
{
	public Dictionary<string, object>	Data { get { return _data; } }
	
	public int						Id { get; private set; }
	public int						ConfigId { get; private set; }
	public ProductLineConfig		Config { get; private set; }
	public int						MantoId { get; private set; }
	public bool						Activated { get; private set; }
	public int						SettleTime { get; private set; }
	public long						Current { get; private set; }
	public int						EffectTime { get; private set; }
	public float					Speed { get; private set; }
	public ProductLineType			Type { get; private set; }
	public int						ForeignId { get; private set; }
	public int						UnitTime { get; private set; }

	public string					ObjectKey { get { return Config.ObjectKey; } }
	public int						ObjectCount { get { return Config.ObjectCount; } }
	public float					DecorationOreSpeedRate { get; set; }
	
	public Dictionary<string, object> productCollectData
	{
		get { return _productCollectData; }
	}

	public ObjectConfig ObjectData
	{
		get
		{
			if (_objectData == null)
			{
				_objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(ObjectKey);
			}
			return _objectData;
		}
	}
	
	public ObjectConfig SourceObjectData
	{
		get
		{
			if (Type == ProductLineType.System)
			{
				return null;
			}
			
			if (_sourceObjectData == null && Type == ProductLineType.Foreman)
			{
				_sourceObjectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("foreman", ForeignId);
			}
			return _sourceObjectData;
		}
	}
	
	public bool Effecting
	{
		get
		{
			// With no EffectTime the line has no expiry, so only the activation flag counts here
			// and IsMining is always true.
			if (EffectTime == 0)
			{
				return Activated;
			}
			return Activated || EffectTime > SettleTime || Current != 0;	//use Current to check is changed or not
		}
	}

	public bool IsMining
	{
		get
		{
			if (EffectTime == 0)
			{
				return true;
			}
			return Activated && RemainingTime > 0;
		}
	}

	public int RemainingTime
	{
		get
		{
			if (EffectTime > 0)
			{
				return Mathf.Max(0, EffectTime - NTPManger.Instance.time);
			}
			return 0;
		}
	}

	public int ProductTime
	{
		get
		{
			// Elapsed time since the last settlement, cut off at EffectTime when one is set:
			// SettleTime 1000, now 1250 and EffectTime 1200 give 200.
			var time = NTPManger.Instance.time;
			if (EffectTime > 0)
			{
				time = Mathf.Min(time, EffectTime);
			}
			return Mathf.Max(time - SettleTime, 0);
		}
	}
	
	public int ProductTimes
	{
		get
		{
		    // Both operands are int, so the division already floors: 200 / 60 gives 3 whole
		    // cycles.
		    return Mathf.Max(0, Mathf.FloorToInt(ProductTime / UnitTime));
		}
	}

	public int CurrentSettleTime
	{
		get
		{
			// Advances by whole cycles only, e.g. 1000 + 3 × 60 = 1180, so the 20 leftover seconds
			// carry into the next settlement.
			return SettleTime + ProductTimes * UnitTime;
		}
	}

	private float NewSpeed
	{
		get
		{
			var vip4 = DataHandler<VipDataHandler>.Instance.GetVip4Data();
		    // Foreman lines and any type other than System use the raw speed. System lines are
		    // scaled by the decoration rate, and also by the VIP ore rate when vip4.IsVip is set.
		    if (Type == ProductLineType.Foreman)
		    {
		        return Speed;
		    }
		    if (Type == ProductLineType.System)
		    {
		        var vipRate = vip4.IsVip ? vip4.ConfigData.OreRate : 1f;
		        return Speed * DecorationOreSpeedRate * vipRate;
		    }
		    return Speed;
		}
	}
	
	private long NewProductCount
	{
		get
		{
			var speed = NewSpeed;
			var count = Mathl.CeilToLong(ObjectCount * ProductTimes * speed);
			
			var list = DataHandler<SpeedUpPropsDataHandler>.Instance.GetDataList();
			foreach (var data in list)
			{
				// Speed-up props only apply when this line produces ore. A prop with TargetOreId 0
				// applies to every ore; otherwise it applies only to the ore with that Fid. The
				// prop's rate depends on the foreman's grade, or grade 0 when there is no foreman.
				if (ObjectData.Type != "ore")
				{
					continue;
				}
				if (data.Config.TargetOreId != 0 && data.Config.TargetOreId != ObjectData.Fid)
				{
					continue;
				}
				count += GetSpeedUpCount(speed, data.StartTime, data.EndTime, data.Config.GetRate(_foremanData == null ? 0 : _foremanData.Grade));
			}
			return count;
		}
	}

	private long GetSpeedUpCount(float originSpeed, int startTime, int endTime, int speed)
	{
		// The bonus counts only the whole cycles inside the prop's window, scaled by the same base
		// rate and the prop's rate. It is added on top of the base output.
		var times = Mathf.Max(0, Mathf.FloorToInt(GetIntersectTime(startTime, endTime) / UnitTime));
		var count = Mathl.CeilToLong(ObjectCount * times * originSpeed * speed);
		return count;
	}

	private int GetIntersectTime(int startTime, int endTime)
	{
		var settleTime = SettleTime;
		var currentSettleTime = CurrentSettleTime;
		// Overlap of the prop window with the settled span [SettleTime, CurrentSettleTime]: span
		// 1000–1180 and window 1100–1300 give 1180 − 1100 = 80, which is one 60-second cycle.
		if (currentSettleTime <= startTime || endTime <= settleTime)
		{
			return 0;
		}

		var left = Mathf.Max(settleTime, startTime);
		var right = Mathf.Min(currentSettleTime, endTime);
		if (right < left)
		{
			return 0;
		}
		return right - left;
	}
	
	public long ProductCount
	{
		get
		{
			// While a collect is pending, the line reports nothing to collect, even if it has
			// produced more.
			if (CollectCount > 0)
			{
				return 0;
			}
			
			if (Activated)
			{
				return Current + NewProductCount;
			}
			return Current;
		}
	}

	private readonly Dictionary<string, object>	_data = new Dictionary<string, object>();
	private readonly Dictionary<string, object>	_productCollectData = new Dictionary<string, object>();
	
	private MantoData	_mantoData;
	private ForemanData	_foremanData;
	private ObjectConfig	_objectData;
	private ObjectConfig	_sourceObjectData;

	public bool IsOriginLine
	{
		get
		{
			if (_mantoData == null)
			{
				_mantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(MantoId);
			}
			// The manto record is fetched lazily and cached until the next ReloadData clears it.
			// The line is an origin line when its config id matches the manto's gold or ore line.
			if (_mantoData.goldLine == ConfigId || _mantoData.oreLine == ConfigId)
			{
				return true;
			}
			return false;
		}
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		// Reloads through this overload never re-apply a pending collect. A one-argument call
		// binds here, not to the overload with the optional parameter, because C# prefers the
		// candidate that needs no default filled in.
		ReloadData(data, false);
	}

	public void ReloadData(Dictionary<string, object> data, bool reloadDisplay = true)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		
		DictionaryConvert.addEntriesFromDictionary(_data, data);

		Id = DictionaryConvert.intValue(_data, "id", 0);
		_productCollectData["instanceId"] = Id;
		_productCollectData["count"] = 0;
		ConfigId = DictionaryConvert.intValue(_data, "configId", 0);
		MantoId = DictionaryConvert.intValue(_data, "mantoId", 0);
		_mantoData = null;
		Config = DataHandler<ProductLineDataHandler>.Instance.GetConfigData(ConfigId);
		if (MantoId != 0)
		{
			_foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(MantoId);
		}
		else
		{
			_foremanData = null;
		}
		Type = (ProductLineType)DictionaryConvert.intValue(_data, "type", 0);
		ForeignId = DictionaryConvert.intValue(_data, "foreignId", 0);
		// A missing or zero unitTime falls back to the config's cycle length.
		UnitTime = DictionaryConvert.intValue(_data, "unitTime", Config != null ? Config.Time : 0);
		if (UnitTime == 0 && Config != null)
		{
			UnitTime = Config.Time;
		}

		var decorationData = DataHandler<DecorationDataHandler>.Instance.GetDecorationByMantoId(MantoId);
		DecorationOreSpeedRate = decorationData == null ? 1f : decorationData.DecorationConfig.OreSpeedRate;

		Activated = DictionaryConvert.boolValue(_data, "activated", false);
		SettleTime = DictionaryConvert.intValue(_data, "settleTime", 0);
		Current = DictionaryConvert.longValue(_data, "current", 0);
		EffectTime = DictionaryConvert.intValue(_data, "effectTime", 0);
		Speed = DictionaryConvert.floatValue(_data, "speed", 0);

		// Re-applies a pending collect to the fresh server values, so the reserved amount stays
		// subtracted from Current.
		if (reloadDisplay && CollectCount > 0)
		{
			Collect(CollectCount);
		}
	}

	/// <summary>
	/// Settle must come before reading Current. ProductCount returns zero while a collect is
	/// pending, so Settle adds the new output directly.
	/// </summary>
	public void Settle()
	{
		// Current must be updated before SettleTime moves, because NewProductCount measures cycles
		// from the old SettleTime. Swapping the two lines would lose that output.
		Current = Activated ? Current + NewProductCount : Current;
		SettleTime = CurrentSettleTime;
	}

	public long CollectCount { get; private set; }
	
	public void Collect(long count)
	{
		Settle();
		// Reserves at most what is available: asking for 50 with Current 30 reserves 30 and leaves
		// Current at 0.
		CollectCount = Mathl.Min(count, Current);
		Current -= CollectCount;
	}

	public void ClearCollectCount()
	{
		CollectCount = 0;
	}
}
