/*
 * Depot button with the same binding pattern as DecorationShopBtn: levelStatus from controller 0,
 * effectGraph from child 1 and depotAlertNode, a BuildingIconNode, from child 2. Child 0 is not
 * bound.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class DepotBtn : GButton
    {
        public Controller levelStatus;
        public GGraph effectGraph;
        public BuildingIconNode depotAlertNode;
        public const string URL = "ui://i5c3g3lsnb7o2p";

        public static DepotBtn CreateInstance()
        {
            return (DepotBtn) UIPackage.CreateObject("EducationUI", "DepotBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.levelStatus = base.GetControllerAt(0);
            this.effectGraph = (GGraph) base.GetChildAt(1);
            this.depotAlertNode = (BuildingIconNode) base.GetChildAt(2);
        }
    }
}
