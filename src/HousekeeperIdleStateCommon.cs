/*
 * Holds two static tables of housekeeper lines, keyed by id: lines said automatically and lines
 * said on click. The static constructor fills each table once, with ids 1 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class HousekeeperIdleStateCommon
{
    #region 动画修改
    /// <summary>
    /// Public static fields, so any caller can replace these tables or change their entries.
    /// </summary>
    public static Dictionary<int, string> AutoSayDic;
    public static Dictionary<int, string> ClickSayDic;

    static HousekeeperIdleStateCommon()
    {
        AutoSayDic = new Dictionary<int, string>();
        AutoSayDic.Add(1, "Work hard! It's worth it!");
        AutoSayDic.Add(2, "My dream is to be a tycoon.");
        AutoSayDic.Add(3, "I can help you look after your town.");

        ClickSayDic = new Dictionary<int, string>();
        ClickSayDic.Add(1, "At your service, my lord.");
        ClickSayDic.Add(2, "Yes, my lord.");
        ClickSayDic.Add(3, "What can I do for you, my lord?");
    }
    #endregion
}
