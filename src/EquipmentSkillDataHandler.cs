/*
 * Loads equipmentSkill.json, turns each entry of its config section into an
 * EquipmentSkillEduConfig keyed by Id, and collects every entry's tag plus
 * SkillClass.EquipmentSkill in EquipmentSkillTags. GetSkillConfig resolves an equipment skill id
 * to its linked skill and asks SkillDataHandler for that skill's config at the given level.
 * ChangeLanguage refreshes every stored description.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Singleton
/// </summary>
internal sealed class EquipmentSkillDataHandler : ConfigHandler<EquipmentSkillDataHandler>
{
    #region Data Items
    private Dictionary<string, System.Object> _equipmentSkillConfig;

    public List<string> EquipmentSkillTags;

    Dictionary<int,EquipmentSkillEduConfig> _equipmentSkillDatas;
    #endregion

    /// <summary>
    /// Fixed set of three equipment skill types, each paired with its Lowercase constant.
    /// </summary>
    public static readonly List<EquipmentSkillBasicConfig> BattleEquipmentSkillBasicDatas = new List<EquipmentSkillBasicConfig>() {
        new EquipmentSkillBasicConfig(EquipmentSkillType.PartCrit,Lowercase.PartCrit),
        new EquipmentSkillBasicConfig(EquipmentSkillType.AllCrit,Lowercase.AllCrit),
        new EquipmentSkillBasicConfig(EquipmentSkillType.Cure,Lowercase.Cure),
    };

    #region Public Methods
    #endregion
    public EquipmentSkillDataHandler()
    {
    }

    #region Protected Methods

    protected override void OnInit()
    {
        this._configRelativeURL = "equipmentSkill.json";
        EquipmentSkillTags = new List<string>();
        // Both collections are created here and filled by OnLoadConfig.
        _equipmentSkillDatas = new Dictionary<int, EquipmentSkillEduConfig>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _equipmentSkillConfig = DictionaryConvert.dictionaryValue(this._config, "config", null);
        this._equipmentSkillDatas.Clear();

        foreach(var s in _equipmentSkillConfig)
        {
            var data = ObjectConvert.toDictionary(s.Value, null);
            var skillData = new EquipmentSkillEduConfig();
            skillData.ReloadData(data);
            // Keyed by the parsed Id rather than the config key; entries sharing an Id leave only
            // the last one.
            this._equipmentSkillDatas[skillData.Id] = skillData;
            EquipmentSkillTags.Add(skillData.Tag);
        }
        // The general equipment skill class tag is appended after all per-skill tags.
        EquipmentSkillTags.Add(SkillClass.EquipmentSkill);
    }

    #endregion

    public override void ChangeLanguage()
    {
        base.ChangeLanguage();
        foreach(var s in this._equipmentSkillDatas)
        {
            s.Value.UpdateSkillDesc();
        }
    }
    #region Public Methods
    public Dictionary<string, System.Object> GetEquipmentSkillConfig()
    {
        return this._equipmentSkillConfig;
    }

    public EquipmentSkillEduConfig getEquipmentSkillData(int id)
    {
        EquipmentSkillEduConfig data = null;
        // Returns null for an unknown id.
        if (this._equipmentSkillDatas.TryGetValue(id,out data))
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// 获取技能
    /// </summary>
    /// <param name="skillLevel">skill level</param>
    /// <param name="skillId">equipment skill id</param>
    public EquipmentSkillData GetSkillConfig(int skillLevel, int skillId)
    {
        var equipmentSkillData = this.getEquipmentSkillData(skillId);
        // Looks up by the linked SkillId, but the result carries the equipment skill id, e.g.
        // equipment skill 5 linked to skill 30 gives skill 30's level data with Id 5.
        var configData = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(equipmentSkillData.SkillId, skillLevel);
        var result = new EquipmentSkillData(configData);
        result.Id = skillId;
        return result;
    }
    #endregion
}
