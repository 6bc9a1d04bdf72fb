/*
 * Weapon button laid out like BattlePrepareSelectButton but without a selection controller: it
 * reads controllers 1 and 2 and children 1 and 3.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareWeaponButton : GButton
    {
        public Controller status;
        public Controller redpoint;
        public GLoader bg;
        public GImage redPoint;
        public const string URL = "ui://i5c3g3lse7qs5t";

        public static BattlePrepareWeaponButton CreateInstance()
        {
            return (BattlePrepareWeaponButton) UIPackage.CreateObject("EducationUI", "BattlePrepareWeaponButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is not read here, so status comes from index 1. The same indices appear
            // in BattlePrepareSelectButton, where index 0 is bound as selectStatus.
            this.status = base.GetControllerAt(1);
            this.redpoint = base.GetControllerAt(2);
            this.bg = (GLoader) base.GetChildAt(1);
            this.redPoint = (GImage) base.GetChildAt(3);
        }
    }
}
