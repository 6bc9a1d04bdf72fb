/*
 * Prepares the name, icon and per-level description text shown for one skill. ReloadData reads the
 * skill's fields, loads its level-1 battle config to get the tag, then calls UpdateSkillDesc.
 * UpdateSkillDesc formats the localized description once for each entry in Levels, using that
 * level's config. GetShowDescLevelStr then picks one of those strings by level.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能培育界面显示的内容
/// </summary>
public class EquipmentSkillEduConfig
{
    public Dictionary<string, object> Data { get; set; }

    public int Id { get; set; }
    public int SkillId { get; set; }
    public string IconUrl { get; set; }
    public int DefaultLevel { get; set; }

    public string SkillName { get; set; }
    public string SkillDesc { get; set; }

    public string ShowName { get; set; }
    // 已经做了多语言的文本
    public List<string> ShowDescList = new List<string>();

    public Dictionary<string, object> BattleBaseSkillConfig { get; set; }
    
    public string Tag { get; set; }

    public List<object> Levels { get; set; }

    public string ShowIconUrl
    {
        // Resolved on every read from IconUrl.
        get { return SingletonData<FileUtils>.Instance.GetFullPath(IconUrl); }
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        // Empty data returns early and leaves every property as it was.
        if (data.isEmpty())
        {
            return;
        }
        Data = data;

        DefaultLevel = 1;

        Id = Data.intValue("id");
        SkillId = Data.intValue("skillId");
        IconUrl = Data.stringValue("iconUrl");
        SkillName = Data.stringValue("skillName");
        SkillDesc = Data.stringValue("skillDesc");
        Levels = Data.listValue("levels");

        ShowName = Common.LocalizedStringForKey(SkillName);
        BattleBaseSkillConfig = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(SkillId, DefaultLevel);
        Tag = BattleBaseSkillConfig.stringValue("name");

        UpdateSkillDesc();

    }

    /// <summary>
    /// Needs Levels and BattleBaseSkillConfig from ReloadData. The skill type decides which values
    /// fill the placeholders: PartCrit uses damageRate then shoot, AllCrit uses duration, and any
    /// other type uses recover then duration.
    /// </summary>
    public void UpdateSkillDesc()
    {
        ShowName = Common.LocalizedStringForKey(SkillName);
        ShowDescList.Clear();
        var desc = Common.LocalizedStringForKey(SkillDesc);
        foreach (var item in Levels)
        {
            var levelInfo = item.toDictionary();
            var level = levelInfo.intValue("skillLevel");
            var name = BattleBaseSkillConfig.stringValue("name");
            var type = EquipmentSkillData.getEquipmentSkillType(name);
            var skillConfig = ConfigHandler<SkillDataHandler>.Instance.GetSkillConfig(SkillId, level);
            string levelDesc;
            if (type == EquipmentSkillType.PartCrit)
            {
                levelDesc = string.Format(desc, skillConfig.floatValue("damageRate"), skillConfig.intValue("shoot"));
            }
            else if (type == EquipmentSkillType.AllCrit)
            {
                levelDesc = string.Format(desc, skillConfig.floatValue("duration"));
            }
            else
            {
                levelDesc = string.Format(desc, skillConfig.intValue("recover"), skillConfig.floatValue("duration"));
            }

            ShowDescList.Add(levelDesc);
        }
    }

    public string GetShowDescLevelStr(int level)
    {
        // Levels are 1-based, so level 1 reads index 0; a level of 0 or below also reads index 0.
        level = Mathf.Max(0, level - 1);
        return ListConvert.objectValue<string>(ShowDescList, level);
    }
}
