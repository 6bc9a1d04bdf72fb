/*
 * Purchase button that binds three controllers, resourceEnough, buyable and costType, at indices 0
 * to 2, plus a loader background at child 0.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BuyWeaponButton : GButton
    {
        public Controller resourceEnough;
        public Controller buyable;
        public Controller costType;
        public GLoader background;
        public const string URL = "ui://i5c3g3lslp6u3t";

        public static BuyWeaponButton CreateInstance()
        {
            return (BuyWeaponButton) UIPackage.CreateObject("EducationUI", "BuyWeaponButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controllers are taken purely by index, so reordering them in the package would swap
            // what each field switches.
            this.resourceEnough = base.GetControllerAt(0);
            this.buyable = base.GetControllerAt(1);
            this.costType = base.GetControllerAt(2);
            this.background = (GLoader) base.GetChildAt(0);
        }
    }
}
