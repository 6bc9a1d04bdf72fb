/*
 * Drives the battle-prepare equipment panel. For the foreman passed to ReloadData it shows the
 * hero's avatar, name, power and attributes, the weapon and armor slot icons, and a virtual list
 * of weapons or armor, switched by the two tabs. ConstructFromResource binds the children, then
 * Awake wires the tab, buy and notification handlers, and Dispose unregisters the same
 * notifications. Most paths end in ReloadData, which picks a tab, or in reloadEquipment and
 * ReloadList, which refresh the icons, the animated stat changes and the list. The fields
 * _foremanData, _inBattleList and _type are the shared state that every refresh reads.
 */
using System.Collections.Generic;
using ButtonUI;
using CommonUI;
using Data.CommonData;
using EducationUI;
using UI.Components;
using FairyGUI;
using FairyGUI.Utils;
using GameLib;
using GameLib.NotificationCenter;
using GlobalTypeDefine;
using Stores;
using UnityEngine;

namespace EducationUI
{
    public class BattlePrepareEquipNode : GComponent
    {
        /// <summary>
        /// Rows shown by the list. ReloadList replaces it and ListItemRenderer indexes it directly,
        /// so its length must match list.numItems.
        /// </summary>
        IEquipmentData[] _equipmentDatas;
        ForemanData[] _foremanDatas;
        EquipmentType _type;
        ForemanData _foremanData;
        /// <summary>
        /// Id list passed through ReloadData. When it is non-null, the list comes from
        /// GetNotInThisBattleDatas instead of the sorted team-based query.
        /// </summary>
        List<int> _inBattleList;
        /// <summary>
        /// Last attribute values displayed by ReloadHeroAttributeView, kept as the baseline that
        /// the next animated refresh compares against. Like the next three fields, it starts at
        /// zero.
        /// </summary>
        int _newDamage;
        int _newHealth;
        int _newBulletCount;
        float _newFillTime;
        /// <summary>
        /// Set only in UpdateForemanEquipmentView. ReloadData reads it to decide whether to keep
        /// the current tab and only refresh the red points.
        /// </summary>
        bool isHaveWeaponAndArmor;
        BattlePrepareEquipmentButton _weaponIconNode;
        BattlePrepareEquipmentButton _armorIconNode;

        public Controller status;
        public GLabel popupTitle;
        public GButton closeButton;
        public BattlePrepareEquipHeroNode heroNode;
        public GList list;
        public BattlePrepareInfoTab tabNode;
        public GButton buyBtn;
        public GTextField buyMoreWeaponsDescLabel;
        public GButton pveBtn;

        public const string URL = "ui://i5c3g3lshmks6n";

        public EquipmentType type
        {
            get
            {
                return _type;
            }
            // Changing the tab type reloads the list. Assigning the current value does nothing, so
            // handlers that change the foreman without changing the tab call ReloadList
            // themselves.
            set
            {
                if (_type == value)
                {
                    return;
                }
                _type = value;
                ReloadList();
            }
        }

        void InitList()
        {
            // Virtual list: only visible cells exist, and ListItemRenderer fills each one from
            // _equipmentDatas by index.
            list.itemRenderer = ListItemRenderer;
            list.SetVirtual();
        }

        void ReloadList()
        {
            // With no foreman, 0 is passed as the foreman id here and as the equipped instance id
            // below.
            int inBattleForemanId = (_foremanData != null ? _foremanData.Id : 0);
            // The data source depends on whether an id list was supplied. With one,
            // GetNotInThisBattleDatas gets that list plus the foreman's currently equipped
            // instance id for the slot. Without one, the sorted team-based query gets the foreman
            // id.
            if (_type == EquipmentType.Weapon)
            {
                if (_inBattleList != null)
                {
                    int instanceId = (_foremanData != null ? _foremanData.WeaponInstanceId : 0);
                    _equipmentDatas = DataHandler<WeaponDataHandler>.Instance.GetNotInThisBattleDatas(_inBattleList, instanceId);
                }
                else
                {
                    _equipmentDatas = DataHandler<WeaponDataHandler>.Instance.GetNotInBattleTeamDatasSort(inBattleForemanId);
                }
            }
            else if (_type == EquipmentType.Armor)
            {
                if (_inBattleList != null)
                {
                    int instanceId = (_foremanData != null ? _foremanData.ArmorInstanceId : 0);
                    _equipmentDatas = DataHandler<ArmorDataHandler>.Instance.GetNotInThisBattleDatas(_inBattleList, instanceId);
                }
                else
                {
                    _equipmentDatas = DataHandler<ArmorDataHandler>.Instance.GetNotInBattleTeamDatasSort(inBattleForemanId);
                }
            }
            // Dropping the count to zero before setting the real one makes the virtual list
            // re-render every visible cell, even when the count is unchanged, e.g. five items
            // replaced by a different five.
            list.numItems = 0;
            list.numItems = _equipmentDatas.Length;
            // Switches the panel between its empty page and its list page.
            status.selectedPage = (_equipmentDatas.Length == 0 ? "none" : "haveEquip");
        }

