/*
 * One platform request record, merged from partial server updates. Keys missing from an update
 * keep their earlier values. String fields default to null, requestTime to 0 and complete to
 * false; empty input changes nothing.
 */
using System.Collections.Generic;

public class PlatformRequestData : IReloadData
{
	public Dictionary<string, object> Data { get
		{
			return this._data;
		} }
	
	public string requestId { get; private set; }

	public string requestType { get; private set; }

	public int requestTime { get; private set; }

	public string platform { get; private set; }

	public string platformId { get; private set; }

	public bool complete { get; private set; }

	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(this._data, data);
		this.requestId = DictionaryConvert.stringValue(this._data, "requestId", null);
		this.requestType = DictionaryConvert.stringValue(this._data, "requestType", null);
		this.requestTime = DictionaryConvert.intValue(this._data, "requestTime", 0);
		this.platform = DictionaryConvert.stringValue(this._data, "platform", null);
		this.platformId = DictionaryConvert.stringValue(this._data, "platformId", null);
		this.complete = DictionaryConvert.boolValue(this._data, "complete", false);
	}
}
