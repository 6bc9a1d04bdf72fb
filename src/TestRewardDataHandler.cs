using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rewards the test panel can add, from "testReward.json": "config" maps each entry (title1,
/// order …) by its key; an empty dictionary without the file.
/// </summary>
public sealed class TestRewardDataHandler : ConfigHandler<TestRewardDataHandler>
{
    protected override void OnInit()
    {
        this._configRelativeURL = "testReward.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    public Dictionary<string, object> getRewardConfig()
    {
        return DictionaryConvert.dictionaryValue(this._config, "config", null) ?? new Dictionary<string, object>();
    }
}
