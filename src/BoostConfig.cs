/*
 * Holds boost pop-up settings. ReloadConfig keeps the raw dictionary in Config and copies five
 * keyed values into typed properties, which stay at their defaults (zero or null) until the first
 * call.
 */
using System.Collections.Generic;

public class BoostConfig
{
    public Dictionary<string, object> Config {get;private set;}

    public int BoostPopUpCount{get;private set;}

    public Dictionary<string, object> BoostPopUpManto{get;private set;}

    public float BoostMantoActivateDelay{get;private set;}

    public int BoostPopUpAdsCount{get;private set;}
    
    
    public int BoostPopUpDollarCount{get;private set;}

    public void ReloadConfig(Dictionary<string, object> config)
    {
        // The raw dictionary is kept by reference, so readers of Config see the same object the
        // caller passed.
        this.Config = config;
        this.BoostPopUpCount = config.intValue("boostPopUpCount");
        this.BoostPopUpManto = config.dictionaryValue("boostPopUpManto");
        this.BoostPopUpAdsCount = config.intValue("boostPopUpAdsCount");
        this.BoostPopUpDollarCount = config.intValue("boostPopUpDollarCount");
        this.BoostMantoActivateDelay = config.floatValue("boostMantoActivateDelay");
    }
}
