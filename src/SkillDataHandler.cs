/*
 * Loads skill.json and builds per-level skill configs from its config section.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
public class SkillDataHandler : ConfigHandler<SkillDataHandler>
{

    #region Data Items
    #endregion

    #region Public Methods
    #endregion
    public SkillDataHandler()
    {
    }

    #region Protected Methods

    protected override void OnInit()
    {
        this._configRelativeURL = "skill.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    #endregion

    #region

    public Dictionary<string, object> GetSkillConfig()
    {
        return DictionaryConvert.dictionaryValue(this._config, "config",null);
    }

    /// <summary>
    /// Combines a skill's base entry with one level's entry: the entry under skillId goes through
    /// DictionaryConvert.copy and the keys under its levels[level] are added into that result, e.g.
    /// skill 12 level 3 merges config["12"]["levels"]["3"] into the copy of config["12"].
    /// </summary>
    public Dictionary<string, object> GetSkillConfig(int skillId, int level)
    {
        
        Dictionary<string, object> skillConfig = GetSkillConfig();
        Dictionary<string, object> skillConfigData = DictionaryConvert.copy(DictionaryConvert.dictionaryValue(skillConfig, skillId.ToString(), null));
        Dictionary<string, object> skillConfigLevels = DictionaryConvert.dictionaryValue(skillConfigData, "levels",null);
        Dictionary<string, object> skillConfigLevelData = DictionaryConvert.dictionaryValue(skillConfigLevels, level.ToString(), null);
        DictionaryConvert.addEntriesFromDictionary(skillConfigData, skillConfigLevelData);
        return skillConfigData;
    }
    #endregion
}
