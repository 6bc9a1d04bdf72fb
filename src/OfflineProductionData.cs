/*
 * Turns an offline-production server payload into rewards the client can show. `ReloadData` stores
 * the payload, resets the ad and VIP flags, and splits each production line into either gold
 * (lines with a nonzero `mantoId` whose object type is `resource`) or an item reward in
 * `pveIdleRewards`. Counts are divided by the VIP multiplier when `useVipPrivilege` is set, which
 * gives the base amount. `Multiple` then gives the factor the UI should apply, based on whether
 * the player chose the VIP bonus or watched an ad.
 */
using System.Collections.Generic;

public class OfflineProductionData : IReloadData
{
    //用于优化体验，看广告获得多倍离线时长的奖励
    public bool hasViewAds = false;
    //用于优化体验，开启VIP收益时间收益特权
    public bool hasVipEffect = false;

    public Dictionary<string, object> Data
    {
        get;
        private set;
    }
    public List<object> productions
    {
        get;
        private set;
    }
    public int time
    {
        get;
        private set;
    }
    public bool isUseVipPrivilege
    {
        get;
        private set;
    }
    public long goldCount
    {
        get;
        private set;
    }
    public List<ObjectKeyCount> pveIdleRewards
    {
        get;
        private set;
    }
    /// <summary>
    /// In VIP mode, the VIP multiplier applies only once `hasVipEffect` is set; otherwise the ad
    /// factor is `adsMultiple + 1`. For example, `adsMultiple` 2 after an ad gives 3. Without the
    /// chosen bonus, the factor is 1.
    /// </summary>
    public int Multiple
    {
        get
        {
            if( isUseVipPrivilege )
            {
                var vipData = DataHandler<VipDataHandler>.Instance.GetVipData();
                int multiple = hasVipEffect ? vipData.ConfigData.Multiplier : 1;
                return multiple;
            }
            else
            {
                int multiple = hasViewAds ? ConfigHandler<CommonDataHandler>.Instance.adsMultiple + 1 : 1;
                return multiple;
            }
        }
    }

    /// <summary>
    /// An empty payload leaves every earlier value in place, including the ad and VIP flags. A
    /// non-empty payload replaces `Data` outright rather than merging it.
    /// </summary>
    public void ReloadData( Dictionary<string, object> data )
    {
        if( DictionaryConvert.isEmpty( data ) )
        {
            return;
        }
        Data = data;
        // Each new payload clears both choice flags, so `Multiple` reports 1 until the player opts
        // in again.
        hasViewAds = false;
        hasVipEffect = false;

        productions = DictionaryConvert.listValue( Data, "production" );
        time = DictionaryConvert.intValue( Data, "time" );
        isUseVipPrivilege = DictionaryConvert.boolValue( Data, "useVipPrivilege" );
        // `multi` stays 1 unless the server says the VIP privilege was used, and then it is the
        // VIP multiplier.
        int multi = 1;
        if( isUseVipPrivilege )
        {
            var vipData = DataHandler<VipDataHandler>.Instance.GetVipData();
            multi = vipData.ConfigData.Multiplier;
        }
        pveIdleRewards = new List<ObjectKeyCount>();
        goldCount = 0;
        foreach( var production in productions )
        {
            var productionData = ObjectConvert.toDictionary( production );
            int lineConfigId = DictionaryConvert.intValue( productionData, "lineConfigId" );
            // Integer division gives the base count. For example, a server count of 300 with a
            // multiplier of 3 stores 100, and a count of 301 also stores 100.
            long count = DictionaryConvert.longValue( productionData, "count" ) / multi;
            int mantoId = DictionaryConvert.intValue( productionData, "mantoId" );
            var productLineConfig = DataHandler<ProductLineDataHandler>.Instance.GetConfigData( lineConfigId );
            var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig( productLineConfig.ObjectKey );
            // Lines with a nonzero `mantoId` add to `goldCount` only when their object type is
            // `resource`; any other type on such a line is dropped.
            if( mantoId != 0 )
            {
                if( objectConfig.Type == "resource" )
                {
                    goldCount += count;
                }
            }
            else
            {
                // Lines with `mantoId` 0 become item rewards keyed by the production line's object
                // key.
                var objectCount = new ObjectKeyCount( productLineConfig.ObjectKey, count );
                pveIdleRewards.Add( objectCount );
            }
        }
    }

}
