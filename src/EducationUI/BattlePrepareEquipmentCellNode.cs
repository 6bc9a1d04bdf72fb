/*
 * A list card for one weapon or armor on the battle-prepare screen. It shows the item's icon,
 * name, level, stars, damage or health bonus, skill and current wearer, and has a button that
 * equips the item on, or removes it from, the foreman the card is shown for. ReloadData stores the
 * item and foreman and redraws everything. IsSelected keeps the status button and status
 * controller in line with whether that foreman wears the item. Awake needs the children bound by
 * ConstructFromXML first.
 */
using System;

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;
using GameLib.Log;

namespace EducationUI {
    public class BattlePrepareEquipmentCellNode : GComponent {
        /// <summary>
        /// The item shown; the notification handlers compare it by reference with the message
        /// payload.
        /// </summary>
        private IEquipmentData _equipmentInstanceData = null;
        /// <summary>
        /// Kept from the last ReloadData call that passed a foreman. A later call with null leaves
        /// it unchanged but resets IsSelected to false.
        /// </summary>
        private ForemanData _foremanData;
        private CommonUI.CommonInfoNode _iconNode;
        private bool _isSelected = false;

        public Controller status;
        public Controller tabStatus;
        public Controller foremanHeadStatus;
        public GLoader bg;
        public BattlePrepareEquipmentIconNode iconNode;
        public GTextField weaponName;
        public GComponent damageNode;
        public BattlePrepareEquipmentSkillNode skillNode;
        public GComponent foremanNode;
        public GImage cowboyBg;
        public GTextField noCowboyLabel;
        public GImage maskBg;
        public BattlePrepareSelectButton forgeButton;
        public BattlePrepareSelectButton statusButton;

        public const string URL = "ui://i5c3g3lshmks6q";

        public BattlePrepareEquipmentCellNode() {
        }

        /// <summary>
        /// The setter returns early when the value is unchanged, so the controllers are written
        /// only on a change. In the "onlyForge" tab, status is forced to "selected": a change to
        /// false first writes "none" and then "selected", so the card still reads selected there.
        /// </summary>
        bool IsSelected {
            get {
                return _isSelected;
            }
            set {
                if(_isSelected == value) {
                    return;
                }
                _isSelected = value;
                statusButton.selectStatus.selectedPage = _isSelected ? "YES" : "NO";
                this.status.selectedPage = _isSelected ? "selected" : "none";

                if(this.tabStatus.selectedPage == "onlyForge") {
                    this.status.selectedPage = "selected";
                }
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }
        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        }
        private void Awake()
        {
            // The icon child's inner node is cast once to CommonInfoNode and reused by ReloadData
            // and reloadEquipment.
            this._iconNode = this.iconNode.iconNode as CommonUI.CommonInfoNode;
            // Only a notification whose UserInfo is this exact item object updates the card, and
            // only its selection state is recomputed.
            NotificationCenter.Default.Register("WeaponDataReloadNotification", this, (NotificationMessage msg) => {
                if(this._equipmentInstanceData != msg.UserInfo) {
                    return;
                }
                // On reload, selected means equipped on this card's foreman, as in ReloadData.
                this.IsSelected = this._foremanData != null && this._equipmentInstanceData.ForemanInstanceId == this._foremanData.Id;
            });
            NotificationCenter.Default.Register("ArmorDataReloadNotification", this, (NotificationMessage msg) => {
                if (this._equipmentInstanceData != msg.UserInfo)
                {
                    return;
                }
                this.IsSelected = this._foremanData != null && this._equipmentInstanceData.ForemanInstanceId == this._foremanData.Id;
            });

			this.statusButton.onClick.Add (this.StatusButtonEvent);
            this.forgeButton.onClick.Add(this.forgeButtonEvent);
        }
        /// <summary>
        /// Removes both reload registrations so notifications stop reaching the card after Dispose.
        /// </summary>
        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("WeaponDataReloadNotification", this);
            NotificationCenter.Default.RemoveRegister("ArmorDataReloadNotification", this);
        }

