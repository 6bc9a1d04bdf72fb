/*
 * A slot button that shows the weapon or armor worn in one equipment slot and opens the matching
 * tab on its owning equip panel when clicked. SetInstanceId picks the "weapon" or "armor" frame
 * and looks the instance up in the weapon or armor cache. It then hands the result to ReloadView,
 * which switches the inner EquipmentNode between "normal" and the empty "sketch" page. The current
 * id and data are kept so that four upgrade notifications, registered in Awake and removed in
 * OnDestroy, can redraw the same item after a level or star change.
 */
using System.Collections.Generic;

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;
using CommonUI;

namespace EducationUI {
    public class BattlePrepareEquipmentButton : GButton {
        public GComponent equipmentNode;
        /// <summary>
        /// 0 means no item; SetInstanceId compares against this value to skip repeated calls.
        /// </summary>
        private int _instanceId = 0;
        /// <summary>
        /// Owner panel that receives the tab change on click. The owner must set it, and OnDestroy
        /// clears it.
        /// </summary>
        public BattlePrepareEquipNode MainNode = null;
        private CommonUI.EquipmentNode _equipmentNode;
        /// <summary>
        /// Stays None until SetInstanceId runs; with None, a click does nothing.
        /// </summary>
        private EquipmentType _type = EquipmentType.None;
        /// <summary>
        /// The looked-up item for the current id, or null when the id is 0 or not in the cache; the
        /// upgrade handlers redraw from this reference.
        /// </summary>
        private IEquipmentData _equipmentInstanceData = null;
        public const string URL = "ui://i5c3g3lsqsfiadiig";

        public BattlePrepareEquipmentButton() {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }
        public override void Dispose() {
			this.OnDestroy ();
            base.Dispose();
        }

        /// <summary>
        /// Needs equipmentNode already bound by ConstructFromXML and of type
        /// CommonUI.EquipmentNode. The frame starts on "weapon" until a type is given.
        /// </summary>
        private void Awake() {
            this.onClick.Add (this.ShowPopWindow);
            this._equipmentNode = this.equipmentNode as CommonUI.EquipmentNode;
            this._equipmentNode.equipmentStatus.selectedPage = "weapon";
            this._type = EquipmentType.None;
            // The handlers ignore the message and redraw whatever item is currently held, so any
            // level or star upgrade refreshes this button; with null data, the view falls back to
            // "sketch".
            NotificationCenter.Default.Register("ArmorUpgradeLevelResultNotification", this, (NotificationMessage msg) => {
                this.ReloadView(this._equipmentInstanceData);
            });
            NotificationCenter.Default.Register("WeaponUpgradeLevelResultNotification", this, (NotificationMessage msg) => {
                this.ReloadView(this._equipmentInstanceData);
            });
            NotificationCenter.Default.Register("ArmorUpgradeStarResultNotification", this, (NotificationMessage msg) => {
                this.ReloadView(this._equipmentInstanceData);
            });
            NotificationCenter.Default.Register("WeaponUpgradeStarResultNotification", this, (NotificationMessage msg) => {
                this.ReloadView(this._equipmentInstanceData);
            });
        }
        /// <summary>
        /// Removes the click handler and the same four registrations by name and owner, so no
        /// callback reaches the button after Dispose.
        /// </summary>
        private void OnDestroy()
        {
            this.MainNode = null;
            this.onClick.Remove (this.ShowPopWindow);
            NotificationCenter.Default.RemoveRegister ("WeaponUpgradeLevelResultNotification", this);
            NotificationCenter.Default.RemoveRegister ("ArmorUpgradeLevelResultNotification", this);
            NotificationCenter.Default.RemoveRegister("WeaponUpgradeStarResultNotification", this);
            NotificationCenter.Default.RemoveRegister("ArmorUpgradeStarResultNotification", this);
        }
        /// <summary>
        /// Only Armor maps to the "armor" frame; Weapon and None both show "weapon". The frame is
        /// set before the id check, so a type change still applies when the id repeats.
        /// </summary>
        public void SetInstanceId(int instanceId, EquipmentType type, bool showName = false)
        {
            this._type = type;
            string pageStr = "weapon";
            if (this._type == EquipmentType.Armor)
            {
                pageStr = "armor";
            }
            this._equipmentNode.equipmentStatus.selectedPage = pageStr;
            // A repeat call with the same id returns before any data is fetched.
            if (this._instanceId == instanceId) {
                return;
            }
            this._instanceId = instanceId;
            // Id 0 clears the held data and shows "sketch" without any lookup.
            if (instanceId == 0)
            {
                this._equipmentInstanceData = null;
                this._equipmentNode.status.selectedPage = "sketch";
                return;
            }
            // Any type other than Weapon, None included, is looked up in the armor cache.
            if (this._type == EquipmentType.Weapon)
            {
                this._equipmentInstanceData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(instanceId);
                // On a cache miss the slot shows "sketch", but _instanceId is already recorded, so
                // a later call with the same id returns early.
                if (this._equipmentInstanceData == null)
                {
                    this._equipmentNode.status.selectedPage = "sketch";
                    return;
                }
                var data = DataHandler<WeaponDataHandler>.Instance.GetConfigData(this._equipmentInstanceData.ConfigId);
                this._equipmentNode.levelNode.reload(this._equipmentInstanceData.Level);
            }
            else
            {
                this._equipmentInstanceData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(instanceId);
                if (this._equipmentInstanceData == null)
                {
                    this._equipmentNode.status.selectedPage = "sketch";
                    return;
                }
                var data = DataHandler<ArmorDataHandler>.Instance.GetConfigData(this._equipmentInstanceData.ConfigId);
                this._equipmentNode.levelNode.reload(this._equipmentInstanceData.Level);
            }
            this.ReloadView(this._equipmentInstanceData);
        }

