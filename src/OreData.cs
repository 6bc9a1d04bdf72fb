/*
 * Tracks one ore's server count (realCount) and a display count that moves toward it in steps.
 * ReloadData records the new server value and the step size, and each UpdateOreData call moves the
 * display count one step. Cost checks use the display count, not realCount.
 */
using System.Collections.Generic;

public class OreData : IObjectCount, IReloadData, IObject
{
	public int id { get; private set; }
	public long realCount { get; private set; }
	public Dictionary<string, object> Data { get { return _data; } }
	public long count { get { return _count; } }
	public ObjectConfig GetObjectData { get { return _objectData; } }

	private Dictionary<string, object> _data = new Dictionary<string, object>();
	private long _count;

	private ObjectConfig _objectData;
	private long _increaseCount;

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		
		DictionaryConvert.addEntriesFromDictionary(_data, data);

		id = DictionaryConvert.intValue(_data, "id", 0);
		var last = realCount;
		realCount = DictionaryConvert.longValue(_data, "count", 0);
		var increase = realCount - last;
		// A zero display count jumps straight to the server value, and a drop is applied to the
		// display count at once. A rise is left for UpdateOreData to close.
		if (_count == 0)
		{
			_count = realCount;
		}
		else if (increase < 0)
		{
			_count += increase;
		}
		_count = Mathl.Max(0, _count);
		var interval = MantoDataHandler.CollectInterval + 1f;
		// Each step covers half the gap spread over CollectInterval + 1 calls, e.g. realCount 100,
		// _count 40, CollectInterval 9: ceil(60 × 0.5 / 10) = 3 per call.
		_increaseCount = Mathl.CeilToLong((realCount - _count) * 0.5d / interval);

		_objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("ore", id);
	}

	public void UpdateOreData()
	{
		// Capped at realCount so the display never overshoots.
		_count = Mathl.Min(realCount, _increaseCount + _count);
	}

	public bool CheckEnough(long cost)
	{
		return GetLackCount(cost) <= 0;
	}

	public long GetLackCount(long cost)
	{
		return Mathl.Max(0, cost - count);
	}
}
