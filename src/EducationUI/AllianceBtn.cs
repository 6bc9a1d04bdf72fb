/*
 * Button that exposes its first controller as levelStatus and embeds a BuildingIconNode at child
 * index 1 as an alert node. Child 0 stays unbound.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class AllianceBtn : GButton
    {
        public Controller levelStatus;
        public BuildingIconNode allianceAlertNode;
        public const string URL = "ui://i5c3g3ls8plyadili";

        public static AllianceBtn CreateInstance()
        {
            return (AllianceBtn) UIPackage.CreateObject("EducationUI", "AllianceBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.levelStatus = base.GetControllerAt(0);
            // This cast works only if BuildingIconNode's URL was mapped to that class before this
            // button is built, since the child is created together with its parent.
            this.allianceAlertNode = (BuildingIconNode) base.GetChildAt(1);
        }
    }
}
