/*
 * Collects everything a battle starts from: the AI and battle setting tables, the player's and
 * opponent's raw data, the prepared foreman lists, mode and stage identifiers, and the replay
 * state. InitData fills any empty table from the config handlers. SetUploadData and SetMatchData
 * turn each foreman into a battle-ready dictionary through HandlerForemanData, which merges the
 * base config with grade attributes, equipment and skills and computes a power. The AI tables must
 * be loaded before any foreman is processed, since HandlerForemanData reads them.
 */
using System.Collections.Generic;

public class BattleInput
{
    // battle map config
    public Dictionary<string, object> BattleForemanAIConfig;
    public Dictionary<string, object> BattleForemanOtherAIConfig;
    public Dictionary<string, object> BattleConfig;
    public Dictionary<string, object> UserData;
    public Dictionary<string, object> MatchData;
    public long plunderGold;
    public List<Dictionary<string, object>> SelfForemanList;
    public List<Dictionary<string, object>> EnemyForemanList;

    /// <summary>
    /// Counter behind GetBuffId; ClearData resets it to zero.
    /// </summary>
    private int _buffIconId;

    public string ReplayString;
    public BattleModeType battleModeType;
    public Battle.ReplayState ReplayState;
    public int logId;
    public int chapterId;
    public int raidId;
    public int stageId;
    public string chapterName;
    public string stageName;
    public bool HadTipsAni;
    public int layerId;
    
    public bool IsCowboyWeaker;

    public BattleInput()
    {
        SelfForemanList = new List<Dictionary<string, object>>();
        EnemyForemanList = new List<Dictionary<string, object>>();
    }

    /// <summary>
    /// Only tables reported as empty are replaced, so tables assigned before this call are kept.
    /// </summary>
    public void InitData()
    {
        if (BattleForemanAIConfig.isEmpty())
        {
            BattleForemanAIConfig = ConfigHandler<HeroDataHandler>.Instance.GetHeroConfig();
        }

        if (BattleForemanOtherAIConfig.isEmpty())
        {
            BattleForemanOtherAIConfig = ConfigHandler<HeroAIPoolDataHandler>.Instance.GetHeroConfig();
        }

        if (BattleConfig.isEmpty())
        {
            BattleConfig = ConfigHandler<BattleSettingDataHandler>.Instance.GetSettingConfig();
        }
    }

    /// <summary>
    /// Increments before returning, so the first id after construction or ClearData is 1 and each
    /// call gives the next integer.
    /// </summary>
    public int GetBuffId()
    {
        _buffIconId++;

        return _buffIconId;
    }

    /// <summary>
    /// Reused by every getEnemyForemanList call, and each call clears it, so a caller holding the
    /// returned list sees it replaced by the next call.
    /// </summary>
    List<Dictionary<string, object>> _getEnemyForemanList = new List<Dictionary<string, object>>();

    /// <summary>
    /// Adds each processed foreman's power onto power rather than resetting it, so the caller sets
    /// the starting value. hadBoss only goes from false to true: once a boss is seen, or if it was
    /// already true on entry, later foremen are not checked.
    /// </summary>
    public List<Dictionary<string, object>> getEnemyForemanList(Dictionary<string, object> userData, ref long power, ref bool hadBoss)
    {
        _getEnemyForemanList.Clear();
        var battleTeam = userData.dictionaryValue("battleTeam");
        List<object> foremans = battleTeam.listValue("foreman");
        foreach (var item in foremans)
        {
            var forman = item.toDictionary();
            var foremanData = HandlerForemanData(forman);
            var foremanPower = foremanData.longValue("power");
            power += foremanPower;
            _getEnemyForemanList.Add(foremanData);
            if (!hadBoss)
            {
                var isBoss = foremanData.boolValue("isBoss");
                hadBoss = isBoss;
            }
        }
        return _getEnemyForemanList;
    }

    public void SetUploadData(Dictionary<string, object> userData)
    {
        // Both are reset before the scan, so an empty foreman list leaves id 0 and index 0.
        DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanId = 0;
        DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanIndex = 0;
        UserData = userData.deepCopy();
        SelfForemanList.Clear();
        long lowestPower = 0;
        List<object> foremans = UserData.listValue("foreman");
        var selfForemanList = foremans.deepCopy();
        int index = 0;
        foreach (var item in selfForemanList)
        {
            var forman = item.toDictionary();
            var foremanData = HandlerForemanData(forman);
            var foremanPower = foremanData.longValue("power");
            var foremanId = foremanData.intValue("foremanInstanceId");
            // A lowestPower of 0 means no candidate yet. After that only a strictly lower power
            // takes over, so ties keep the earlier foreman. Example: powers 500, 300 and 400
            // record index 1 with that foreman's id.
            if (lowestPower == 0)
            {
                lowestPower = foremanPower;
                DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanId = foremanId;
                DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanIndex = index;
            }
            else
            {
                if (foremanPower < lowestPower)
                {
                    lowestPower = foremanPower;
                    DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanId = foremanId;
                    DataHandler<BattleDataHandler>.Instance.battleLowestPowerForemanIndex = index;
                }
            }
            SelfForemanList.Add(foremanData);
            index++;
        }
    }

