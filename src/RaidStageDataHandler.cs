/*
 * Loads the raidStage JSON config and returns one stage's settings, found under "config" by the
 * stage id as a string.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class RaidStageDataHandler : ConfigHandler<RaidStageDataHandler>
{
    protected override void OnInit()
    {
        _configRelativeURL = "raidStage.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    #region CacheData

    public Dictionary<string, object> getStageConfig(int stageId)
    {
        Dictionary<string, object> config = DictionaryConvert.dictionaryValue(_config, "config");
        return DictionaryConvert.dictionaryValue(config, ObjectConvert.toString(stageId));
    }
    #endregion
}
