/*
 * Defines the string keys used to post and observe foreman events. These cover single-item and
 * list reloads, hire, fire, assign and remove results, skill triggering and cooldown speed-up, and
 * weapon and armor changes. Upgrade, star, tier and appearance updates have keys too. Each value
 * must stay distinct so listeners never receive unrelated posts.
 */
using UnityEngine;

using GameLib.NotificationCenter;
using GameHTTP;

public class ForemanNotification
{
	public const string DataReload = "ForemanDataReload";
    public const string DataReloadList = "ForemanDataReloadList";

    public const string HireForemanResult 		 		 = "HireForemanResult";
	public const string FireForemanResult 		 		 = "FireForemanResult";
    public const string AssignForemanResult = "AssignForemanResult";
    public const string RemoveForemanResult = "RemoveForemanResult";
    public const string TriggerSkillResult = "ForemanTriggerSkillResult";
	public const string AddWeaponResult			 		 = "ForemanAddWeaponResult";
	public const string RemoveWeaponResult		 		 = "ForemanRemoveWeaponResult";
	public const string AddArmorResult			 		 = "ForemanAddArmorResult";
	public const string RemoveArmorResult		 		 = "ForemanRemoveArmorResult";
	/// <summary>
	/// Several values differ from their constant names; for example, UpdateEquipment is
	/// "UpdateEquipmentNotification". Listeners match on the string value, not the name.
	/// </summary>
	public const string UpdateEquipment                  = "UpdateEquipmentNotification";
	public const string UpgradeForeman					 = "UpgradeForemanNotification";
    public const string BatchUpgradeForeman = "BatchUpgradeForemanNotification";
    public const string BatchUpgradeForemanResults = "BatchUpgradeForemanResultsNotification";
    public const string UpgradeStar						 = "UpgradeStarNotification";
    public const string UpgradeTier                      = "UpgradeTierNotification"; 
    public const string SpeedUpSkillCooldownResult 		 = "SpeedUpSkillCooldownResult";
	public const string SetAppearance					 = "SetAppearance";
	public const string MantoAddForeman				  	 = "MantoAddForeman";
	public const string UpgradeForemanRemove			 = "UpgradeForemanRemoveNotification";
    public const string AddNewForemanData                = "AddNewForemanDataNotification";
}
