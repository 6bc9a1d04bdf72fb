/*
 * Wraps a sift pool config read from a dictionary, keyed by user level.
 */
using System.Collections.Generic;

public class WestShopSiftPoolConfig
{
    #region 属性
    Dictionary<string, object> _config;
    public Dictionary<string, object> Config { get { return _config; } }
    public int UserLevel { get; private set; }
    public Dictionary<int,WestShopSlotsConfig> Slots { get; private set; }
    #endregion
    public WestShopSiftPoolConfig()
    {
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        _config = config;
        UserLevel = DictionaryConvert.intValue(_config, "userLevel", 0);
        // Each reload replaces Slots with a new empty dictionary, dropping any slots added before.
        Slots = new Dictionary<int, WestShopSlotsConfig>();
    }
}
