/*
 * Wraps one shop object config entry, reading its IDs and weight from the dictionary passed to
 * ReloadConfig.
 */
using System.Collections.Generic;

public class WestShopObjectsConfig
{
    #region 属性

    Dictionary<string, object> _config;
    public Dictionary<string, object> Config { get { return _config; } }

    public int ObjectId { get; private set; }
    public int RewardId { get; private set; }
    public int CostId { get; private set; }
    public int Weight { get; private set; }
    #endregion
    public WestShopObjectsConfig()
    {
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        // Keeps the given dictionary itself rather than a copy, and any field missing from it
        // reads as 0.
        _config = config;
        ObjectId = DictionaryConvert.intValue(_config, "objectId", 0);
        RewardId = DictionaryConvert.intValue(_config, "rewardId", 0);
        CostId = DictionaryConvert.intValue(_config, "costId", 0);
        Weight = DictionaryConvert.intValue(_config, "weight", 0);
    }
}
