/*
 * Holds a counted complex item, built by merging server updates into one dictionary, and answers
 * whether a cost can be paid from its count. Each reload looks up the object display config again
 * by Id.
 */
using com.google.protobuf.datum;
using System.Collections.Generic;
using UnityEngine;

public class ComplexData : IObjectCount, IReloadData, IObject
{
	private long _count;

	private ObjectConfig _objectData;

	private Dictionary<string, object> _data;

	public ComplexData() {
		_data = new Dictionary<string, object>();
	}

	public int Id {
		get;
		private set;
	}

	public Dictionary<string, object> Data {
		get {
			return _data;
		}
	}

	public long count {
		get {
			return _count;
		}
	}

	public ObjectConfig GetObjectData {
		get {
			return _objectData;
		}
	}

	public void ReloadData(Dictionary<string, object> data) {
		if (DictionaryConvert.isEmpty(data)) {
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		Id = DictionaryConvert.intValue(_data, "id");
		_count = DictionaryConvert.longValue(_data, "count");
		_objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("complex", Id);
	}

	public bool CheckEnough(long cost) {
		return GetLackCount(cost) <= 0;
	}

	/// <summary>
	/// The shortfall does not go below zero. A count of 30 against a cost of 50 gives 20, and
	/// against a cost of 20 gives 0. CheckEnough is true only at 0.
	/// </summary>
	public long GetLackCount(long cost) {
		return Mathl.Max(0L, cost - count);
	}
}
