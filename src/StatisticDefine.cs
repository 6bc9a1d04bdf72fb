/// <summary>
/// String constants for analytics: event names, parameter names and parameter values, grouped by
/// the section comments in the class.
/// </summary>
public class StatisticDefine
{
    /// <summary>
    /// The only event name in this class; every other constant is a parameter name or a parameter
    /// value.
    /// </summary>
    public const string EventNameActivateManto = "activate_manto";

    // 通用
    public const string ParamNameUserId = "user_id";
    public const string ParamNameUserLevel = "user_level";
    public const string ParamNameGuideId = "guide_id";
    public const string ParamNameStepId = "step_id";
    public const string ParamNameMantoId = "manto_id";

    // Event - Sign Up
    public const string ParamValueSignUpMethodFB = "fb";
    public const string ParamValueSignUpMethodGuest = "guest";

    // 钻石消耗
    public const string ParamValueVirtualCurrencyNameBucks = "bucks";
    /// <summary>
    /// These item names all share the "bucks" currency section; several end in an underscore while
    /// others are complete words.
    /// </summary>
    public const string ParamValueItemNameFuseSlot = "fuse_slot_";
    public const string ParamValueItemNameCowboyPackage = "cowboy_package_";
    public const string ParamValueItemNameRefreshCupRankEnemy = "refresh_cup_rank_enemy";
    public const string ParamValueItemNameDecoration = "decoration_";
    public const string ParamValueItemNameGiftPack = "gift_pack_";
    public const string ParamValueItemNameShopProduct = "shop_product_";
    public const string ParamValueItemNameSpeedFuseSlot = "speed_fuse_slot";
    public const string ParamValueItemNameStorage = "storage_";
    public const string ParamValueItemNameRename = "rename";
    public const string ParamValueItemNameWestShopRefresh = "west_shop_refresh";
    public const string ParamValueItemNameWestShop = "west_shop_";
}
