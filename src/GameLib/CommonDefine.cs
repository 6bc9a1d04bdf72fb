/// <summary>
/// The audio ids of the game's sound effects and background loops, as the audio controller
/// names them (the constant's name without the SFX suffix, like "EducationBGM" and
/// "BattleBGM" for the music).
/// </summary>
public static class CommonDefine
{
    public const string AddDollarLoopSFX = "AddDollarLoop";
    public const string AddGoldSFX = "AddGold";
    public const string BarBGMSFX = "BarBGM";
    public const string BlowOpenMantoSFX = "BlowOpenManto";
    public const string BulletAddedSFX = "BulletAdded";
    public const string BulletsLoadedSFX = "BulletsLoaded";
    public const string BuyProductSFX = "BuyProduct";
    public const string CowboySkillsSFX = "CowboySkills";
    public const string DefeatSFX = "Defeat";
    public const string DepotLevelUpSFX = "DepotLevelUp";
    public const string DigSFX = "Dig";
    public const string DrawSFX = "Draw";
    public const string FriendshipSFX = "Friendship";
    public const string FuseCompleteSFX = "FuseComplete";
    public const string GetComplexSFX = "GetComplex";
    public const string KOSFX = "KO";
    public const string LevelUpSFX = "LevelUp";
    public const string NewMailSFX = "NewMail";
    public const string OpenChestSFX = "OpenChest";
    public const string OpenJuniorPackageSFX = "OpenJuniorPackage";
    public const string OpenSeniorPackageSFX = "OpenSeniorPackage";
    public const string OrderCompleteSFX = "OrderComplete";
    public const string PopupWindowSFX = "PopupWindow";
    public const string ShootingSFX = "Shooting";
    public const string ShopBGMSFX = "ShopBGM";
    public const string TimeSavingSuccessSFX = "TimeSavingSuccess";
    public const string TradeBGMSFX = "TradeBGM";
    public const string UnlockModeSFX = "UnlockMode";
    public const string VictorySFX = "Victory";
}
