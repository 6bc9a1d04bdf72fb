/*
 * Loads heroAIPool.json through the base config loader and returns the resulting dictionary as is.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class HeroAIPoolDataHandler : ConfigHandler<HeroAIPoolDataHandler>
{
	protected override void OnInit()
	{
		_configRelativeURL = "heroAIPool.json";
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
	}

	public Dictionary<string, object> GetHeroConfig()
	{
		return _config;
	}
}