        /// <summary>
        /// showAdd matters only for null data: true gives "sketch" and false gives "notAdd"; every
        /// call here uses the default. For an item, it shows the level, the icon from the config's
        /// object URL, and the star grade.
        /// </summary>
        private void ReloadView(IEquipmentData data, bool showAdd = true) {
            if (data != null) {
                this._equipmentNode.status.selectedPage = "normal";
                this._equipmentNode.levelNode.reload(data.Level);
                this._equipmentNode.iconSprite.url = data.Config.GetObjectData.FullUrl;
                StarGradeNode node = this._equipmentNode.starNode;
                node.reload(data.Grade);
            } else {
                this._equipmentNode.status.selectedPage = showAdd ? "sketch" : "notAdd";
            }
        }

        /// <summary>
        /// With MainNode null or the type None, a click has no effect.
        /// </summary>
        private void ShowPopWindow()
        {
            if(this.MainNode != null)
            {
                if(this._type == EquipmentType.Armor)
                {
                    this.MainNode.ChangeArmorTab();

                }
                else if(this._type == EquipmentType.Weapon)
                {
                    this.MainNode.ChangeWeaponTab();
                }
            }
        }
        /// <summary>
        /// Uses the weapon texts by default and the armor texts for Armor, then shows a jump popup
        /// whose jump destination is Weapon in both cases and whose callback is
        /// BuyWeaponWindowCallBack.
        /// </summary>
        private void AlertPopWindow()
        {
            string text = Common.LocalizedStringForKey("weaponsshort", true);
            string title = Common.LocalizedStringForKey("weaponsshorttitle", true);

            if(this._type == EquipmentType.Armor)
            {
                 text = Common.LocalizedStringForKey("armorsshort", true);
                 title = Common.LocalizedStringForKey("armorsshorttitile", true);

            }
            JumpPopupWindow win = new JumpPopupWindow(title, text, JumpPopupWindow.JumpDestination.Weapon, this.BuyWeaponWindowCallBack);
            PopupManager.Instance.ShowWindow(win);
        }
        /// <summary>
        /// If "weaponTab" is unlocked, this switches to the shop through the shared education node
        /// and closes the open "BattlePrepareEquipNode" popup when it is a
        /// BattlePrepareEquipWindow. Otherwise it shows the locked-tab popup for "weaponTab".
        /// </summary>
        private void BuyWeaponWindowCallBack()
        {
            if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("weaponTab", null))
            {
                EducationNode.educationNode.WestShopSelectedEvent();
                IPopupWindow window = PopupManager.Instance.GetWindow("BattlePrepareEquipNode");
                if(window != null)
                {
                    BattlePrepareEquipWindow w = window as BattlePrepareEquipWindow;
                    if (w != null)
                    {
                        w.CloseBtnEvent();
                    }
                }
               
            }
            else
            {
                TabLockedWindow lockedWindow = new TabLockedWindow("weaponTab");
                PopupManager.Instance.ShowWindow(lockedWindow);
            }
        }

        public static BattlePrepareEquipmentButton CreateInstance()
        {
            return (BattlePrepareEquipmentButton)UIPackage.CreateObject("EducationUI", "BattlePrepareEquipmentButton");
        }

        public override void ConstructFromXML(XML xml)
        {

            base.ConstructFromXML(xml);

            // The only bound child is index 0, the inner equipment component that Awake casts.
            this.equipmentNode = (GComponent)this.GetChildAt(0);
        }
    }
}
