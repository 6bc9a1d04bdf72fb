/*
 * Binds a two-button tab strip: the first controller and the weapon and armor buttons are taken
 * from fixed child positions, while the awake and destory hooks run on build and dispose with
 * empty bodies.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public class BattlePrepareWeaponTab : GComponent
    {
        public Controller status;
        public GButton weaponTap;
        public GButton armorTap;
        public const string URL = "ui://i5c3g3lsqsfiadiih";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            awake();
        }

        public override void Dispose()
        {
            destory();
            base.Dispose();
        }

        private void awake()
        {

        }

        private void destory()
        {

        }

        public static BattlePrepareWeaponTab CreateInstance()
        {
            return (BattlePrepareWeaponTab)UIPackage.CreateObject("EducationUI", "BattlePrepareWeaponTab");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The controller at position 0 and buttons at positions 0 and 1 must match the package
            // layout for the casts to hold.
            status = GetControllerAt(0);
            weaponTap = (GButton)GetChildAt(0);
            armorTap = (GButton)GetChildAt(1);
        }
    }
}