        void ListItemRenderer(int index, GObject obj)
        {
            BattlePrepareEquipmentCellNode node = obj as BattlePrepareEquipmentCellNode;
            node.ReloadData(_equipmentDatas[index], _foremanData, false);
        }

        /// <summary>
        /// Returns the first child of the list that is an equipment cell, or null when none exists.
        /// Because the list is virtual, only rendered cells are children.
        /// </summary>
        public BattlePrepareEquipmentCellNode getPrepareEquipmentCellNode()
        {
            BattlePrepareEquipmentCellNode node = null;
            foreach (GObject child in list.GetChildren())
            {
                BattlePrepareEquipmentCellNode cellNode = child as BattlePrepareEquipmentCellNode;
                if (cellNode == null)
                {
                    continue;
                }
                node = cellNode;
                break;
            }
            return node;
        }

        public override void ConstructFromResource()
        {
            // The base call builds the children and runs ConstructFromXML, so the bound fields
            // exist before Awake uses them.
            base.ConstructFromResource();
            Awake();
        }

        void Awake()
        {
            InitList();
            tabNode.weaponTap.onClick.Add(WeaponTabEvent);
            tabNode.armorTap.onClick.Add(ArmorTabEvent);
            buyBtn.onClick.Add(BuyBtnEvent);
            // Both slot icons get this panel as MainNode and start empty, with instance 0, until a
            // foreman is loaded.
            _weaponIconNode = heroNode.weaponIconNode;
            _weaponIconNode.MainNode = this;
            _weaponIconNode.SetInstanceId(0, EquipmentType.Weapon);
            _armorIconNode = heroNode.armorIconNode;
            _armorIconNode.MainNode = this;
            _armorIconNode.SetInstanceId(0, EquipmentType.Armor);
            // The null check is needed because UpdateForemanEquipmentView reads _foremanData.Id.
            // That method runs before ReloadData, so ReloadData sees the refreshed
            // isHaveWeaponAndArmor.
            NotificationCenter.Default.Register("UpdateEquipmentNotification", this, (msg) => {
                if (_foremanData == null)
                {
                    return;
                }
                UpdateForemanEquipmentView(msg);
                ReloadData(_foremanData, _inBattleList);
            });
            // Upgrade results change equipment stats, so the icons, the animated attributes and
            // the list are refreshed.
            NotificationCenter.Default.Register("WeaponUpgradeLevelResultNotification", this, (msg) =>
            {
                reloadEquipment();
            });
            NotificationCenter.Default.Register("ArmorUpgradeLevelResultNotification", this, (msg) => 
            {
                reloadEquipment();
            });
            NotificationCenter.Default.Register("WeaponUpgradeStarResultNotification", this, (msg) => 
            {
                reloadEquipment();
            });
            NotificationCenter.Default.Register("ArmorUpgradeStarResultNotification", this, (msg) => 
            {
                reloadEquipment();
            });
            NotificationCenter.Default.Register("BattlePrepareRemoveForemanNotification", this, (msg) => {
                ForemanData foremanData = msg.Source as ForemanData;
                if (foremanData == null)
                {
                    return;
                }
                // The panel is cleared only when the removed foreman is the one being shown, and
                // the id list is kept.
                if (_foremanData != null && foremanData.Id == _foremanData.Id)
                {
                    ReloadData(null, _inBattleList);
                }
            });
            NotificationCenter.Default.Register("BattlePrepareAddForemanNotification", this, (msg) => {
                ForemanData foremanData = msg.Source as ForemanData;
                if (foremanData == null)
                {
                    return;
                }
                // ReloadList is called explicitly because the tab switch inside ReloadData skips
                // the reload when the tab type is already current.
                ReloadData(foremanData, _inBattleList);
                ReloadList();
            });
            NotificationCenter.Default.Register("UpgradeForemanNotification", this, (msg) => 
            {
                if (_foremanData == null)
                {
                    return;
                }
                ReloadData(_foremanData, _inBattleList);
                ReloadList();
            });
            NotificationCenter.Default.Register("UpgradeStarNotification", this, (msg) => 
            {
                if (_foremanData == null)
                {
                    return;
                }
                ReloadData(_foremanData, _inBattleList);
                ReloadList();
            });
        }

