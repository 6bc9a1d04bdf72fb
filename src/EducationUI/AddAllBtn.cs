/*
 * Button whose first child is itself a GButton nested inside it. Its first controller is exposed
 * as status.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class AddAllBtn : GButton
    {
        public Controller status;
        public GButton bg;
        public const string URL = "ui://i5c3g3lsp5qatadisu";

        public static AddAllBtn CreateInstance()
        {
            return (AddAllBtn) UIPackage.CreateObject("EducationUI", "AddAllBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // The cast throws if child 0 is not a button.
            this.bg = (GButton) base.GetChildAt(0);
        }
    }
}
