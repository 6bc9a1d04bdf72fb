/*
 * Keeps one gift pack's server state and timing. ReloadData merges a dictionary into the stored
 * data, re-reads id, effect time, refresh time and buy count, and then fetches the cached config
 * for that id. The times are compared with NTPManger's current time. Reading RemainRefreshTime
 * changes state: once the refresh time has passed, it rolls the times forward by whole config
 * periods and zeroes BuyCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftPackType
{
	public const string cowboyPackage = "cowboyPackage";
	public const string cowboyUpgrade = "cowboyUpgrade";
	public const string decoration = "decoration";
	public const string shopDecoration = "shopDecoration";
	public const string cowboyEquipment = "cowboyEquipment";
	public const string cowboySkill = "cowboySkill";
	public const string cowboyFood = "cowboyFood";
	public const string levelGrowth = "levelGrowth";
	public const string gold = "gold";
	public const string tierPackage = "tierPackage";
	public const string levelGold = "levelGold";
	public const string starterPack = "starterPack";
	public const string speedUpPropsPack = "speedUpPropsPack";
	public const string halloweenDecoration = "halloweenDecoration";
	public const string halloweenCowboy = "halloweenCowboy";
	public const string thanksgivingCowboy = "thanksgivingCowboy";

}

public class EventPackId
{
    public const int starterPack = 11001;
    public const int halloweenCowboy = 13101;
    public const int thanksgivingCowboy = 13102;
}

public class GiftPackData : IReloadData
{
    private Dictionary<string, object> _data = new Dictionary<string, object>();
    public int Id { get; private set; }
    
    public int EffectTime { get; private set; }
    public int RefreshTime { get; private set; }
    public int BuyCount { get; private set; }
    public int UnlockLevel
    {
        get
        {
            return DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockLevel("giftPack", Id);
        }
    }

    public int RemainTime
	{
		// This goes negative once the effect time has passed. For example, EffectTime 900 at time
		// 1000 gives -100.
		get { return EffectTime - NTPManger.Instance.time; }
	}

    public int RemainRefreshTime
    {
        get
        {
            // A refresh time of 0 means there is no refresh cycle, so nothing is rolled forward
            // and 0 is returned.
            if (RefreshTime == 0)
            {
                return 0;
            }

            // A current time equal to RefreshTime takes the else branch and returns 0 without
            // resetting BuyCount.
            if (NTPManger.Instance.time > RefreshTime)
            {
                if (Config.EffectTime > 0 && RemainTime < 0)
                {
                    // Moves an expired effect window forward by whole periods. With EffectTime
                    // 500, time 1250 and period 300, ceil(750/300) = 3, so EffectTime becomes
                    // 1400.
                    int dayCount = Mathf.CeilToInt(1.0f * (NTPManger.Instance.time - EffectTime) / Config.EffectTime);
                    EffectTime += (dayCount * Config.EffectTime);
                }
                // Moves RefreshTime to the first period boundary after now. With RefreshTime 1000,
                // time 1250 and period 100, count = ceil(2.5) = 3, so RefreshTime becomes 1300 and
                // 50 is returned.
                int count = Mathf.CeilToInt(1.0f * (NTPManger.Instance.time - RefreshTime) / Config.RefreshTime);
                RefreshTime += (count * Config.RefreshTime);
                BuyCount = 0;
                return RefreshTime - NTPManger.Instance.time;
            }
            else
            {
                return RefreshTime - NTPManger.Instance.time;
            }
        }
    }

    public Dictionary<string, object> Data
    {
        get { return _data; }
    }

    public GiftPackConfig Config { get; private set; }
	
	public void ReloadData(Dictionary<string, object> data)
	{
		if (data.isEmpty())
		{
			return;
		}
		// Merging keeps keys that are missing from the new dictionary, so a partial update leaves
		// earlier values in place.
		_data.addEntriesFromDictionary(data);
		Id = _data.intValue("id");
		EffectTime = _data.intValue("effectTime");
        RefreshTime = _data.intValue("refreshTime");
        BuyCount = _data.intValue("buyCount");

		// This must come after Id is read, because the config is looked up by that id.
		Config = DataHandler<GiftPackDataHandler>.Instance.GetCacheConfig(Id);
	}
}