        /// <summary>
        /// Needs a foreman. If the foreman has no item of this type (instance id 0), status becomes
        /// "noMask", otherwise "none". For example, an armor card with ArmorInstanceId 0 gives
        /// "noMask", while ArmorInstanceId 7 gives "none". ReloadData calls it only when the card's
        /// item is not worn by this foreman.
        /// </summary>
        void setNodeMask() {
            bool haveNode = false;
            if (this._equipmentInstanceData.Type == EquipmentType.Armor) {
                haveNode = _foremanData.ArmorInstanceId == 0;
            } else {
                haveNode = _foremanData.WeaponInstanceId == 0;
            }

            this.status.selectedPage = haveNode ? "noMask" : "none";
        }

        /// <summary>
        /// The item is stored and its skill redrawn first, because selection reads the item's
        /// ForemanInstanceId. After that come the icon, name, level, stars, the bonus line and the
        /// wearer avatar.
        /// </summary>
        public void ReloadData(IEquipmentData instanceData, ForemanData foremanData = null , bool isBattle = false) {
            this._equipmentInstanceData = instanceData;
            this.skillNode.reload(this._equipmentInstanceData);

            if (foremanData != null) {
                this._foremanData = foremanData;
                // Worn means the item's ForemanInstanceId equals this foreman's Id. For an unworn
                // item, setNodeMask then overwrites the status page.
                this.IsSelected = this._equipmentInstanceData.ForemanInstanceId == this._foremanData.Id;
                if (!this.IsSelected) {
                    setNodeMask();
                }
            } else {
                this.IsSelected = false;
            }
            var config = this._equipmentInstanceData.Config;

            // The icon frame is "weapon" only for Weapon; any other type shows "armor".
            this._iconNode.type.selectedPage = instanceData.Type == EquipmentType.Weapon ? "weapon" : "armor";
            this._iconNode.resourceNode.iconSprite.url = config.GetObjectData.FullUrl;
            this.weaponName.text = Common.LocalizedStringForKey(config.GetObjectData.Title);
            this._iconNode.levelNode.reload(this._equipmentInstanceData.Level);
            _iconNode.resourceNode.starNode.reload(this._equipmentInstanceData.Grade);


            CommonUI.AttributeNode damage = this.damageNode as CommonUI.AttributeNode;
            // Weapons show a damage bonus and other types a health bonus, prefixed with "+ ", so a
            // damage value of 120 reads "+ 120".
            if (config.Type == EquipmentType.Weapon)
            {
                damage.status.selectedPage = "damage";
                damage.valueLabel.text = "+ " + _equipmentInstanceData.GetShowDamage();
            }
            else
            {
                damage.status.selectedPage = "health";
                damage.valueLabel.text = "+ " + _equipmentInstanceData.GetShowHealth();
            }
           
            // The wearer is looked up by the item's own ForemanInstanceId, which can differ from
            // the card's foreman. With no match, the page becomes "noCowboy" and the avatar keeps
            // its previous content.
            var  cowboyData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(instanceData.ForemanInstanceId);
            if (cowboyData != null)
            {
                CommonUI.ForemanAvatarNode cowboyNode = this.foremanNode as CommonUI.ForemanAvatarNode;
                cowboyNode.reload(cowboyData);
            }
            this.foremanHeadStatus.selectedPage = cowboyData != null ? "hadCowboy" : "noCowboy";

        }
        //更新装备
        private void reloadEquipment() {
            IEquipmentConfig config = _equipmentInstanceData.Config;
            _iconNode.resourceNode.iconSprite.url = config.GetObjectData.FullUrl;
            weaponName.text = Common.LocalizedStringForKey(config.GetObjectData.Title);
            _iconNode.levelNode.reload(_equipmentInstanceData.Level);
            _iconNode.resourceNode.starNode.reload(_equipmentInstanceData.Grade);

            CommonUI.AttributeNode damage = damageNode as CommonUI.AttributeNode;
            if (config.Type == EquipmentType.Weapon) {
                damage.status.selectedPage = "damage";
                damage.valueLabel.text = "+ " + _equipmentInstanceData.GetShowDamage();
            } else {
                damage.status.selectedPage = "health";
                damage.valueLabel.text = "+ " + _equipmentInstanceData.GetShowHealth();
            }


        }
        /// <summary>
        /// Without a foreman this does nothing. Otherwise it sets the item's ForemanInstanceId
        /// locally before sending the weapon or armor add request for its type. IsSelected changes
        /// only in ReloadData or in the reload notification handlers, not here.
        /// </summary>
        private void AddCurrentEquipment()
        {
            if (this._foremanData == null)
            {
                return;
            }
            this._equipmentInstanceData.ForemanInstanceId = this._foremanData.Id;
            var id = this._equipmentInstanceData.Id;
            var data = this._equipmentInstanceData.Type;
            if (data == EquipmentType.Weapon)
            {
                DataHandler<ForemanDataHandler>.Instance.WebForemanAddWeapon(this._foremanData.Id, id);
            }
            else if (data == EquipmentType.Armor)
            {
                DataHandler<ForemanDataHandler>.Instance.WebForemanAddArmor(this._foremanData.Id, id);
            }
        }
        /// <summary>
        /// Removes whichever item of this type the foreman wears now, read from the foreman's
        /// WeaponInstanceId or ArmorInstanceId rather than this card's item id. An id of 0 means
        /// nothing is worn and no request is sent.
        /// </summary>
        private void RemoveCurrentEquipment()
        {
            int id = 0;
            var data = this._equipmentInstanceData.Type;
            if (data == EquipmentType.Weapon)
            {
                id = this._foremanData.WeaponInstanceId;
            }
            else if (data == EquipmentType.Armor)
            {
                id = this._foremanData.ArmorInstanceId;
            }
            if (id > 0)
            {
                if (data == EquipmentType.Weapon)
                {
                    DataHandler<ForemanDataHandler>.Instance.WebForemanRemoveWeapon(this._foremanData.Id, id);
                }
                else if (data == EquipmentType.Armor)
                {
                    DataHandler<ForemanDataHandler>.Instance.WebForemanRemoveArmor(this._foremanData.Id, id);
                }
            }
        }

