/*
 * Loads hero.json and exposes its config section, whose entries are keyed by id strings as
 * CupRankMatchEnemyDataHandler reads them.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
public sealed class HeroDataHandler : ConfigHandler<HeroDataHandler>
{
    #region Data Items
    #endregion

    #region Public Methods
    #endregion
    public HeroDataHandler()
    {
    }

    #region Protected Methods

    protected override void OnInit()
    {
        this._configRelativeURL = "hero.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    #endregion

    #region Public Methods
    public Dictionary<string, System.Object> GetHeroConfig()
    {
        // Reads the section under "config" on each call, with null as the fallback.
        return DictionaryConvert.dictionaryValue(this._config, "config",null);
    }
    #endregion
}
