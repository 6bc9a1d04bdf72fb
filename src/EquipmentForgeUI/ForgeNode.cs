/*
 * Drives the equipment forge screen and keeps its action button in step with the tips node's
 * current page, "upgrade" or "promote". awake wires the child nodes back to this node and
 * registers handlers for the level and star result notifications. reload pushes the equipment into
 * the description, info and tips nodes, then recomputes the button's cost, title and visibility.
 * The gold cost is kept in _goldCount, which promoteBtnEvent later checks before it sends a level
 * or star request. Dispose removes the four registrations made in awake.
 */
using System.Collections.Generic;
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;

namespace EquipmentForgeUI
{
	public class ForgeNode : GComponent
	{
		/// <summary>
		/// Equipment on show; it stays null until the first non-null reload, so both tab handlers
		/// return early without it.
		/// </summary>
		IEquipmentData _equipmentData;
		/// <summary>
		/// Gold cost last set by reloadPromoteBtnStatus, which the upgrade node also calls as
		/// materials are selected; reload resets it to 0 and promoteBtnEvent checks this amount
		/// against owned gold.
		/// </summary>
		long _goldCount;
		/// <summary>
		/// Level captured on reload; the level-result handlers compare it with the data's current
		/// Level, so the upgrade effect plays only when the level has gone up.
		/// </summary>
		int _oldLevel;

		public GGraph bg;
		public ForgeTipsNode tipsNode;
		public EquipmentInfoNode equipmentInfoNode;
		public ForgeDescNode descNode;
		public GButton closeButton;
		public ForgeTabNode tabNode;
		public ForegePromoteButton promoteBtn;
		public GButton grayBtn;
		public GGraph guideTouchNode;

		public const string URL = "ui://2yjnquunu7wk0";

		public override void ConstructFromResource ()
		{
			// The base call builds the children and runs ConstructFromXML, so the child fields are
			// set before awake uses them.
			base.ConstructFromResource ();

			awake ();
		}

		void awake ()
		{
			this.promoteBtn.onClick.Add (promoteBtnEvent);
			this.grayBtn.onClick.Add (grayBtnEvent);

			this.tabNode.promoteTap.onClick.Add (promoteTapEvent);
			this.tabNode.upgradeTap.onClick.Add (upgradeTapEvent);

			// These back-references let the tips, upgrade and info nodes reach tabNode, tipsNode
			// and reloadPromoteBtnStatus, so they must be set before any reload reaches those
			// nodes.
			this.tipsNode.forgeNode = this;
			this.tipsNode.upgradeNode.forgeNode = this;

			this.equipmentInfoNode.forgeNode = this;

			NotificationCenter.Default.Register ("ArmorUpgradeLevelResultNotification", this, (_) => {
				// reload runs before the effect and resets _oldLevel to the new level, so the next
				// result compares against the upgraded value.
				if (_oldLevel < _equipmentData.Level) {
					reload (_equipmentData);
					equipmentInfoNode.playUpgradeEffect ();
					return;
				}
				reload (_equipmentData);
			});

			NotificationCenter.Default.Register ("WeaponUpgradeLevelResultNotification", this, (_) => {
				if (_oldLevel < _equipmentData.Level) {
					reload (_equipmentData );
					equipmentInfoNode.playUpgradeEffect ();
				}
				reload (_equipmentData );
			});

			NotificationCenter.Default.Register ("ArmorUpgradeStarResultNotification", this, (_) => {
				// Input is blocked while the star animation plays; the next reload sets touchable
				// back to true.
				this.touchable = false;
				equipmentInfoNode.playUpgradeStarAnimation ();
			});

			NotificationCenter.Default.Register ("WeaponUpgradeStarResultNotification", this, (_) => {
				this.touchable = false;
				equipmentInfoNode.playUpgradeStarAnimation ();
			});
		}

		public override void Dispose ()
		{
			// Unregistering first means the notification center holds no handlers for this node
			// once base disposal has run.
			onDestroy ();
			base.Dispose ();
		}

		void onDestroy ()
		{
			NotificationCenter.Default.RemoveRegister ("ArmorUpgradeLevelResultNotification", this);
			NotificationCenter.Default.RemoveRegister ("WeaponUpgradeLevelResultNotification", this);
			NotificationCenter.Default.RemoveRegister ("ArmorUpgradeStarResultNotification", this);
			NotificationCenter.Default.RemoveRegister ("WeaponUpgradeStarResultNotification", this);
		}