		/// <summary>
		/// The status button toggles: when not selected it adds this item; when selected it removes
		/// the worn one. Removal is reached only when IsSelected is true, which needs a foreman.
		/// </summary>
		private void StatusButtonEvent()
		{
			if (! this.IsSelected)
			{
				this.AddCurrentEquipment();
				return;
			}
			this.RemoveCurrentEquipment();
		}

        /// <summary>
        /// Opens the forge window for the held item.
        /// </summary>
        private void forgeButtonEvent()
        {
            ForgeWindow win = new ForgeWindow(this._equipmentInstanceData);
            PopupManager.Instance.ShowWindow(win);
        }

        public static BattlePrepareEquipmentCellNode CreateInstance()
        {
            return (BattlePrepareEquipmentCellNode)UIPackage.CreateObject("EducationUI", "BattlePrepareEquipmentCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {

            base.ConstructFromXML(xml);

            // Controllers 0-2 and children 0-10 are bound by index, so they must match the package
            // layout; a cast throws if a child's type differs.
            this.status = this.GetControllerAt(0);
            this.tabStatus = this.GetControllerAt(1);
            this.foremanHeadStatus = this.GetControllerAt(2);
            this.bg = (GLoader)this.GetChildAt(0);
            this.iconNode = (BattlePrepareEquipmentIconNode)this.GetChildAt(1);
            this.weaponName = (GTextField)this.GetChildAt(2);
            this.damageNode = (GComponent)this.GetChildAt(3);
            this.skillNode = (BattlePrepareEquipmentSkillNode)this.GetChildAt(4);
            this.foremanNode = (GComponent)this.GetChildAt(5);
            this.cowboyBg = (GImage)this.GetChildAt(6);
            this.noCowboyLabel = (GTextField)this.GetChildAt(7);
            this.maskBg = (GImage)this.GetChildAt(8);
            this.forgeButton = (BattlePrepareSelectButton)this.GetChildAt(9);
            this.statusButton = (BattlePrepareSelectButton)this.GetChildAt(10);
        }
    }
}
