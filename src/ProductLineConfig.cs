/*
 * Holds one production line's settings: the produced object key, the amount made per cycle and the
 * cycle length.
 */
using System.Collections.Generic;

public class ProductLineConfig
{
	public int		    Id { get; private set; }
	public string	    ObjectKey { get; private set; }
	public int			ObjectCount { get; private set; }
	public int		    Time { get; private set; }
	
	public Dictionary<string, object> Config { get { return _config; } }

	private Dictionary<string, object>	_config = new Dictionary<string, object>();

	public void ReloadConfig(Dictionary<string, object> config)
	{
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		
		_config = config;

		Id = DictionaryConvert.intValue(_config, "id", 0);
		ObjectKey = DictionaryConvert.stringValue(_config, "key", null);
		ObjectCount = DictionaryConvert.intValue(_config, "count", 0);
		Time = DictionaryConvert.intValue(_config, "time", 0);
	}

	public float GetProductSpeed()
	{
		// Gives output per time unit, e.g. count 5 over time 10 gives 0.5. Both operands are cast
		// to float, so a Time of 0 gives infinity or NaN instead of throwing.
		return (float)ObjectCount / (float)Time;
	}
}