		public void reload (IEquipmentData data)
		{
			// This runs before the null check, so reload(null) still unlocks input after a star
			// animation.
			touchable = true;
			if (data == null) {
				return;
			}

			_oldLevel = data.Level;
			_goldCount = 0;

			_equipmentData = data;

			descNode.reload (data);
			equipmentInfoNode.reload (data);
			tipsNode.reload (_equipmentData);

			// A page of "upgrade" starts at cost 0 because no material is selected yet. Any other
			// page, including "noUpgradeMaterial" or "maxLevel", shows the promote cost from entry
			// 1 of the grade config and posts the guide notification.
			if (tipsNode.status.selectedPage == "upgrade") {
				reloadPromoteBtnStatus (_goldCount, "upgrade");
			} else {
				// In the grade config, entry 1 holds the gold cost (compared with owned gold in
				// showUpgradeStarGuide) and entry 0 holds the material count (needCount in
				// promoteBtnEvent).
				var _config = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeGradeConfig(_equipmentData.Grade);
				reloadPromoteBtnStatus(_config[1].Count, "promote");

				NotificationCenter.Default.Post("GuideEquipmentCanUpgradeStarNotification");
			}
		}

		void promoteTapEvent ()
		{
			if (_equipmentData == null || tipsNode.status.selectedPage == "promote")
				return;
			tipsNode.selectedPromote ();
			descNode.selectedPromote ();
			// Any exp preview left from selected materials is cleared when the page changes.
			equipmentInfoNode.relodExp (0);

			var _config = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeGradeConfig (_equipmentData.Grade);
			reloadPromoteBtnStatus (_config [1].Count, "promote");
		}

		void upgradeTapEvent ()
		{
			if (_equipmentData == null || tipsNode.status.selectedPage == "upgrade")
				return;
			tipsNode.selectedUpgrade ();
			descNode.selectedUpgrade ();
			equipmentInfoNode.relodExp (0);

			// selectedUpgrade reloads the upgrade node, which clears the material selection, so
			// the cost restarts at 0.
			reloadPromoteBtnStatus (0, "upgrade");
		}

		public void promoteBtnEvent ()
		{
			// This is posted on every press, before any check can fail.
			NotificationCenter.Default.Post("GuideForgeEquipmentOverNotification");

			ObjectKeyCount _needObject = new ObjectKeyCount ("resourceGold", _goldCount);
			var err = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough (new List<ObjectKeyCount> { _needObject });
			if (err != ServerErrorCode.NoError) {
				// promoteBtnEvent is passed as the callback, so the whole press can be retried
				// after the shortage is handled.
				PopupManager.ProcessErrorCodeForLackCount (err, _needObject.Count, promoteBtnEvent);
				return;
			}

			EquipmentType type = _equipmentData.Type;

			if (tipsNode.status.selectedPage == "upgrade") {
				// At least one material must be selected; the server request carries only the
				// selected equipment ids.
				if (tipsNode.upgradeNode.consumeDataEquips.Count == 0) {
					showPopupsWindow (Common.LocalizedStringForKey ("equip cant promote", true), Common.LocalizedStringForKey ("There is no option to consume materials", true), true);
					return;
				}

				List<int> ids = new List<int> ();
				foreach (var item in tipsNode.upgradeNode.consumeDataEquips) {
					ids.Add (item.Id);
				}

				// Only Armor and Weapon send a request; any other type does nothing.
				if (type == EquipmentType.Armor) {
					DataHandler<ArmorDataHandler>.Instance.WebUpgradeLevel (_equipmentData.Id, ids);
				} else if (type == EquipmentType.Weapon) {
					DataHandler<WeaponDataHandler>.Instance.WebUpgradeLevel (_equipmentData.Id , ids);
				}
			}else if (tipsNode.status.selectedPage == "promote") {
				var resourceList = DataHandler<FoodDataHandler>.Instance.GetFoodDatas (x => x.Config.Type == "equipmentMaterial");
				if(resourceList.Count == 0){
					showPopupsWindow (Common.LocalizedStringForKey ("equip cant consume", true), Common.LocalizedStringForKey ("Not enough material for lifting star", true), true);
					return;
				}

				// Only the first equipmentMaterial entry is counted. For example, owning 3 when
				// entry 0 needs 5 shows the shortage popup.
				var ownCount = resourceList [0].Count;

				var _config = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeGradeConfig (_equipmentData.Grade);
				var needCount = _config [0].Count;

				if(ownCount < needCount){
					showPopupsWindow (Common.LocalizedStringForKey ("equip cant consume", true), Common.LocalizedStringForKey ("Not enough material for lifting star", true), true);
					return;
				}

				if (type == EquipmentType.Armor) {
					DataHandler<ArmorDataHandler>.Instance.WebUpgradeStar (_equipmentData.Id );
				} else if (type == EquipmentType.Weapon) {
					DataHandler<WeaponDataHandler>.Instance.WebUpgradeStar (_equipmentData.Id );
				}

			}
		}

