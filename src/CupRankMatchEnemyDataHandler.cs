/*
 * Loads cupRankMatchEnemy.json as a list of local enemy entries and picks one by how many battles
 * the player has played. GetLocalBattleEnemyData uses the league battle count in League mode and
 * the rank count otherwise, capped at the last entry; calculatePower resets the battle input, runs
 * a deep copy of that entry through getEnemyForemanList and formats the summed power.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
public sealed class CupRankMatchEnemyDataHandler : ConfigHandler<CupRankMatchEnemyDataHandler> {
    #region Data Items
    public List<object> LocalBattleEnemyConfig;

    public int power;

    #endregion

    #region Public Methods
    #endregion

    public CupRankMatchEnemyDataHandler() {
    }

    #region Protected Methods

    protected override void OnInit() {
        this._configRelativeURL = "cupRankMatchEnemy.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset) {
        base.OnLoadConfig(textAsset);
        LocalBattleEnemyConfig = DictionaryConvert.listValue(this._config, "config",null);
    }

    #endregion
    public Dictionary<string,object> GetLocalBattleEnemyData(BattleModeType battleType)
    {
        int battleId = DataHandler<BattleDataHandler>.Instance.battleCanRankCount;
        if (battleType == BattleModeType.League)
        {
            battleId = DataHandler<BattleDataHandler>.Instance.battleLeagueCount;
        }
        // Counts past the end reuse the final entry, e.g. 5 entries and a count of 7 give index 4.
        if(battleId > LocalBattleEnemyConfig.Count - 1)
        {
            battleId = LocalBattleEnemyConfig.Count - 1;
        }

        return ListConvert.dictionaryValue(LocalBattleEnemyConfig,battleId);
    }

    public string calculatePower(BattleModeType type)
    {
        DataHandler<BattleDataHandler>.Instance.battleInput.InitData();
        Dictionary<string,object> battleEnemyData = ConfigHandler<CupRankMatchEnemyDataHandler>.Instance.GetLocalBattleEnemyData(type);

        long enemyTotalPower = 0;
        bool enemyTeamCombination = false;

        // The deep copy, not the cached entry, is what getEnemyForemanList receives, keeping the
        // stored config out of that call.
        var copyData = DictionaryConvert.deepCopy(battleEnemyData);
        DataHandler<BattleDataHandler>.Instance.battleInput.getEnemyForemanList(copyData, ref enemyTotalPower, ref enemyTeamCombination);

        return ObjectConvert.toPowerString(enemyTotalPower);
    }

    private Dictionary<string, object> GetBattleForemanConfig(int foremanId, int heroId)
    {
        foremanId = 1;

        var foremanConfig = ConfigHandler<HeroDataHandler>.Instance.GetHeroConfig();
        var aiPoolConfig = ConfigHandler<HeroAIPoolDataHandler>.Instance.GetHeroConfig();
        // Starts from a copy of the hero config entry and, when the AI pool entry for heroId is
        // not empty, adds that entry's keys into it.
        var battleConfig = DictionaryConvert.copy(DictionaryConvert.dictionaryValue(foremanConfig, ObjectConvert.toString(foremanId, null),null));
        var aiData = DictionaryConvert.dictionaryValue(aiPoolConfig, ObjectConvert.toString(heroId, null), null);
        if (!DictionaryConvert.isEmpty(aiData))
        {
            DictionaryConvert.addEntriesFromDictionary(battleConfig, aiData);
        }
        return battleConfig;
    }
}
