/*
 * Shows one battle-team slot: the assigned foreman's avatar, level and stars, the equipped weapon
 * and armor, and a red point when the slot is incomplete. The owning list or a notification calls
 * reload with a ForemanData (null for an empty slot), which stores it in foremanData and redraws
 * from the weapon and armor caches. Each registered notification redraws from the stored
 * foremanData, so equipment and upgrade changes show without the owner acting. Clicking the slot
 * opens BattlePrepareEquipWindow for the stored foreman. Handlers are registered in awake and
 * removed in Dispose.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using GameLib.CommonLib;
using EducationCmd;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class BattleTeamCellNode: GComponent
	{
		/// <summary>
		/// Last data passed to reload; null means an empty slot. The notification handlers and the
		/// click handler read it.
		/// </summary>
		public ForemanData foremanData;
		public Controller status;
		public GImage bg;
		public GComponent foremanNode;
		public HeroEquipmentNode weaponNode;
		public HeroEquipmentNode armorNode;
		public GImage redPoint;
		public GImage noForemanBg;
		public GTextField teamLabel;
		public const string URL = "ui://i5c3g3lshyyhtadion";

		/// <summary>
		/// FairyGUI's base ConstructFromResource builds the children and calls ConstructFromXML, so
		/// every field is bound before awake uses them.
		/// </summary>
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.awake();
		}

		/// <summary>
		/// All nine handlers redraw with the stored foremanData rather than data from the message,
		/// so they re-read the equipment caches for the same foreman.
		/// </summary>
		private void awake()
		{
			NotificationCenter.Default.Register("ForemanAddArmorResult", this, (msg) => {
				reload(this.foremanData);
			});
			NotificationCenter.Default.Register("ForemanAddWeaponResult", this, (msg) => {
				reload(this.foremanData);
			});

			NotificationCenter.Default.Register("ForemanRemoveArmorResult", this, (msg) => {
				reload(this.foremanData);
			});

			NotificationCenter.Default.Register("ForemanRemoveWeaponResult", this, (msg) => {
				reload(this.foremanData);
			});

			NotificationCenter.Default.Register("UpdateEquipmentNotification", this, (msg) => {
				reload(this.foremanData);
			});
			NotificationCenter.Default.Register("ArmorUpgradeResultEndoOfTheAnimationResultNotification", this, (msg) => {
				reload(this.foremanData);
			});
			NotificationCenter.Default.Register("WeaponUpgradeResultEndoOfTheAnimationResultNotification", this, (msg) => {
				reload(this.foremanData);
			});
			NotificationCenter.Default.Register("UpgradeStarNotification", this, (msg) => {
				reload(this.foremanData);
			});
			NotificationCenter.Default.Register("UpgradeForemanNotification", this, (msg) => {
				reload(this.foremanData);
			});
			onClick.Add(showBattlePrepareEquipWindow);
		}

		/// <summary>
		/// Unregisters before the base dispose so no later notification calls reload on a disposed
		/// node.
		/// </summary>
		public override void Dispose()
		{
			destory();
			base.Dispose();
		}
		
		/// <summary>
		/// Each RemoveRegister here matches one Register in awake; a name added there must also be
		/// added here.
		/// </summary>
		private void destory() 
		{
			NotificationCenter.Default.RemoveRegister("ForemanRemoveWeaponResult", this, null);
			NotificationCenter.Default.RemoveRegister("ForemanRemoveArmorResult", this, null);
			NotificationCenter.Default.RemoveRegister("ForemanAddArmorResult", this, null);
			NotificationCenter.Default.RemoveRegister("ForemanAddWeaponResult", this, null);
			NotificationCenter.Default.RemoveRegister("UpdateEquipmentNotification", this, null);
			NotificationCenter.Default.RemoveRegister("WeaponUpgradeResultEndoOfTheAnimationResultNotification", this, null);
			NotificationCenter.Default.RemoveRegister("ArmorUpgradeResultEndoOfTheAnimationResultNotification", this, null);
			NotificationCenter.Default.RemoveRegister("UpgradeStarNotification", this, null);
			NotificationCenter.Default.RemoveRegister("UpgradeForemanNotification", this, null);
		}

		/// <summary>
		/// The status page and both equipment backgrounds are set before the null check, so a null
		/// call still switches the slot to "none" and both slots to "empty".
		/// </summary>
		public void reload(ForemanData data)
		{
			status.selectedPage = data == null ? "none" : "have";
			var weapon = weaponNode;
			var armor = armorNode;
			
			weapon.bgStatus.selectedPage = data != null ? "normal" : "empty";
			armor.bgStatus.selectedPage = data != null ? "normal" : "empty";

			// Stored before getTeamHadSeniorGradeStatus, which reads the field rather than the
			// argument.
			foremanData = data;

			getTeamHadSeniorGradeStatus();

			if (data == null) {
				return;
			}

			var foreman = foremanNode as CommonUI.ForemanAvatarNode;
			foreman.avatarIcon.url = data.Config.FullHeadUrl;
			foreman.levelNode.title = ObjectConvert.toString(data.Level, null);
			// Grade sets the star list's item count directly, so a grade of 3 renders three star
			// items.
			foreman.starNode.list.numItems = data.Grade;

			// Instance id 0 is what getTeamHadSeniorGradeStatus treats as no weapon. When the
			// cache has no entry, only the background page changes below; icon, stars and level
			// are left as they were.
			var weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(data.WeaponInstanceId);
			if (weaponData != null) {
				var starNode = weapon.starNode as CommonUI.StarGradeNode;
				starNode.reload(weaponData.Grade);
				weapon.iconNode.url = weaponData.Config.HeadFGUIUrl;

				var levelNode = weapon.levelNode as CommonUI.EquipmentLevelNode;
				levelNode.reload(weaponData.Level);
			}
			weapon.bgStatus.selectedPage = weaponData != null ? "normal" : "empty";

			var armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(data.ArmorInstanceId);
			if (armorData != null) {
				var starNode = armor.starNode as CommonUI.StarGradeNode;
				starNode.reload(armorData.Grade);
				armor.iconNode.url = armorData.Config.HeadFGUIUrl;

				var levelNode = armor.levelNode as CommonUI.EquipmentLevelNode;
				levelNode.reload(armorData.Level);
			}
			armor.bgStatus.selectedPage = armorData != null ? "normal" : "empty";
		}

		/// <summary>
		/// Shows the red point for the first missing piece, checked in order: no foreman, then
		/// weapon id 0, then armor id 0. For example, a foreman with weapon 12 and armor 0 passes
		/// the first two checks and ends visible.
		/// </summary>
		private void getTeamHadSeniorGradeStatus()
		{
			redPoint.visible = foremanData == null;
			if (redPoint.visible) return;

			redPoint.visible = foremanData.WeaponInstanceId == 0;
			if (redPoint.visible) return;

			redPoint.visible = foremanData.ArmorInstanceId == 0;
			if (redPoint.visible) return;
		}

		/// <summary>
		/// foremanData may be null here when the slot is empty; it is passed to the window
		/// unchanged.
		/// </summary>
		private void showBattlePrepareEquipWindow()
		{
			var window = new BattlePrepareEquipWindow(foremanData, null);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}
		
		public static BattleTeamCellNode CreateInstance()
		{
			return (BattleTeamCellNode)UIPackage.CreateObject("EducationUI", "BattleTeamCellNode");
		}

		/// <summary>
		/// Children are bound by position in the package layout, so reordering them there breaks
		/// these casts.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.status = this.GetControllerAt(0);
			this.bg = (GImage)this.GetChildAt(0);
			this.foremanNode = (GComponent)this.GetChildAt(1);
			this.weaponNode = (HeroEquipmentNode)this.GetChildAt(2);
			this.armorNode = (HeroEquipmentNode)this.GetChildAt(3);
			this.redPoint = (GImage)this.GetChildAt(4);
			this.noForemanBg = (GImage)this.GetChildAt(5);
			this.teamLabel = (GTextField)this.GetChildAt(7);
		}
	}
}
