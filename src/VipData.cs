using System.Collections.Generic;

/// <summary>
/// One membership slot (monthly card or subscription): its config and the player's expiry time,
/// merged from the server's dictionaries. It runs while the expiry time lies ahead.
/// </summary>
public class VipData
{
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public Dictionary<string, object> Data
	{
		get { return _data; }
	}

	public VipConfig ConfigData { get; private set; }

	public int ExpireTime { get; private set; }

	/// <summary>
	/// Seconds left; 0 or less once expired.
	/// </summary>
	public int RemainTime
	{
		get { return ExpireTime - NTPManger.Instance.time; }
	}

	public bool IsVip
	{
		get { return RemainTime > 0; }
	}

	public VipData()
	{
		ConfigData = new VipConfig();
	}

	public void ReloadConfig(Dictionary<string, object> config)
	{
		ConfigData.ReloadConfig(config);
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		ExpireTime = DictionaryConvert.intValue(_data, "expireTime", 0);
	}
}
