/*
 * Loads battleSetting.json and uses its config section to decide whether a match's stored replay
 * must be dropped.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
internal sealed class BattleSettingDataHandler : ConfigHandler<BattleSettingDataHandler>
{
    #region Data Items
    #endregion

    #region Public Methods
    #endregion
    public BattleSettingDataHandler()
    {
    }

    #region Protected Methods

    protected override void OnInit()
    {
        this._configRelativeURL = "battleSetting.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    #endregion

    #region

    public Dictionary<string, object> GetSettingConfig()
    {
        return DictionaryConvert.dictionaryValue(this._config, "config",null);
    }

    public Dictionary<string, object> CheckCanClearReplay(Dictionary<string, object> matchData)
    {
        var configData = GetSettingConfig();
        var replayClearVer = DictionaryConvert.stringValue(configData, "replayClearVer", null);
        // Match data without replayVer is treated as version "0.6.0".
        var replayVer = DictionaryConvert.stringValue(matchData, "replayVer","0.6.0");
        var addReplay = Common.compareAppVersionMore(replayVer, replayClearVer);
        // When Common.compareAppVersionMore returns true for the match's replay version against
        // replayClearVer, the replay key is removed from matchData itself, and that same
        // dictionary is returned.
        if (addReplay && DictionaryConvert.containsKey(matchData,"replay"))
        {
            matchData.Remove("replay");
        }

        return matchData;
    }
    #endregion
}
