/*
 * Shows one hero's armor slot, either as an empty "sketch" slot or filled with the armor's icon,
 * stars, level and localized name. SetInstanceId looks up the armor's cached and config data and
 * passes them to ReloadView. ReloadView switches both this component's status controller and the
 * inner equipment button's controller. A tap on an empty slot opens a jump popup whose callback
 * either switches to the shop and closes the prepare window, or shows a locked-tab window. A tap
 * on a filled slot asks MainNode to switch to its armor tab.
 */
using FairyGUI;

namespace CommonUI
{
    public class HeroArmorIconNode : GComponent
    {
        /// <summary>
        /// Owner whose armor tab opens when a filled slot is tapped; it is cleared on dispose, and
        /// while it is null such taps do nothing.
        /// </summary>
        public EducationUI.BattlePrepareEquipNode MainNode;
        public Controller status;
        //gen
        public GImage nameLabelBg;
        public HeroEquipmentButton iconButton;
        public GTextField nameLabel;

        public const string URL = "ui://qplaitbvi925ta58";

        /// <summary>
        /// Last instance id shown, used to skip repeat loads; it starts at 0, the same value that
        /// means "no armor".
        /// </summary>
        private int _instanceId;

        public override void ConstructFromResource()
        {
            // The base call builds the children through ConstructFromXML, so iconButton is already
            // set when Awake uses it.
            base.ConstructFromResource();

            Awake();
        }

        public override void Dispose()
        {
            // Unhooks the click handler before the base dispose releases the children.
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            iconButton.onClick.Add(ShowPopWindow);
            // Fixes the inner button to its armor look once; the status pages set later only
            // switch between empty and filled.
            iconButton.node.equipmentStatus.selectedPage = "armor";
        }

        private void OnDestroy()
        {
            MainNode = null;
            iconButton.onClick.Remove(ShowPopWindow);
        }

        public void SetInstanceId(int instanceId)
        {
            // A fresh node already holds 0, so a first call with 0 returns here and leaves both
            // controllers on their current pages.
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
                // The level comes from the owned instance, while the art and grade come from the
                // config found through that instance's ConfigId.
                var cache = DataHandler<ArmorDataHandler>.Instance.GetCacheData(instanceId);
                var config = DataHandler<ArmorDataHandler>.Instance.GetConfigData(cache.ConfigId);

                ReloadView(config, cache.Level);
            }
        }

        public void ReloadView(ArmorConfig data, int level, bool showAdd = true)
        {
            // Cleared first so the empty branch shows no name left over from an earlier armor.
            nameLabel.text = string.Empty;
            var node = iconButton.node;
            if (data != null)
            {
                status.selectedPage = "normal";
                node.status.selectedPage = "normal";
                node.iconSprite.url = data.GetObjectData.FullUrl;
                var gradeNode = node.starNode;
                // One star item per point of default grade, e.g. DefaultGrade 3 builds three
                // stars.
                gradeNode.list.numItems = data.DefaultGrade;
                nameLabel.text = data.GetObjectData.Title.LocalizedStringForKey();
                node.levelNode.reload(level);
            }
            else
            {
                status.selectedPage = "sketch";
                // Only the inner button gets "notAdd"; the outer status stays "sketch", so a tap
                // still opens the popup.
                node.status.selectedPage = showAdd ? "sketch" : "notAdd";
            }
        }

        public void SetConfigData(ArmorConfig data)
        {
            // Config-only previews have no owned instance, so they are shown at level 1.
            ReloadView(data, 1);
        }

        private void ShowPopWindow()
        {
            // The page name is the only record of whether the slot is empty, as set by
            // SetInstanceId or ReloadView.
            if (status.selectedPage == "sketch")
            {
                AlertPopWindow();
            }
            else if (MainNode != null)
            {
                MainNode.ChangeArmorTab();
            }
        }

        private void AlertPopWindow()
        {
            string content = "armorsshort".LocalizedStringForKey();
            string title = "armorsshorttitile".LocalizedStringForKey();
            var popupWindow = new JumpPopupWindow(title, content, JumpPopupWindow.JumpDestination.Equipment, BuyArmsWindowCallBack);
            SingletonData<PopupManager>.Instance.ShowWindow(popupWindow);
        }

        private void BuyArmsWindowCallBack()
        {
            // Runs when the jump popup calls back; the shop switch is gated on the "weaponTab"
            // unlock key.
            bool unlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("weaponTab", null);
            if (unlock)
            {
                EducationUI.EducationNode.educationNode.WestShopSelectedEvent();
                // After the shop event, a prepare window registered under this name is closed, but
                // only if it is a BattlePrepareEquipWindow.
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

        public static HeroArmorIconNode CreateInstance()
        {
            return (HeroArmorIconNode)UIPackage.CreateObject("CommonUI", "HeroArmorIconNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Fields are bound by child and controller position, so reordering children in the
            // package breaks these casts.
            status = GetControllerAt(0);
            nameLabelBg = (GImage)GetChildAt(0);
            iconButton = (HeroEquipmentButton)GetChildAt(1);
            nameLabel = (GTextField)GetChildAt(2);
        }
    }
}
