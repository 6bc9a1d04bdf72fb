/*
 * Top bar that binds controller 0 as teamTab, a background graph at child 0 and a SubBarTitleNode
 * at child 1.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareTopBar : GComponent
    {
        public Controller teamTab;
        public GGraph bg;
        public SubBarTitleNode barTitle;
        public const string URL = "ui://i5c3g3lse7qs6g";

        public static BattlePrepareTopBar CreateInstance()
        {
            return (BattlePrepareTopBar) UIPackage.CreateObject("EducationUI", "BattlePrepareTopBar");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.teamTab = base.GetControllerAt(0);
            this.bg = (GGraph) base.GetChildAt(0);
            // The cast to SubBarTitleNode succeeds only when the child was created as that class,
            // which depends on its package item being registered first.
            this.barTitle = (SubBarTitleNode) base.GetChildAt(1);
        }
    }
}
