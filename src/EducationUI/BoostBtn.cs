/*
 * Button that exposes a GGraph child at index 1 under the field name boostBtn. The field refers to
 * that graph, not to the button itself, and child 0 is unbound.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BoostBtn : GButton
    {
        public GGraph boostBtn;
        public const string URL = "ui://i5c3g3lshmatadilc";

        public static BoostBtn CreateInstance()
        {
            return (BoostBtn) UIPackage.CreateObject("EducationUI", "BoostBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.boostBtn = (GGraph) base.GetChildAt(1);
        }
    }
}