        /// <summary>
        /// With a foreman loaded, refreshes the slot icons and animates the attribute changes
        /// against the last shown values. The list is rebuilt in every case.
        /// </summary>
        void reloadEquipment()
        {
            if (_foremanData != null)
            {
                UpdateEquipmentByForemanData();
                ReloadHeroAttributeView(true);
            }
            ReloadList();
        }

        void UpdateForemanEquipmentView(NotificationMessage msg)
        {
            // The notification carries the foreman id in UserInfo, and updates for any other
            // foreman are ignored.
            int id = ObjectConvert.toInt(msg.UserInfo);
            if(id!=_foremanData.Id)
            {
                return;
            }
            // Reloads the foreman from the cache so that its new equipment instance ids are used.
            _foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(id);
            reloadEquipment();
            // Both slots count as filled only when both instance ids are non-zero.
            isHaveWeaponAndArmor = (_foremanData.WeaponInstanceId != 0 && _foremanData.ArmorInstanceId != 0);
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        /// <summary>
        /// Removes exactly the nine registrations made in Awake, so any new Register there needs a
        /// matching line here.
        /// </summary>
        void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("UpdateEquipmentNotification", this);
            NotificationCenter.Default.RemoveRegister("WeaponUpgradeLevelResultNotification", this);
            NotificationCenter.Default.RemoveRegister("ArmorUpgradeLevelResultNotification", this);
            NotificationCenter.Default.RemoveRegister("WeaponUpgradeStarResultNotification", this);
            NotificationCenter.Default.RemoveRegister("ArmorUpgradeStarResultNotification", this);
            NotificationCenter.Default.RemoveRegister("BattlePrepareRemoveForemanNotification", this);
            NotificationCenter.Default.RemoveRegister("BattlePrepareAddForemanNotification", this);
            NotificationCenter.Default.RemoveRegister("UpgradeForemanNotification", this);
            NotificationCenter.Default.RemoveRegister("UpgradeStarNotification", this);
        }

        public void ReloadData(ForemanData foremanData, List<int> inBattleList)
        {
            _foremanData = foremanData;
            _inBattleList = inBattleList;
            // The hero area switches between its filled and empty pages. With no foreman nothing
            // else is refreshed, and the list keeps its previous contents.
            heroNode.status.selectedPage = (_foremanData != null ? "hadCowboy" : "noCowboy");
            if (_foremanData == null)
            {
                return;
            }
            // Tab choice outside a guide: an empty weapon slot opens the weapon tab, else an empty
            // armor slot opens the armor tab. If both slots were marked filled, the current tab
            // stays and only the red points update; otherwise the weapon tab opens. During a guide
            // the empty-slot checks are skipped.
            bool isGuiding = DataHandler<GuideDataHandler>.Instance.IsGuiding;
            if (_foremanData.WeaponInstanceId == 0 && !isGuiding)
            {
                ChangeWeaponTab();
            }
            else if (_foremanData.ArmorInstanceId == 0 && !isGuiding)
            {
                ChangeArmorTab();
            }
            else if (isHaveWeaponAndArmor)
            {
                SkillTab weaponTab = tabNode.weaponTap as SkillTab;
                reloadRedPoint(weaponTab);

                SkillTab armorTab = tabNode.armorTap as SkillTab;
                reloadRedPoint(armorTab);
            }
            else
            {
                ChangeWeaponTab();
            }
            ForemanAvatarNode avatarNode = heroNode.avatar as ForemanAvatarNode;
            avatarNode.reload(_foremanData);
            heroNode.nameLabel.text = Common.LocalizedStringForKey(_foremanData.GetObjectData.Title, true);
            heroNode.skillNode.reload(foremanData);
            CowboyCombatNode combatNode = heroNode.combatNode as CowboyCombatNode;
            // NudePower is shown only when both slots are empty. With a weapon equipped and the
            // armor slot empty, Power is shown.
            if (_foremanData.WeaponInstanceId == 0 && _foremanData.ArmorInstanceId == 0)
            {
                combatNode.valueLabel.text = ObjectConvert.toPowerString(_foremanData.NudePower);
            }
            else  
            {
                combatNode.valueLabel.text = ObjectConvert.toPowerString(_foremanData.Power);
            }
            // Requires a non-null _foremanData. The non-animated attribute refresh also stores the
            // baseline for later animated refreshes.
            UpdateEquipmentByForemanData();
            ReloadHeroAttributeView();
        }

