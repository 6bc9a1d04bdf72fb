using System.Collections.Generic;

/// <summary>
/// One owned decoration, merged from the server's dictionaries: keys missing from a later update
/// keep their values. MantoId 0 means the decoration hangs in no mine.
/// </summary>
public class DecorationData
{
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public Dictionary<string, object> Data
	{
		get { return _data; }
	}

	public int Id { get; private set; }
	public int ConfigId { get; private set; }
	public int MantoId { get; private set; }
	public DecorationConfig DecorationConfig { get; private set; }

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(_data, data);
		Id = DictionaryConvert.intValue(_data, "id", 0);
		ConfigId = DictionaryConvert.intValue(_data, "configId", 0);
		MantoId = DictionaryConvert.intValue(_data, "mantoId", 0);
		DecorationConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData(ConfigId);
	}
}
