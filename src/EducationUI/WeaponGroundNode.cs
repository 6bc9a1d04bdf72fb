/*
 * Shows the ground area holding the west-shop and decoration-shop entrances, showing each as a
 * button or as a lock node depending on whether its system is unlocked. Awake, run from
 * ConstructFromResource, reloads once and again whenever an UnlockSystemReloadData notification
 * names "decoration" or "westShop"; Dispose removes that registration. The two play methods mark
 * one shop selected, play its transition and dim the other shop to -0.2 brightness, while
 * buildingLevel copies the level into the level controllers.
 */
using FairyGUI;

using GameDefine;
using GameLib.NotificationCenter;

using GameLib;

using DG.Tweening;

namespace EducationUI
{
    public class WeaponGroundNode : GComponent
    {
        public Controller levelStatus;

        public WestShopBtn westShopBtn;
        public DecorationShopBtn decorationShopBtn;

        public BuildingLockNode westShopLockBtn;
        public BuildingLockNode decorationShopLockBtn;

        public Transition propsAnimation;
        public Transition weaponAnimation;

        public const string URL = "ui://i5c3g3lslp6u3y";

        private int _buildingLevel;

        public WeaponGroundNode()
        {

        }

        /// <summary>
        /// An unchanged value returns early. Otherwise the level becomes a page name (level 2
        /// selects page "2") and is copied to both shop buttons, so every controller needs a page
        /// for each level used.
        /// </summary>
        public int buildingLevel
        {
            get { return _buildingLevel; }
            set
            {
                if (_buildingLevel == value)
                    return;

                _buildingLevel = value;

                levelStatus.selectedPage = ObjectConvert.toString(_buildingLevel, null);
             
                decorationShopBtn.levelStatus.selectedPage = levelStatus.selectedPage;
                westShopBtn.levelStatus.selectedPage = levelStatus.selectedPage;

            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            this.Awake();
        }

        public override void Dispose()
        {
            OnDestroy();

            base.Dispose();
        }

        /// <summary>
        /// Reload runs before the registration, so the first state is right without waiting for a
        /// notification. It relies on the children bound in ConstructFromXML.
        /// </summary>
        private void Awake()
        {
            Reload();
            NotificationCenter.Default.Register("UnlockSystemReloadData", this,(NotificationMessage msg) =>
            {
                // The message source is read as a system name; notifications for other systems are
                // ignored.
                string systemName = ObjectConvert.toString(msg.Source, null);
                if (systemName == "decoration" || systemName == "westShop")
                {
                    Reload();
                }
            });
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
        }

        /// <summary>
        /// For each shop, exactly one of the button and the lock node is visible.
        /// </summary>
        private void Reload()
        {
            bool isDecoration = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("decoration", null);
            bool isWestShop = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop", null);
            decorationShopLockBtn.visible = !isDecoration;
            decorationShopBtn.visible = isDecoration;

            westShopLockBtn.visible = !isWestShop;
            westShopBtn.visible = isWestShop;
        }

        /// <summary>
        /// Selection is set on both the button and the lock node's fuse button, so whichever one is
        /// visible shows it. Brightness 0 restores the west shop and -0.2 dims the decoration shop.
        /// </summary>
        public void playWestShopAnimation()
        {
            weaponAnimation.Play();
            decorationShopBtn.selected = false;
            westShopBtn.selected = true;
            decorationShopLockBtn.fuseLockBtn.selected = false;
            westShopLockBtn.fuseLockBtn.selected = true;
            FairyGUIChild.adjustIconBrightness(westShopBtn, 0);
            FairyGUIChild.adjustIconBrightness(westShopLockBtn, 0);
            FairyGUIChild.adjustIconBrightness(decorationShopBtn, -0.2f);
            FairyGUIChild.adjustIconBrightness(decorationShopLockBtn, -0.2f);
        }

        /// <summary>
        /// Mirror of playWestShopAnimation: the decoration shop is selected and fully bright, and
        /// the west shop is dimmed.
        /// </summary>
        public void playDecorationAnimation()
        {
            propsAnimation.Play();
            westShopBtn.selected = false;
            decorationShopBtn.selected = true;
            westShopLockBtn.fuseLockBtn.selected = false;
            decorationShopLockBtn.fuseLockBtn.selected = true;

            FairyGUIChild.adjustIconBrightness(westShopBtn, -0.2f);
            FairyGUIChild.adjustIconBrightness(westShopLockBtn, -0.2f);
            FairyGUIChild.adjustIconBrightness(decorationShopBtn, 0);
            FairyGUIChild.adjustIconBrightness(decorationShopLockBtn, 0);
            
        }

        public static WeaponGroundNode CreateInstance()
        {
            return (WeaponGroundNode)UIPackage.CreateObject("EducationUI", "WeaponGroundNode");
        }

        /// <summary>
        /// Transitions and children are bound by index, so they must match the package order.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            levelStatus             = GetControllerAt(0);
            westShopBtn             = (WestShopBtn)GetChildAt(0);
            decorationShopBtn       = (DecorationShopBtn)GetChildAt(1);
            westShopLockBtn         = (BuildingLockNode)GetChildAt(2);
            decorationShopLockBtn   = (BuildingLockNode)GetChildAt(3);
            propsAnimation          = GetTransitionAt(0);
            weaponAnimation         = GetTransitionAt(1);
        }
    }
}
