using System.Collections.Generic;

/// <summary>
/// The player's shop record of one decoration config: how many were bought. Updates merge into
/// the record.
/// </summary>
public class DecorationShopData
{
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public Dictionary<string, object> Data
	{
		get { return _data; }
	}

	public int BuyCount { get; private set; }

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		BuyCount = DictionaryConvert.intValue(_data, "buyCount", 0);
	}
}
