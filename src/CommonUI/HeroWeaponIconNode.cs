/*
 * Drives a hero's weapon slot, which is a button showing either an empty "sketch" state or the
 * weapon's icon, grade stars, level and localized name. An instance id is resolved to cached and
 * config weapon data, and ReloadView then sets the pages of the outer status controller and the
 * inner equipment button's controller. Taps go to the inner button. An empty slot opens a jump
 * popup toward the weapon destination, and its callback either selects the shop and closes the
 * prepare window or shows a locked-tab window. A filled slot asks MainNode to switch to its weapon
 * tab.
 */
using FairyGUI;
using GameUI;

namespace CommonUI
{
    public class HeroWeaponIconNode : GButton
    {
        /// <summary>
        /// Receives filled-slot taps; nulled on dispose, and while null those taps are ignored.
        /// </summary>
        public EducationUI.BattlePrepareEquipNode MainNode;
        public Controller status;
        //gen
        public GImage nameLabelBg;
        public HeroEquipmentButton iconButton;
        public GTextField nameLabel;

        public const string URL = "ui://qplaitbvi925ta57";

        /// <summary>
        /// Starts at 0, which is also the "no weapon" id, so repeat calls with the same id do
        /// nothing.
        /// </summary>
        private int _instanceId;

        public override void ConstructFromResource()
        {
            // ConstructFromXML runs inside the base call, so iconButton exists before Awake hooks
            // its click.
            base.ConstructFromResource();

            Awake();
        }

        public override void Dispose()
        {
            // The click handler is removed while iconButton is still alive, before the base
            // dispose.
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            iconButton.onClick.Add(ShowPopWindow);
            // The weapon look is chosen once here; later page changes only toggle between empty
            // and filled.
            iconButton.node.equipmentStatus.selectedPage = "weapon";
        }

        private void OnDestroy()
        {
            MainNode = null;
            iconButton.onClick.Remove(ShowPopWindow);
        }

        public void SetInstanceId(int instanceId, bool showName = false)
        {
            // Calling with 0 on a fresh node returns here, so neither controller is switched to
            // "sketch" by that call.
            if (_instanceId == instanceId)
            {
                return;
            }
            _instanceId = instanceId;
            if (instanceId == 0)
            {
                status.selectedPage = "sketch";
                iconButton.node.status.selectedPage = "sketch";
            }
            else
            {
                // The cache entry gives the level and ConfigId; the config gives art, grade and
                // title.
                var cache = DataHandler<WeaponDataHandler>.Instance.GetCacheData(instanceId);
                var config = DataHandler<WeaponDataHandler>.Instance.GetConfigData(cache.ConfigId);

                ReloadView(config, cache.Level);
            }
        }
        public void ReloadView(WeaponConfig data, int level, bool showAdd = true)
        {
            // Emptied first so a slot that goes back to empty drops the old name.
            nameLabel.text = string.Empty;
            var node = iconButton.node;
            if (data != null)
            {
                status.selectedPage = "normal";
                node.status.selectedPage = "normal";
                node.iconSprite.url = data.GetObjectData.FullUrl;
                var gradeNode = node.starNode;
                // Star count equals DefaultGrade, e.g. 4 gives four star items.
                gradeNode.list.numItems = data.DefaultGrade;
                nameLabel.text = data.GetObjectData.Title.LocalizedStringForKey();
                node.levelNode.reload(level);
            }
            else
            {
                status.selectedPage = "sketch";
                // Passing showAdd false only changes the inner button to "notAdd"; the outer page
                // stays "sketch", so taps still raise the popup.
                node.status.selectedPage = showAdd ? "sketch" : "notAdd";
            }
        }

        public void SetConfigData(WeaponConfig data)
        {
            // Previews built from config alone use level 1.
            ReloadView(data, 1);
        }

        private void ShowPopWindow()
        {
            // Emptiness is read back from the controller page rather than from the stored id.
            if (status.selectedPage == "sketch")
            {
                AlertPopWindow();
            }
            else if (MainNode != null)
            {
                MainNode.ChangeWeaponTab();
            }
        }

        private void AlertPopWindow()
        {
            string content = "weaponsshort".LocalizedStringForKey();
            string title = "weaponsshorttitle".LocalizedStringForKey();
            var popupWindow = new JumpPopupWindow(title, content, JumpPopupWindow.JumpDestination.Weapon, BuyWeaponWindowCallBack);
            SingletonData<PopupManager>.Instance.ShowWindow(popupWindow);
        }

        private void BuyWeaponWindowCallBack()
        {
            // Invoked by the jump popup; proceeds to the shop only when the "weaponTab" system is
            // unlocked.
            bool unlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("weaponTab", null);
            if (unlock)
            {
				EducationUI.EducationNode.educationNode.WestShopSelectedEvent();
                // Closes the prepare window if one is registered under this name and it is a
                // BattlePrepareEquipWindow.
                var preWindow = SingletonData<PopupManager>.Instance.GetWindow("BattlePrepareEquipNode");
                if (preWindow != null)
                {
                    var preEducationNWindow = preWindow as EducationUI.BattlePrepareEquipWindow;
                    if (preEducationNWindow != null)
                    {
                        preEducationNWindow.CloseBtnEvent();
                    }
                }
            }
            else
            {
                var lockWindow = new TabLockedWindow("weaponTab");
                SingletonData<PopupManager>.Instance.ShowWindow(lockWindow);
            }
        }

        public static HeroWeaponIconNode CreateInstance()
        {
            return (HeroWeaponIconNode)UIPackage.CreateObject("CommonUI", "HeroWeaponIconNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child positions must match the package layout, or the casts fail.
            status = GetControllerAt(0);
            nameLabelBg = (GImage)GetChildAt(0);
            iconButton = (HeroEquipmentButton)GetChildAt(1);
            nameLabel = (GTextField)GetChildAt(2);
        }
    }
}
