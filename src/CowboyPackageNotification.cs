/*
 * Declares the string names used to post and subscribe to cowboy package events through
 * NotificationCenter, covering data reloads, use, buy and reward results, new-package checks, gold
 * upgrade prompts, and adding or removing cowboy data.
 */
using GameHTTP;
using GameLib.NotificationCenter;

public class CowboyPackageNotification
{
    public const string DataReload = "CowboyPackageDataReload";
    public const string UseResult = "CowboyPackageUseResult";
    public const string BuyResult = "CowboyPackageBuyResult";
    public const string GetRewardResult = "CowboyPackageGetReward";
    public const string HasNewPackageResult = "HasNewPackageResult";
    public const string PromoteUpgradeGold = "CowboyPromoteUpgradeGold";
    public const string ReloadChecked = "CowboyReloadChecked";
    public const string AddCowboyData = "CowboyAddData";
    public const string RemoveCowboyData = "CowboyRemoveData";
}
