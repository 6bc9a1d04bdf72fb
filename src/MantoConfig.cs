/*
 * Parses mine settings from config dictionaries. MantoConfig reads one mine's fields and resolves
 * its linked unlock-system and product-line configs through the data handlers.
 * MantoMileageRewardConfig builds one MileageRewardConfig per entry of a mine's reward table, and
 * each entry is read by its own ReloadConfig. Every ReloadConfig leaves the object unchanged when
 * given an empty dictionary.
 */
using System.Collections.Generic;

public class MantoConfig
{
    public Dictionary<string, object> Config { get; private set; }
    public int Id { get; private set; }
    public string Name { get; private set; }
    public int GoldLine { get; private set; }   //金币产线
    public int OreLine { get; private set; }    //原石产线
    public ProductLineConfig GoldLineConfig { get; private set; }
    public ProductLineConfig OreLineConfig { get; private set; }
    public int UnlockUserLevel { get; private set; }
    public int UnlockCostId { get; private set; }
    public int UnlockCostTime { get; private set; }
    public int ViewAdLimit { get; private set; }
    public int NeedForemanGrade { get; private set; }
    public int OreLimit { get; private set; }
    public int MinusGoldViewAdLimit { get; private set; }    //广告减少产出 金币 次数
    public int MinusGoldPercentage { get; private set; }       //广告减少产出 数量
    public int ViewAdMinimumTime { get; private set; }  //广告加速时间
    public long ViewAdMinimumGold { get; private set; }  //广告最小收益
    public int ActivateRewardId { get; private set; }  //激活奖励
    public UnlockSystemConfig UnlockSystemConfig { get; private set; }

    public struct Keys
    {
        public const string id = "id";
        public const string name = "name";
        public const string goldLine = "goldLine";
        public const string oreLine = "oreLine";
        public const string needForemanGrade = "needForemanGrade";
        public const string oreLimit = "oreLimit";
        public const string unlock = "unlock";
        public const string viewAdLimit = "viewAdLimit";
        public const string minusGoldViewAdLimit = "minusGoldViewAdLimit";
        public const string minusPercentage = "minusPercentage";
        public const string viewAdMinimumTime = "viewAdMinimumTime";
        public const string viewAdMinimumGold = "viewAdMinimumGold";
        public const string activateRewardId = "activateRewardId";
        public struct UnlockKeys
        {
            public const string costId = "costId";
            public const string costTime = "costTime";
        }
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        // An empty dictionary keeps the previous values; any other dictionary overwrites every
        // property below.
        if (config.isEmpty()) return;
        Config = config;

        Id = Config.intValue(Keys.id);
        Name = Config.stringValue(Keys.name);

        var unlock = Config.dictionaryValue(Keys.unlock);
        UnlockCostId = unlock.intValue(Keys.UnlockKeys.costId);
        UnlockCostTime = unlock.intValue(Keys.UnlockKeys.costTime);

        // Takes the shared "manto" unlock config and narrows it to the child keyed by this mine's
        // id as text, so Id must be read first. The unlock level comes from that child.
        UnlockSystemConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockSystemConfig("manto");
        UnlockSystemConfig = UnlockSystemConfig.GetChildSystemConfig(Id.ToString());
        UnlockUserLevel = UnlockSystemConfig.UnlockConditionConfig.Level;

        GoldLine = Config.intValue(Keys.goldLine);
        OreLine = Config.intValue(Keys.oreLine);
        // The two line ids are resolved to product-line configs; MantoData later reads ObjectKey
        // from OreLineConfig.
        GoldLineConfig = DataHandler<ProductLineDataHandler>.Instance.GetConfigData(GoldLine);
        OreLineConfig = DataHandler<ProductLineDataHandler>.Instance.GetConfigData(OreLine);

        ViewAdLimit = Config.intValue(Keys.viewAdLimit);

        NeedForemanGrade = Config.intValue(Keys.needForemanGrade);

        OreLimit = Config.intValue(Keys.oreLimit);
        // MinusGoldPercentage is read from the key minusPercentage, not from a key matching its
        // own name.
        MinusGoldPercentage = Config.intValue(Keys.minusPercentage);
        MinusGoldViewAdLimit = Config.intValue(Keys.minusGoldViewAdLimit);

        ViewAdMinimumTime = Config.intValue(Keys.viewAdMinimumTime);
        // Read as a long, unlike the other numeric fields.
        ViewAdMinimumGold = Config.longValue(Keys.viewAdMinimumGold);

        ActivateRewardId = Config.intValue(Keys.activateRewardId);
    }
}

public class MantoMileageRewardConfig
{
    public Dictionary<string, object> Config { get; private set; }
    /// <summary>
    /// Must be set before ReloadConfig runs, because ReloadConfig copies it into every child reward
    /// config.
    /// </summary>
    public int MantoId;
    public Dictionary<int,MileageRewardConfig> RewardConfigs { get; private set; }

    public MileageRewardConfig GetRewardConfig(int mileageRewardId)
    {
        return RewardConfigs.objectValue(mileageRewardId);
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        if (config.isEmpty()) return;
        Config = config;

        // The table is rebuilt on each reload. Each top-level key is parsed as an integer reward
        // id and its value as that reward's fields; Dictionary.Add throws if two keys parse to the
        // same integer.
        RewardConfigs = new Dictionary<int,MileageRewardConfig>();
        foreach (var pair in Config)
        {
            var config2 = new MileageRewardConfig();
            config2.MantoId = MantoId;
            config2.ReloadConfig(pair.Value.toDictionary());
            RewardConfigs.Add(pair.Key.toInt(), config2);
        }
      
    }
}

public class MileageRewardConfig
{
    public Dictionary<string, object> Config { get; private set; }
    public int MantoId;
    public int Id { get; private set; }
    public int RewardId { get; private set; }
    public long Gold { get; private set; }
	
    public struct Keys
    {
        public const string id = "id";
        public const string rewardId = "rewardId";
        public const string gold = "gold";
    }

    /// <summary>
    /// Reads one reward's id, reward id and gold threshold. MileageRewardClaimData compares Gold
    /// against the mine's best gold to mark the reward completed.
    /// </summary>
    public void ReloadConfig(Dictionary<string, object> config)
    {
        if (config.isEmpty()) return;
        Config = config;

        Id = Config.intValue(Keys.id);
        RewardId = Config.intValue(Keys.rewardId);
        Gold = Config.longValue(Keys.gold);
    }
}
