/*
 * Holds string constants used as localization lookup keys, plus one popup notification name.
 */
using UnityEngine;
using Core;


public class LocalizableDefineKey
{
    public const string UnlockSystemBattleTabKey = "battleTab";
    public const string UnlockSystemTradeTabKey = "tradeTab";
    public const string UnlockSystemWeaponTabKey = "weaponTab";
    public const string UnlockSystemMatesTabKey = "matesTab";

    /// <summary>
    /// {0} is a composite-format placeholder, so formatting with 3 gives "ServerErrorKey3" and each
    /// error code reaches its own entry.
    /// </summary>
    public const string ServerErrorKey = "ServerErrorKey{0}";

    public const string LoadingTipsKey = "loadingtips{0}";

    /// <summary>
    /// Here the placeholder sits inside the key: formatting with 2 gives "vip2buyraidtimestips".
    /// </summary>
    public const string VIPTipsKey = "vip{0}buyraidtimestips";

    public const string TradeCongratDescKey = "TradeCongratDesc{0}";

    public const string LocalNotificationContentLogin = "LocalNotificationContentLogin";

    public const string LocalNotificationContentMantoUnlock = "LocalNotificationContentMantoUnlock";

    public const string RegisterNotificationWhenMantoUnlockDesc = "RegisterNotificationWhenMantoUnlockDesc";
    public const string RegisterNotificationWhenTicketRecoverDesc = "RegisterNotificationWhenTicketRecoverDesc";
    public const string RegisterNotificationWhenCowboySkillCDRecoverDesc = "RegisterNotificationWhenCowboySkillCDRecoverDesc";
    public const string RegisterNotificationWhenEmailRewardDidNotReceiveDesc = "RegisterNotificationWhenEmailRewardDidNotReceiveDesc";
    public const string RegisterNotificationWhenAllFuseCompleteDesc = "RegisterNotificationWhenAllFuseCompleteDesc";
    public const string RegisterNotificationWhenAllSpeedUpPropsCompleteDesc = "RegisterNotificationWhenAllSpeedUpPropsCompleteDesc";
}

public class PopupNotification
{
    public const string OptionUpdate = "OptionUpdate";
}
