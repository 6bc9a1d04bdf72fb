/*
 * Decides when a Boost pop-up is shown to non-VIP players, using daily counters kept in user
 * defaults: money usage, ad views and pop-ups shown today. initCount runs when config loads and
 * resets these counters when the day changes. checkShow and checkCanMantoShow set isShowBoost and
 * count each pop-up against the daily cap from BoostConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;


public class BoostNotification
{
    public const string DataReload = "BoostDataReload";
}

public class BoostDataHandler : DataHandler<BoostDataHandler> {
    
    public const string BoostAds = "BoostAdsCount"; 
    public const string BoostUseDollar = "BoostUsageDollarCount";
    
    public const string BoostPopUpCount = "BoostPopUpCount";
    public const string BoostNewDay = "BoostNewDay";
    public bool isShowBoost = false;
    
    public BoostConfig BoostConfig { get; private set; }


    protected override void OnInit()
    {
        _configRelativeURL = "boost.json";
        _tableName = "boost";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        Dictionary<string, object> config = _config.dictionaryValue("config");
        BoostConfig = new BoostConfig();
        BoostConfig.ReloadConfig(config);
        
        initCount();
    }


    public void checkCanMantoShow(string mantoId)
    {
        if (VipDataHandler.Instance.GetVipData().IsVip)
        {
            return;
        }

        var boostCurrent = Common.IntegerFromUserDefaults(BoostPopUpCount);
        if (boostCurrent >= BoostConfig.BoostPopUpCount)
        {
            return;
        }
        
        // A pop-up for this id shows only when the config's BoostPopUpManto map marks the id true,
        // and each shown pop-up counts toward today's cap.
        bool canShow = BoostConfig.BoostPopUpManto.tryGetBoolValue(mantoId);
        if (canShow)
        {
            reloadCount(BoostPopUpCount);
            isShowBoost = true;

        }
      
    }
    
    
    

    public void checkShow(string key)
    {
        if (VipDataHandler.Instance.GetVipData().IsVip)
        {
            return;
        }
        
        if (!checkCanShowBoost())
        {
            return;
        }

        var boostCurrent = Common.IntegerFromUserDefaults(BoostPopUpCount);
        if (boostCurrent >= BoostConfig.BoostPopUpCount)
        {
            return;
        }

        //增加统计
        reloadCount(key);
               
        var currentCount = Common.IntegerFromUserDefaults(key);
        if (key == BoostAds)
        {
            return;
        }
        
        // Exact equality makes the threshold fire once per day, when the counter first reaches it;
        // later calls pass it by.
        if ((currentCount == BoostConfig.BoostPopUpDollarCount && key == BoostUseDollar) || (currentCount == BoostConfig.BoostPopUpAdsCount && key == BoostAds ))
        {
            isShowBoost = true;
            //弹出Boost，增加今日弹出次数
            reloadCount(BoostPopUpCount);
        }

     
  
    }

    /** 检测是否可以弹出Boost会飞界面   */
    private bool checkCanShowBoost()
    {
        int boostCurrent = Common.IntegerFromUserDefaults(BoostPopUpCount);
        if (boostCurrent >= BoostConfig.BoostPopUpCount)
        {
            return false;
        }

        return true;
    }

    

    private void reloadCount(string key)
    {
        int boostCurrent = Common.IntegerFromUserDefaults(key);
        boostCurrent += 1;
        Common.SetIntegerToUserDefaults(boostCurrent, key);
    }

    //初始化每日次数，凌晨刷新
    public void initCount()
    {
        // Compares the stored day of month with today's; any difference resets all three counters
        // to 0 and stores the new day.
        int currentDay = DateTime.Now.Day;
        
        if (Common.IntegerFromUserDefaults(BoostNewDay) != currentDay)
        {
            Common.SetIntegerToUserDefaults(currentDay, BoostNewDay);
            Common.SetIntegerToUserDefaults(0, BoostUseDollar);
            Common.SetIntegerToUserDefaults(0, BoostAds);
            Common.SetIntegerToUserDefaults(0, BoostPopUpCount);
        }
    }
}
