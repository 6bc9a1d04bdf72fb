/*
 * Keeps the given config dictionary and reads its id and name from it on every ReloadConfig call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestLeagueConfig
{
	private Dictionary<string, object> _config;

	public TestLeagueConfig()
	{
	}

	public Dictionary<string, object> Config
	{
		get
		{
			return _config;
		}
	}

	public int Id { get; private set; }
	public string Name { get; private set; }

	public void ReloadConfig(Dictionary<string, object> config)
	{
		_config = config;

		Id = DictionaryConvert.intValue(_config, "id");
		Name = DictionaryConvert.stringValue(_config, "name");
	}
}
