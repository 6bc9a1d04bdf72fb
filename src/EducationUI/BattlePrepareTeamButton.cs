/*
 * Team button that binds controller 1 as levelStatus and three children: graphs at 0 and 2, and a
 * BuildingIconNode alert at 3.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareTeamButton : GButton
    {
        public Controller levelStatus;
        public GGraph nothing;
        public GGraph effectGraph;
        public BuildingIconNode teamAlertNode;
        public const string URL = "ui://i5c3g3lse7qs5z";

        public static BattlePrepareTeamButton CreateInstance()
        {
            return (BattlePrepareTeamButton) UIPackage.CreateObject("EducationUI", "BattlePrepareTeamButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 and child 1 are not read. The BuildingIconNode cast requires that
            // type's URL to be registered before this button is created.
            this.levelStatus = base.GetControllerAt(1);
            this.nothing = (GGraph) base.GetChildAt(0);
            this.effectGraph = (GGraph) base.GetChildAt(2);
            this.teamAlertNode = (BuildingIconNode) base.GetChildAt(3);
        }
    }
}
