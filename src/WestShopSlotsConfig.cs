/*
 * Builds a slot config from a dictionary, with one WestShopObjectsConfig for each entry of the
 * nested "objects" map.
 */
using System.Collections.Generic;

public class WestShopSlotsConfig
{
    #region 属性

    Dictionary<string, object> _config;
    public Dictionary<string, object> Config { get { return _config; } }

    public int SlotId { get; private set; }
    public Dictionary<int,WestShopObjectsConfig> Objects { get; private set; }
    #endregion
    public WestShopSlotsConfig()
    {
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        _config = config;
        SlotId = DictionaryConvert.intValue(_config, "slotId", 0);
        // Objects is rebuilt on each reload. Keys are converted to int, and two keys that convert
        // to the same int make Add throw.
        Objects = new Dictionary<int, WestShopObjectsConfig>();
        Dictionary<string, object> objectsDictionary = DictionaryConvert.dictionaryValue(_config, "objects", null);
        foreach (var item in objectsDictionary)
        {
            var objectsConfig = new WestShopObjectsConfig();
            objectsConfig.ReloadConfig(ObjectConvert.toDictionary(item.Value, null));
            Objects.Add(ObjectConvert.toInt(item.Key,0), objectsConfig);
        }
    }
}
