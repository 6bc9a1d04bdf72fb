/*
 * Shows one foreman as a row in the battle-prepare list: avatar, name, weapon and armor slots,
 * attribute values, combat power and a select toggle. ConstructFromXML binds the children,
 * ConstructFromResource then calls Awake to hook the buttons and register notification handlers,
 * and Dispose calls OnDestroy to remove those handlers. ReloadData binds a ForemanData and redraws
 * everything; UpdateEquipmentByForemanData redraws the two slots and then the attributes.
 * Selection is driven through notifications: the status button posts an add or remove, and every
 * cell whose bound foreman has the posted Id updates its own selected look.
 */
using CommonUI;
using GameLib.NotificationCenter;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace EducationUI
{
	public class BattlePrepareHeroCellNode: GComponent
	{
		public static BattlePrepareHeroCellNode CreateInstance()
		{
			return (BattlePrepareHeroCellNode)UIPackage.CreateObject("EducationUI", "BattlePrepareHeroCellNode");
		}

		public Controller status;
		public GLoader bg;
		public HeroHeadNode heroIconNode;
		public GTextField heroNameLabel;
		public HeroAttributeNode healthNode;
		public HeroAttributeNode bulletCountNode;
		public HeroAttributeNode damageNode;
		public HeroAttributeNode bulletFillNode;
		public HeroEquipmentNode weaponIconNode;
		public HeroEquipmentNode armorIconNode;
		public BattlePrepareSelectButton statusButton;
		public BattlePrepareWeaponButton upgradeButton;
		public BattlePrepareSelectButton equipmentButton;
		public GComponent powerNode;
		public int index;
		private int _index;
		private bool _isSelected;
		private ForemanData _foremanData;
		public System.Collections.Generic.List<int> inBattleList;
		public const string URL = "ui://i5c3g3lse7qs63";

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are taken by position in the package layout, and index 9 is never bound, so
			// reordering children in the editor breaks these casts.
			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			heroIconNode = (HeroHeadNode)GetChildAt(1);
			heroNameLabel = (GTextField)GetChildAt(2);
			healthNode = (HeroAttributeNode)GetChildAt(3);
			bulletCountNode = (HeroAttributeNode)GetChildAt(4);
			damageNode = (HeroAttributeNode)GetChildAt(5);
			bulletFillNode = (HeroAttributeNode)GetChildAt(6);
			weaponIconNode = (HeroEquipmentNode)GetChildAt(7);
			armorIconNode = (HeroEquipmentNode)GetChildAt(8);
			statusButton = (BattlePrepareSelectButton)GetChildAt(10);
			upgradeButton = (BattlePrepareWeaponButton)GetChildAt(11);
			equipmentButton = (BattlePrepareSelectButton)GetChildAt(12);
			powerNode = (GComponent)GetChildAt(13);
		}

		/// <summary>
		/// Write-only. It stores the value and fills the localized "Team{0}" text with it, so a
		/// value of 2 puts 2 into the placeholder on the head node's team label.
		/// </summary>
		public int battleIndex {
			set { 
				_index = value;
				heroIconNode.teamLabel.text = string.Format (Common.LocalizedStringForKey ("Team{0}", true), _index);
			}
		}

		/// <summary>
		/// The setter returns early when the value is unchanged, so the status button's controller
		/// is written only on a real change. The current value decides which notification
		/// StatusButtonEvent posts.
		/// </summary>
		private bool IsSelected {
			get { return _isSelected; }
			set {
				if (_isSelected == value) {
					return;
				}

				_isSelected = value;
				statusButton.selectStatus.selectedPage = _isSelected ? "YES" : "NO";
			}
		}

		public ForemanData ForemanData {
			get { return _foremanData; }
		}

		/// <summary>
		/// Awake runs here because ConstructFromXML has already bound the buttons it attaches click
		/// handlers to.
		/// </summary>
		override public void ConstructFromResource ()
		{
			base.ConstructFromResource ();
			Awake ();
		}

		override public void Dispose ()
		{
			// Handlers are removed before the base disposal so the NotificationCenter no longer
			// calls back into this disposed cell.
			OnDestroy ();
			base.Dispose ();
		}

		private void Awake ()
		{
			upgradeButton.onClick.Add (UpgradeButtonEvent);
			statusButton.onClick.Add (StatusButtonEvent);
			equipmentButton.onClick.Add (EquipmentButtonEvent);

			// Every live cell receives this message. Only the cell whose bound foreman has the
			// same Id as the posted foreman marks its head icon and IsSelected. Cells with no
			// foreman bound ignore it.
			NotificationCenter.Default.Register ("BattlePrepareAddForemanNotification", this,
				delegate(NotificationMessage msg) {
				if (_foremanData == null) {
					return;
				}
				ForemanData foreman = (ForemanData)msg.Source;

				if (foreman.Id == _foremanData.Id) {
					heroIconNode.selectStatus.selectedPage = "YES";
					IsSelected = true;
				}
			});
			NotificationCenter.Default.Register ("BattlePrepareRemoveForemanNotification", this,
				delegate(NotificationMessage msg) {
				if (_foremanData == null) {
					return;
				}
				ForemanData foreman = (ForemanData)msg.Source;

				if (foreman.Id == _foremanData.Id) {
					heroIconNode.selectStatus.selectedPage = "NO";
					IsSelected = false;
				}
			});

			// This message carries a foreman id in UserInfo rather than a ForemanData; the
			// matching is done in UpdateForemanEquipmentView.
			NotificationCenter.Default.Register ("UpdateEquipmentNotification", this,
				delegate(NotificationMessage msg) {
				UpdateForemanEquipmentView (msg);
			});

			// The cell redraws only when the reloaded weapon's Id equals the weapon instance id of
			// its bound foreman. The armor handler below does the same for armor.
			NotificationCenter.Default.Register ("WeaponDataReloadNotification", this,
				delegate(NotificationMessage msg) {
				if (_foremanData == null) {
					return;
				}
				WeaponData weaponData = (WeaponData)msg.UserInfo;

				if (_foremanData.WeaponInstanceId == weaponData.Id) {
					UpdateEquipmentByForemanData ();
				}
			});
			NotificationCenter.Default.Register ("ArmorDataReloadNotification", this,
				delegate(NotificationMessage msg) {
				if (_foremanData == null) {
					return;
				}
				ArmorData armorData = (ArmorData)msg.UserInfo;

				if (_foremanData.ArmorInstanceId == armorData.Id) {
					UpdateEquipmentByForemanData ();
				}
			});
			// The upgrade-result handlers redraw without checking which item changed.
			// UpdateEquipmentByForemanData itself returns when no foreman is bound.
			NotificationCenter.Default.Register ("ArmorUpgradeLevelResultNotification", this,
				delegate(NotificationMessage msg) {
				UpdateEquipmentByForemanData ();
			});
			NotificationCenter.Default.Register ("WeaponUpgradeLevelResultNotification", this,
				delegate(NotificationMessage msg) {
				UpdateEquipmentByForemanData ();
			});
			NotificationCenter.Default.Register ("ArmorUpgradeStarResultNotification", this,
				delegate(NotificationMessage msg) {
				UpdateEquipmentByForemanData ();
			});
			NotificationCenter.Default.Register ("WeaponUpgradeStarResultNotification", this,
				delegate(NotificationMessage msg) {
				UpdateEquipmentByForemanData ();
			});

			// This rebinds the same foreman object through ReloadData, which also redraws the
			// avatar, the name and the in-battle state.
			NotificationCenter.Default.Register ("UpgradeForemanNotification", this, delegate(NotificationMessage msg) {
				if (_foremanData == null) {
					return;
				}

				this.ReloadData (_foremanData);
			});

			NotificationCenter.Default.Register ("UpgradeStarNotification", this, delegate(NotificationMessage msg) {
				if (_foremanData == null) {
					return;
				}

				this.ReloadData (_foremanData);
			});
		}

		private void UpdateForemanEquipmentView (NotificationMessage msg)
		{
			// Messages for other foremen, or any message while nothing is bound, are ignored. For
			// a match, the bound data is replaced by the foreman handler's cached copy before
			// redrawing, so the equipment instance ids read afterwards are current.
			int foremanId = ObjectConvert.toInt (msg.UserInfo, 0);
			if (_foremanData == null || _foremanData.Id != foremanId) {
				return;
			}

			_foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData (foremanId);
			UpdateEquipmentByForemanData ();
		}

		private void OnDestroy ()
		{
			// This must name every message registered in Awake: eleven are registered there and
			// eleven are removed here. A name added to Awake but not here would leave a handler
			// pointing at the disposed cell.
			NotificationCenter.Default.RemoveRegister ("BattlePrepareAddForemanNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("BattlePrepareRemoveForemanNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("UpdateEquipmentNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("UpgradeForemanNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("UpgradeStarNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("WeaponDataReloadNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("ArmorDataReloadNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("WeaponUpgradeLevelResultNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("ArmorUpgradeLevelResultNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("WeaponUpgradeStarResultNotification", this, null);
			NotificationCenter.Default.RemoveRegister ("ArmorUpgradeStarResultNotification", this, null);
		}

		/// <summary>
		/// foremanData must be non-null, because its Title and Id are read directly. The in-battle
		/// state comes from BattlePrepareDataHandler, so a reused cell shows the current team
		/// membership rather than the previous foreman's.
		/// </summary>
		public void ReloadData (ForemanData foremanData)
		{
			_foremanData = foremanData;

			ForemanAvatarNode heroNode = heroIconNode.foremanNode as ForemanAvatarNode;
			// Uses an `as` cast and then calls reload directly, so the head node's foremanNode
			// child has to be a ForemanAvatarNode.
			heroNode.reload (_foremanData);

			heroNameLabel.text = Common.LocalizedStringForKey (foremanData.GetObjectData.Title, true);

			UpdateEquipmentByForemanData ();
		
			bool inBattle = DataHandler<BattlePrepareDataHandler>.Instance.CheckContainsForemanInBattle (foremanData.Id);

			heroIconNode.selectStatus.selectedPage = inBattle ? "YES" : "NO";
            IsSelected = inBattle;
		}

		private void UpgradeButtonEvent ()
		{
			// inBattleList is passed through as the owner set it on this cell.
			CowboyPromoteWindow window = new CowboyPromoteWindow (_foremanData, inBattleList,false);
			PopupManager.Instance.ShowWindow (window);
		}
		private void EquipmentButtonEvent()
		{
			BattlePrepareEquipWindow window = new BattlePrepareEquipWindow(_foremanData, inBattleList);
			PopupManager.Instance.ShowWindow (window);
		}


		/// <summary>
		/// IsSelected is not flipped here. The add or remove post reaches the handlers registered
		/// in Awake, which flip it when the Id matches, and the list reload is requested
		/// afterwards.
		/// </summary>
		private void StatusButtonEvent()
		{
			if (!IsSelected) {
				NotificationCenter.Default.Post ("BattlePrepareAddForemanNotification", _foremanData);
			} else {
				NotificationCenter.Default.Post ("BattlePrepareRemoveForemanNotification", _foremanData);
			}

			NotificationCenter.Default.Post ("ReloadFormanListNotification");
		}

		/// <summary>
		/// Does nothing until a foreman is bound.
		/// </summary>
		private void UpdateEquipmentByForemanData ()
		{
			if (_foremanData == null) {
				return;
			}

			// Weapon 武器
			weaponIconNode.bgStatus.selectedPage = "empty";
			weaponIconNode.type.selectedPage = "weapon";
			weaponIconNode.iconNode.url = string.Empty;

			// A null result means the foreman has no weapon cached under that instance id, and the
			// slot stays empty.
			WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData (_foremanData.WeaponInstanceId);
			if (weaponData != null) {
				weaponIconNode.bgStatus.selectedPage = "normal";

				StarGradeNode normalStarNode = weaponIconNode.starNode as StarGradeNode;
				normalStarNode.reload (weaponData.Grade);


				weaponIconNode.iconNode.url = weaponData.Config.HeadFGUIUrl;

				EquipmentLevelNode levelNode = weaponIconNode.levelNode as EquipmentLevelNode;
				levelNode.reload (weaponData.Level);
			}

			// Armor 护甲
			armorIconNode.bgStatus.selectedPage = "empty";
			armorIconNode.type.selectedPage = "armor";
			armorIconNode.iconNode.url = string.Empty;

			ArmorData armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData (_foremanData.ArmorInstanceId);
			if (armorData != null) {
				armorIconNode.bgStatus.selectedPage = "normal";

				StarGradeNode normalStarNode = armorIconNode.starNode as StarGradeNode;
				normalStarNode.reload (armorData.Grade);


				armorIconNode.iconNode.url = armorData.Config.HeadFGUIUrl;

				EquipmentLevelNode levelNode = armorIconNode.levelNode as EquipmentLevelNode;
				levelNode.reload (armorData.Level);
			}

			// The attributes depend on the equipped weapon and armor, so they are recomputed after
			// the slots.
			ReloadHeroAttributeView ();
		}

		private void ReloadHeroAttributeView ()
		{
			// Base values come from the foreman. The weapon transforms damage and the armor
			// transforms health, each through a method that takes the base value. Bullet count and
			// fill time are shown unchanged.
			int damage = _foremanData.Damage;
			int health = _foremanData.Health;
			int bulletCount = _foremanData.BulletCount;
			float bulletFill = _foremanData.FillTime;

			int level = _foremanData.Level;

			// 武器属性
			WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData (_foremanData.WeaponInstanceId);
			if (weaponData != null) {
				damage = weaponData.GetDamage (damage);
			}

			// 护甲属性
			ArmorData armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData (_foremanData.ArmorInstanceId);
			if (armorData != null) {
				health = armorData.GetHealth (health);
			}
			damageNode.text = ObjectConvert.toString (damage, null);
			healthNode.text = ObjectConvert.toMPString (health);

			bulletCountNode.text = ObjectConvert.toString (bulletCount, null);

			// The fill time is followed by a space and the localized seconds unit.
			bulletFillNode.text = ObjectConvert.toString (bulletFill, null) + " " + LocalizableDataHandler.Instance.TimeUnitS;

			CowboyCombatNode combatNode = powerNode as CowboyCombatNode;
			// Combat power is read from the foreman's Power and is not recomputed from the
			// adjusted damage and health.
			combatNode.valueLabel.text = ObjectConvert.toPowerString (_foremanData.Power);
		}

	}
}
