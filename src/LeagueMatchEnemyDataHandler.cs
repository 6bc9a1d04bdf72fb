/*
 * Loads leagueMatchEnemy.json and, per league id, picks one local enemy entry from that league's
 * list by the number of league battles played.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
public sealed class LeagueMatchEnemyDataHandler : ConfigHandler<LeagueMatchEnemyDataHandler> {
    #region Data Items
    public Dictionary<string, object> LocalBattleEnemyConfig;
    #endregion

    #region Public Methods
    #endregion

    public LeagueMatchEnemyDataHandler() {
    }

    #region Protected Methods

    protected override void OnInit() {
        this._configRelativeURL = "leagueMatchEnemy.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset) {
        base.OnLoadConfig(textAsset);
        LocalBattleEnemyConfig = DictionaryConvert.dictionaryValue(this._config, "config",null);
    }

    #endregion

    public Dictionary<string, object> GetLocalBattleEnemyData(int leageueId)
    {
        //数据不存在使用1
        var league = 1;
        if (this.LocalBattleEnemyConfig.ContainsKey(ObjectConvert.toString(leageueId, null)))
        {
            league = leageueId;
        }

        // Reads the league's "list"; the index is battleLeagueCount capped at the last entry, e.g.
        // 3 entries and a count of 5 give index 2.
        var list = DictionaryConvert.listValue(DictionaryConvert.dictionaryValue(this.LocalBattleEnemyConfig, ObjectConvert.toString(league, null), null), "list",null);

        var battleId = DataHandler<BattleDataHandler>.Instance.battleLeagueCount;
        if (battleId > list.Count - 1)
        {
            battleId = list.Count - 1;
        }

        return ListConvert.dictionaryValue(list,battleId);
    }
}