		public void reloadPromoteBtnStatus (long goldCount, string page)
		{
			_goldCount = goldCount;
			// The cost is compared with the ShowCount of cached resource 1. For example, a cost of
			// 500 against 300 owned selects "notEnough".
			promoteBtn.countLabel.text = _goldCount.toMPString ();
			var ownGold = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
			promoteBtn.resourceEnough.selectedPage = _goldCount > ownGold ? "notEnough" : "enough";

			string promoteKey = Common.LocalizedStringForKey ("promoteKey", true);
			string upgradeKey = Common.LocalizedStringForKey ("upgradeKey", true);
			var resultString = page == "promote" ? promoteKey : upgradeKey;

			promoteBtn.title = resultString;
			grayBtn.title = resultString;

			// On "promote" the gray button shows until max level; on "upgrade" it shows only at
			// max level. Any other page leaves grayBtn.visible as it was, and promoteBtn is always
			// set to the opposite.
			if (page == "promote") {
				grayBtn.visible = !_equipmentData.IsMaxLevel;
			} else if (page == "upgrade") {
				grayBtn.visible = _equipmentData.IsMaxLevel;
			}

			promoteBtn.visible = !grayBtn.visible;

			// At both max grade and max level neither button shows, whatever the page.
			if (_equipmentData.IsMaxGrade && _equipmentData.IsMaxLevel) {
				grayBtn.visible = false;
				promoteBtn.visible = false;
			}
		}

		void grayBtnEvent ()
		{
			var content = Common.LocalizedStringForKey ("equipmentOnlyUpgradeLevelPrompt", true);
			var title = Common.LocalizedStringForKey ("equip cant promote", true);

			// The level-only prompt is the default; the star prompt is used only at max level when
			// the tips page is "maxLevel".
			if (_equipmentData.IsMaxLevel && tipsNode.status.selectedPage == "maxLevel") {
				content = Common.LocalizedStringForKey ("equipmentOnlyUpgradeStarPrompt", true);
				title = Common.LocalizedStringForKey ("equip cant consume", true);
			}

			var window = new AlertSurePopupWindow (title, content);
			SingletonData<PopupManager>.Instance.ShowWindow (window);
		}

		void showPopupsWindow (string title, string content, bool onlyForPrompt = false)
		{
			// Every caller in this class passes true, so each alert gets a single button.
			var type = onlyForPrompt ? SimpleAlertWindowType.Single : SimpleAlertWindowType.Double;
			var window = new SimpleAlertWindow (title, content, type);
			SingletonData<PopupManager>.Instance.ShowWindow (window);
		}

		/// <summary>
		/// Returns true only when the first material entry covers entry 0 of the grade config and
		/// owned gold covers entry 1. It needs _equipmentData to be set by an earlier reload.
		/// </summary>
		public bool showUpgradeStarGuide(){
			var resourceList = DataHandler<FoodDataHandler>.Instance.GetFoodDatas (x => x.Config.Type == "equipmentMaterial");
			if(resourceList.Count == 0){
				return false;
			}

			var ownCount = resourceList [0].Count;

			var _config = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeGradeConfig (_equipmentData.Grade);
			var needCount = _config [0].Count;

			var ownGoldCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
			var needGoldCount = _config [1].Count;

			if (ownCount < needCount) {
				return false;
			}

			if (ownGoldCount < needGoldCount) {
				return false;
			}

			return true;
		}

		public static ForgeNode CreateInstance ()
		{
			return (ForgeNode)UIPackage.CreateObject ("EquipmentForgeUI", "ForgeNode");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are taken by fixed index, so these indices must match the package layout;
			// indices 1, 2 and 8 are not bound.
			this.bg = (GGraph)this.GetChildAt(0);
			this.tipsNode = (ForgeTipsNode)this.GetChildAt(3);
			this.equipmentInfoNode = (EquipmentInfoNode)this.GetChildAt(4);
			this.descNode = (ForgeDescNode)this.GetChildAt(5);
			this.closeButton = (GButton)this.GetChildAt(6);
			this.tabNode = (ForgeTabNode)this.GetChildAt(7);
			this.promoteBtn = (ForegePromoteButton)this.GetChildAt(9);
			this.grayBtn = (GButton)this.GetChildAt(10);
			this.guideTouchNode = (GGraph)this.GetChildAt(11);
		}
	}
}