    public void SetMatchData(Dictionary<string, object> matchData)
    {
        MatchData = matchData.deepCopy();
        EnemyForemanList.Clear();
        var battleTeam = matchData.dictionaryValue("battleTeam");
        List<object> foremans = battleTeam.listValue("foreman");
        var enemyForemanList = foremans.deepCopy();
        foreach (var item in enemyForemanList)
        {
            var forman = item.toDictionary();
            EnemyForemanList.Add(HandlerForemanData(forman));
        }

        // A non-empty "replay" entry stores the string and sets RecordAndReplay; a missing or
        // empty entry sets RecordOnly.
        var replayStr = matchData.stringValue("replay");
        if (!string.IsNullOrEmpty(replayStr))
        {
            ReplayString = replayStr;
            ReplayState = Battle.ReplayState.RecordAndReplay;
        }
        else
        {
            ReplayState = Battle.ReplayState.RecordOnly;
        }
    }

    /// <summary>
    /// Compares the summed DefaultGrade of each side's foreman configs. The flag is true only when
    /// the enemy's sum is strictly greater, so a tie gives false.
    /// </summary>
    public void UpdateIsCowboyWeaker()
    {
        var mySum = 0;
        foreach (var item in SelfForemanList)
        {
            var foremanId = item.intValue("foremanId");
            var foreman = DataHandler<ForemanDataHandler>.Instance.GetConfigData(foremanId);
            mySum += foreman.DefaultGrade;
        }

        var enemySum = 0;
        foreach (var item in EnemyForemanList)
        {
            var foremanId = item.intValue("foremanId");
            var foreman = DataHandler<ForemanDataHandler>.Instance.GetConfigData(foremanId);
            enemySum += foreman.DefaultGrade;
        }

        IsCowboyWeaker = enemySum > mySum;
    }

