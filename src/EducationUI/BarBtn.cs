/*
 * Button exposing a level controller and three children: a graph at index 1, a BuildingIconNode
 * alert at 2 and another graph at 3. Controller 0 and child 0 are not bound here.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BarBtn : GButton
    {
        public Controller levelStatus;
        public GGraph effectGraph;
        public BuildingIconNode barAlertNode;
        public GGraph touchGraph;
        public const string URL = "ui://i5c3g3lstqr08x";

        public static BarBtn CreateInstance()
        {
            return (BarBtn) UIPackage.CreateObject("EducationUI", "BarBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller index 1, not 0, is read as levelStatus. Reordering controllers in the
            // package would change which one this field refers to.
            this.levelStatus = base.GetControllerAt(1);
            this.effectGraph = (GGraph) base.GetChildAt(1);
            this.barAlertNode = (BuildingIconNode) base.GetChildAt(2);
            this.touchGraph = (GGraph) base.GetChildAt(3);
        }
    }
}