        void UpdateEquipmentByForemanData()
        {
            _weaponIconNode.SetInstanceId(_foremanData.WeaponInstanceId, EquipmentType.Weapon, true);
            _armorIconNode.SetInstanceId(_foremanData.ArmorInstanceId, EquipmentType.Armor, true);
        }

        /// <summary>
        /// Public entry that selects the weapon page and runs the same handler as a tab click.
        /// </summary>
        public void ChangeWeaponTab()
        {
            tabNode.status.selectedPage = "weapon";
            WeaponTabEvent();
        }

        public void ChangeArmorTab()
        {
            tabNode.status.selectedPage = "armor";
            ArmorTabEvent();
        }

        void WeaponTabEvent()
        {
            tabNode.status.selectedPage = "weapon";
            type = EquipmentType.Weapon;
            SkillTab weaponTab = tabNode.weaponTap as SkillTab;
            reloadRedPoint(weaponTab);
            // Only the weapon tab posts this guide notification; the armor handler does not.
            NotificationCenter.Default.Post("GuideBattlePrepareEquipChangeTabNotification");
            EquipmentNode weaponNode = heroNode.weaponIconNode.equipmentNode as EquipmentNode;
            EquipmentNode armorNode = heroNode.armorIconNode.equipmentNode as EquipmentNode;
            // Without a foreman, the list and red points are updated but the slot highlights are
            // left as they are.
            if (_foremanData == null)
            {
                return;
            }
            // Highlights the weapon slot and clears the armor slot and hero highlights.
            weaponNode.selectedBg.visible = true;
            armorNode.selectedBg.visible = false;
            heroNode.selectedBg.visible = false;
        }

        void ArmorTabEvent()
        {
            tabNode.status.selectedPage = "armor";
            type = EquipmentType.Armor;
            SkillTab armorTab = tabNode.armorTap as SkillTab;
            reloadRedPoint(armorTab);

            EquipmentNode weaponNode = heroNode.weaponIconNode.equipmentNode as EquipmentNode;
            EquipmentNode armorNode = heroNode.armorIconNode.equipmentNode as EquipmentNode;
            if (_foremanData == null)
            {
                return;
            }
            // Highlights the armor slot and clears the weapon slot and hero highlights.
            armorNode.selectedBg.visible = true;
            weaponNode.selectedBg.visible = false;
            heroNode.selectedBg.visible = false;
        }

        void BuyBtnEvent()
        {
            // If the weapon tab system is unlocked, closes the top popup as a
            // BattlePrepareEquipWindow and moves the education screen to the shop. Otherwise it
            // shows the locked-tab popup for the same key.
            if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("weaponTab", null))
            {
                BattlePrepareEquipWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow() as BattlePrepareEquipWindow;
                topWindow.CloseBtnEvent();
                EducationNode.educationNode.WestShopSelectedEvent();
            }
            else
            {
                showWeaponTabUnlock();
            }
        }

        void showWeaponTabUnlock()
        {
            TabLockedWindow lockedWindow = new TabLockedWindow("weaponTab");
            SingletonData<PopupManager>.Instance.ShowWindow(lockedWindow);
        }