    /// <summary>
    /// Writes its results into the given foreman dictionary and returns that same dictionary. It
    /// adds foremanConfig, foremanURL, foremanGrade, foremanLevel, heroSkills when skills exist,
    /// and power. On the weapon and armor entries it adds iconUrl, plus grade and skillData where
    /// they apply.
    /// </summary>
    private Dictionary<string, object> HandlerForemanData(Dictionary<string, object> foreman)
    {
        var foremanId = foreman.intValue("foremanId");
        var foremanGrade = foreman.intValue("grade");
        var foremanLevel = foreman.intValue("level");
        var heroId = foreman.intValue("heroId");
        var tier = foreman.intValue("tier");
        var skillIds = foreman.dictionaryValue("skillIds");

        var foremanConfigData = DataHandler<ForemanDataHandler>.Instance.GetConfigData(foremanId);
        var foremanConfig = GetBattleForemanConfig(foremanId, heroId);

        // Attributes for the foreman's grade, tier and level are merged into foremanConfig before
        // damage and health are read from it.
        var foremanPromoteAttribute = DataHandler<ForemanDataHandler>.Instance.GetBattleAttributes(foremanConfigData.Id, foremanConfigData.DefaultGrade, foremanGrade, tier, foremanLevel);
        DictionaryConvert.addEntriesFromDictionary(foremanConfig, foremanPromoteAttribute);

        foreman["foremanConfig"] = foremanConfig;
        foreman["foremanURL"] = foremanConfigData.FullHeadUrl;
        foreman["foremanGrade"] = foremanGrade;
        foreman["foremanLevel"] = foremanLevel;

        var foremanDamage = foremanConfig.intValue("damage");
        var foremanHealth = foremanConfig.intValue("health");
        var weapon = foreman.dictionaryValue("weapon");
        if (!weapon.isEmpty())
        {
            var weaponId = weapon.intValue("configId");
            var weaponGrade = weapon.intValue("grade");
            var weaponLevel = weapon.intValue("level");
            var weaponConfigData = DataHandler<WeaponDataHandler>.Instance.GetConfigData(weaponId);
            // A grade of 0 falls back to the config's default grade, which is also written back
            // into the weapon entry.
            if (weaponGrade == 0)
            {
                weaponGrade = weaponConfigData.DefaultGrade;
                weapon["grade"] = weaponGrade;
            }
            weapon["iconUrl"] = weaponConfigData.GetObjectData.FullUrl;
            // When the entry has a pveSkill key, the skill is attached only if the weapon has a
            // skill and pveSkill is true; without the key, having a skill is enough.
            if (weapon.ContainsKey("pveSkill"))
            {
                var pveSkill = weapon.boolValue("pveSkill");
                if (weaponConfigData.HadSkill && pveSkill)
                {
                    var skillId = DataHandler<WeaponDataHandler>.Instance.GetGaradeSkill(weaponConfigData.Id, weaponGrade);
                    weapon["skillData"] = ConfigHandler<EquipmentSkillDataHandler>.Instance.GetSkillConfig(skillId, weaponConfigData.SkillId);
                }
            }
            else
            {
                if (weaponConfigData.HadSkill)
                {
                    var skillId = DataHandler<WeaponDataHandler>.Instance.GetGaradeSkill(weaponConfigData.Id, weaponGrade);
                    weapon["skillData"] = ConfigHandler<EquipmentSkillDataHandler>.Instance.GetSkillConfig(skillId, weaponConfigData.SkillId);
                }
            }

            // The weapon changes the damage side of power, and the armor below changes the health
            // side.
            foremanDamage = weaponConfigData.GetDamage(foremanDamage, weaponGrade, weaponLevel);
        }

        var armor = foreman.dictionaryValue("armor");
        if (!armor.isEmpty())
        {
            var armorId = armor.intValue("configId");
            var armorGrade = armor.intValue("grade");
            var armorLevel = armor.intValue("level");
            var armorConfigData = DataHandler<ArmorDataHandler>.Instance.GetConfigData(armorId);
            armor["iconUrl"] = armorConfigData.GetObjectData.FullUrl;
            if (armorGrade == 0)
            {
                armorGrade = armorConfigData.DefaultGrade;
                armor["grade"] = armorGrade;
            }
            if (armor.ContainsKey("pveSkill"))
            {
                var pveSkill = armor.boolValue("pveSkill");
                if (armorConfigData.HadSkill && pveSkill)
                {
                    var skillId = DataHandler<ArmorDataHandler>.Instance.GetGaradeSkill(armorConfigData.Id, armorGrade);
                    armor["skillData"] = ConfigHandler<EquipmentSkillDataHandler>.Instance.GetSkillConfig(skillId, armorConfigData.SkillId);
                }
            }
            else
            {
                if (armorConfigData.HadSkill)
                {
                    var skillId = DataHandler<ArmorDataHandler>.Instance.GetGaradeSkill(armorConfigData.Id, armorGrade);
                    armor["skillData"] = ConfigHandler<EquipmentSkillDataHandler>.Instance.GetSkillConfig(skillId, armorConfigData.SkillId);
                }
            }

            foremanHealth = armorConfigData.GetHealth(foremanHealth, armorGrade, armorLevel);
        }

        // skillIds maps skill id strings to entries with a level. Any id whose battle config for
        // that level is empty is left out of heroSkills, and each kept config has its level stored
        // as heroSkillLevel.
        if (!skillIds.isEmpty())
        {
            // 天赋技能溢出，添加对应等级的skillConfig数据
            var heroSkillsDic = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> item in skillIds)
            {
                var level = item.Value.toDictionary().intValue("level");
                var skillData = ConfigHandler<HeroSkillDataHandler>.Instance.getBattleSkillConfig(item.Key.toInt(), level);
                if (!skillData.isEmpty())
                {
                    skillData["heroSkillLevel"] = level;
                    heroSkillsDic[item.Key] = skillData;
                }
            }
            foreman["heroSkills"] = heroSkillsDic;
        }

        // Power comes from the damage after the weapon and the health after the armor; without
        // equipment the config values are used.
        var foremanPower = DataHandler<ForemanDataHandler>.Instance.ComputePower(foremanDamage, foremanHealth);
        foreman["power"] = foremanPower;
        return foreman;
    }

    private Dictionary<string, object> GetBattleForemanConfig(int foremanId, int heroId)
    {
        foremanId = 1;

        // Hero-specific AI entries, when present, are merged over the base entry.
        var foremanConfig = BattleForemanAIConfig.dictionaryValue(foremanId.toString()).copy();
        var foremanAIConfig = BattleForemanOtherAIConfig.dictionaryValue(heroId.toString());
        if (!foremanAIConfig.isEmpty())
        {
            DictionaryConvert.addEntriesFromDictionary(foremanConfig, foremanAIConfig);
        }
        return foremanConfig;
    }

    /// <summary>
    /// The AI and battle setting tables are not cleared, so a later InitData keeps them.
    /// </summary>
    public void ClearData()
    {
        UserData = null;
        MatchData = null;
        ReplayString = null;
        battleModeType = BattleModeType.None;
        logId = 0;
        chapterId = 0;
        stageId = 0;
        plunderGold = 0;
        chapterName = string.Empty;
        stageName = string.Empty;
        IsCowboyWeaker = false;

        _buffIconId = 0;

        SelfForemanList.Clear();
        EnemyForemanList.Clear();
    }
}
