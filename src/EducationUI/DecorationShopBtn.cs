/*
 * Shop button that binds controller 0 as levelStatus, a graph at child 1 and a BuildingIconNode
 * alert at child 2. It uses the same indices as DepotBtn.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class DecorationShopBtn : GButton
    {
        public Controller levelStatus;
        public GGraph effectGraph;
        public BuildingIconNode propAlertNode;
        public const string URL = "ui://i5c3g3lsng5n5g";

        public static DecorationShopBtn CreateInstance()
        {
            return (DecorationShopBtn) UIPackage.CreateObject("EducationUI", "DecorationShopBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.levelStatus = base.GetControllerAt(0);
            this.effectGraph = (GGraph) base.GetChildAt(1);
            // Requires BuildingIconNode's package item to be registered before this button is
            // built.
            this.propAlertNode = (BuildingIconNode) base.GetChildAt(2);
        }
    }
}
