/*
 * Declares string constants naming weapon notifications for data reloads and upgrade results,
 * mirroring the armor names; listeners match them by exact string value.
 */
using GameHTTP;
using Google.Protobuf;
using Proyecto26;
using UnityEngine;
using UnityEngine.Profiling;
using Wanderer;

public class WeaponNotification
{
    public const string DataReload = "WeaponDataReloadNotification";
    public const string DataReloadList = "WeaponDataReloadListNotification";
    public const string WeaponUpgradeLevelResult = "WeaponUpgradeLevelResultNotification";
    public const string WeaponUpgradeStarResult = "WeaponUpgradeStarResultNotification";
    public const string WeaponUpgradeResultEndoOfTheAnimation = "WeaponUpgradeResultEndoOfTheAnimationResultNotification";
}
