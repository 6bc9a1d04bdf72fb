/*
 * Loads heroSkill.bytes as a protobuf HeroSkillConfigRoot and rebuilds HeroSkillDatas from its
 * Config map, one HeroSkillConfig per id. Lookups go through getHeroSkillData, and ChangeLanguage
 * refreshes every level description.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
public class HeroSkillDataHandler : ConfigHandler<HeroSkillDataHandler>
{
    #region Data Items
    public Dictionary<int, HeroSkillConfig> HeroSkillDatas;
    HeroSkillConfigRoot _configRoot;
    #endregion

    #region Public Methods
    #endregion

    public HeroSkillDataHandler()
    {
    }

    #region Protected Methods

    protected override void OnInit()
    {
        // Marks the config as protobuf bytes, which OnLoadConfig parses with
        // HeroSkillConfigRoot.Parser.
        isProtobuf = true;
        _configRelativeURL = "heroSkill.bytes";
        HeroSkillDatas = new Dictionary<int, HeroSkillConfig>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = HeroSkillConfigRoot.Parser.ParseFrom(textAsset.bytes);
        // Cleared before refilling so a reload keeps only ids present in the new data.
        HeroSkillDatas.Clear();
        foreach (KeyValuePair<int, HeroSkillUnitConfig> data in _configRoot.Config)
        {
            var skillData = new HeroSkillConfig();
            skillData.reloadData(data.Value);
            HeroSkillDatas[data.Key] = skillData;
        }
    }

    #endregion

    public override void ChangeLanguage()
    {
        base.ChangeLanguage();
        foreach(var s in HeroSkillDatas)
        {
            s.Value.UpdateSkillLevelDesc();
        }
    }
    #region	Public Methods

    public HeroSkillConfig getHeroSkillData(int heroSkillId)
    {
        // Returns null when the id is not loaded.
        return DictionaryConvert.objectValue(HeroSkillDatas, heroSkillId, null);
    }

    public Dictionary<string, object> getBattleSkillConfig(int heroSkillId, int level)
    {
        var data = getHeroSkillData(heroSkillId);
        // Level selection is left to the stored HeroSkillConfig.
        return data.getBattleLevelSkillConfig(level);
    }
    #endregion
}
