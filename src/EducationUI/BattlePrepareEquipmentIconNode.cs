/*
 * Icon wrapper that binds its first controller as status and a nested component at child index 1
 * as iconNode. Child 0 is not exposed.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareEquipmentIconNode : GComponent
    {
        public Controller status;
        public GComponent iconNode;
        public const string URL = "ui://i5c3g3lsuibradidi";

        public static BattlePrepareEquipmentIconNode CreateInstance()
        {
            return (BattlePrepareEquipmentIconNode) UIPackage.CreateObject("EducationUI", "BattlePrepareEquipmentIconNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // iconNode is typed as plain GComponent, so any nested component kind passes this
            // cast.
            this.iconNode = (GComponent) base.GetChildAt(1);
        }
    }
}
