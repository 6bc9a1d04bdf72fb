/*
 * Tab strip with two buttons, weaponTap at child 0 and armorTap at child 1, plus a status
 * controller at index 0.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareInfoTab : GComponent
    {
        public Controller status;
        public GButton weaponTap;
        public GButton armorTap;
        public const string URL = "ui://i5c3g3lsqas7tadioq";

        public static BattlePrepareInfoTab CreateInstance()
        {
            return (BattlePrepareInfoTab) UIPackage.CreateObject("EducationUI", "BattlePrepareInfoTab");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Switching between the two buttons is not wired here; only the references are stored.
            this.status = base.GetControllerAt(0);
            this.weaponTap = (GButton) base.GetChildAt(0);
            this.armorTap = (GButton) base.GetChildAt(1);
        }
    }
}
