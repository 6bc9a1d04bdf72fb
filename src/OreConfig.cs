/*
 * Reads an ore's id and icon names from a config dictionary and keeps a reference to that
 * dictionary.
 */
using System.Collections.Generic;

public class OreConfig
{
	public int Id { get; private set; }
	public string LayerIcon { get; private set; }
	public string LayerUrl { get; private set; }
	public string DropIcon { get; private set; }
	public string DropUrl { get; private set; }

	public Dictionary<string, object> Config;

	public void ReloadConfig(Dictionary<string, object> config)
	{
		// An empty config leaves every earlier value in place.
		if (DictionaryConvert.isEmpty(config))
		{
			return;
		}
		
		Config = config;

		Id = DictionaryConvert.intValue(Config, "id", 0);
		LayerIcon = DictionaryConvert.stringValue(Config, "layerIcon", null);
		DropIcon = DictionaryConvert.stringValue(Config, "dropIcon", null);
		// The URL properties just mirror the icon strings.
		DropUrl = DropIcon;
		LayerUrl = LayerIcon;
	}
}