        void ReloadHeroAttributeView(bool playAnimation = false)
        {
            // Base attributes come from the foreman. The weapon adjusts damage and the armor
            // adjusts health through their own methods, while bullet count and fill time are taken
            // from the foreman unchanged.
            int damage = _foremanData.Damage;
            int health = _foremanData.Health;
            int bulletCount = _foremanData.BulletCount;
            float fillTime = _foremanData.FillTime;
            WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(_foremanData.WeaponInstanceId);
            if (weaponData != null)
            {
                damage = weaponData.GetDamage(damage);
            }
            ArmorData armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(_foremanData.ArmorInstanceId);
            if (armorData != null)
            {
                health = armorData.GetHealth(health);
            }
            AttributeNode damageNode = heroNode.damageNode as AttributeNode;
            AttributeNode healthNode = heroNode.healthNode as AttributeNode;
            AttributeNode bulletCountNode = heroNode.bulletCountNode as AttributeNode;
            AttributeNode fillNode = heroNode.bulletFillNode as AttributeNode;
            // Each difference is the previous value minus the new one, so its negation is the
            // signed change. E.g. damage going from 120 to 150 gives damagePoor -30, so
            // PlayAddIntAnimation(30, 150) runs. A difference of zero plays nothing and leaves
            // that label as it is.
            if (playAnimation)
            {
                int damagePoor = _newDamage - damage;
                int healthPoor = _newHealth - health;
                int bulletPoor = _newBulletCount - bulletCount;
                float fillPoor = _newFillTime - fillTime;
                if (damagePoor > 0)
                {
                    damageNode.PlayCutDownIntAnimation(-damagePoor, damage);
                }
                else if (damagePoor < 0)
                {
                    damageNode.PlayAddIntAnimation(-damagePoor, damage);
                }
                if (healthPoor > 0)
                {
                    healthNode.PlayCutDownIntAnimation(-healthPoor, health);
                }
                else if (healthPoor < 0)
                {
                    healthNode.PlayAddIntAnimation(-healthPoor, health);
                }
                if (bulletPoor > 0)
                {
                    bulletCountNode.PlayCutDownIntAnimation(-bulletPoor, bulletCount);
                }
                else if (bulletPoor < 0)
                {
                    bulletCountNode.PlayAddIntAnimation(-bulletPoor, bulletCount);
                }
                // Fill time branches are mirrored from the int ones. A drop in fill time (fillPoor
                // > 0) plays the add animation with the negative change, and a rise plays the
                // cut-down animation.
                if (fillPoor > 0)
                {
                    fillNode.PlayAddFloatAnimation(-fillPoor, fillTime);
                }
                else if (fillPoor < 0)
                {
                    fillNode.PlayCutDownFloatAnimation(-fillPoor, fillTime);
                }
            }
            else
            {
                // Static mode sets the labels directly, shrinking the font from 110 to 85 when the
                // formatted value is three or more characters long.
                int fontSize = 110;
                string sqDamageStr = ObjectConvert.toMPString(damage);
                if (sqDamageStr.Length >= 3)
                {
                    fontSize = 85;
                }
                GlobalController.Instance.ModifiedLabelFontSize(damageNode.valueLabel, fontSize);
                damageNode.valueLabel.text = sqDamageStr;

                int sqHealthFontSize = 110;
                string sqHealthStr = ObjectConvert.toMPString(health);
                if (sqHealthStr.Length >= 3)
                {
                    sqHealthFontSize = 85;
                }
                GlobalController.Instance.ModifiedLabelFontSize(healthNode.valueLabel, sqHealthFontSize);
                healthNode.valueLabel.text = sqHealthStr;
                bulletCountNode.valueLabel.text = ObjectConvert.toString(bulletCount);
                // Fill time has the localized time unit appended after a space.
                fillNode.valueLabel.text = ObjectConvert.toString(fillTime) + " " + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
            }
            // These are stored in both modes, so each refresh becomes the baseline for the next
            // animated one.
            _newDamage = damage;
            _newHealth = health;
            _newBulletCount = bulletCount;
            _newFillTime = fillTime;
        }

        /// <summary>
        /// Updates the red points on both tabs whichever tab is passed. Each is visible when the
        /// cache lookup for that slot's instance id returns null, and with no foreman both are left
        /// unchanged.
        /// </summary>
        void reloadRedPoint(SkillTab tab)
        {
            if(_foremanData==null)
            {
                return;
            }
            WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(_foremanData.WeaponInstanceId);
            SkillTab weaponTab = tabNode.weaponTap as SkillTab;
            weaponTab.redPoint.visible = weaponData == null;
            ArmorData armorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(_foremanData.ArmorInstanceId);
            SkillTab armorTab = tabNode.armorTap as SkillTab;
            armorTab.redPoint.visible = armorData == null;
        }

        public static BattlePrepareEquipNode CreateInstance()
        {
            return (BattlePrepareEquipNode)UIPackage.CreateObject("EducationUI", "BattlePrepareEquipNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Bindings are by index and must follow the component's layout in the package; child 0
            // is not bound here.
            status = GetControllerAt(0);
            popupTitle = (GLabel)GetChildAt(1);
            closeButton = (GButton)GetChildAt(2);
            heroNode = (BattlePrepareEquipHeroNode)GetChildAt(3);
            list = (GList)GetChildAt(4);
            tabNode = (BattlePrepareInfoTab)GetChildAt(5);
            buyBtn = (GButton)GetChildAt(6);
            buyMoreWeaponsDescLabel = (GTextField)GetChildAt(7);
            pveBtn = (GButton)GetChildAt(8);
        }
    }
}
