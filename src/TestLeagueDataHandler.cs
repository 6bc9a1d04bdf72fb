/*
 * Reads each config entry into a TestLeagueConfig and gives the panel the sorted list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The league opponents of the test panel, from "testLeague.json" ("config", keyed by id), kept
/// in ascending id order.
/// </summary>
public sealed class TestLeagueDataHandler : ConfigHandler<TestLeagueDataHandler>
{
    private List<TestLeagueConfig> _testLeagueDataList = new List<TestLeagueConfig>();

    protected override void OnInit()
    {
        this._configRelativeURL = "testLeague.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // Clearing first keeps a reload from appending a second copy of every opponent.
        _testLeagueDataList.Clear();
        Dictionary<string, object> config = DictionaryConvert.dictionaryValue(this._config, "config", null);
        if (config == null)
        {
            return;
        }
        foreach (KeyValuePair<string, object> kvp in config)
        {
            TestLeagueConfig data = new TestLeagueConfig();
            data.ReloadConfig(ObjectConvert.toDictionary(kvp.Value));
            // The dictionary key is discarded, so the order comes only from each entry's own Id.
            _testLeagueDataList.Add(data);
        }
        _testLeagueDataList.Sort((x, y) => x.Id.CompareTo(y.Id));
    }

    public List<TestLeagueConfig> getTestLeagueDataDic()
    {
        // The same list instance is returned, so a caller holding it sees the contents of the next
        // reload.
        return _testLeagueDataList;
    }
}
