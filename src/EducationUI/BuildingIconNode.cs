/*
 * Building icon that AllianceBtn, BarBtn, BattlePrepareTeamButton, BuildingLockNode,
 * DecorationShopBtn and DepotBtn each embed as their alert node. It binds two controllers, five
 * children and two transitions by index. The alert and loadingTra transitions are only stored, and
 * nothing in this class plays them.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BuildingIconNode : GComponent
    {
        public Controller status;
        public Controller select;
        public GImage alertBackground;
        public GImage background;
        public GLoader icon;
        public GImage firGear;
        public GImage secGear;
        public Transition alert;
        public Transition loadingTra;
        public const string URL = "ui://i5c3g3lseljkadigp";

        public static BuildingIconNode CreateInstance()
        {
            return (BuildingIconNode) UIPackage.CreateObject("EducationUI", "BuildingIconNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.select = base.GetControllerAt(1);
            this.alertBackground = (GImage) base.GetChildAt(0);
            this.background = (GImage) base.GetChildAt(1);
            // icon is a loader, so its picture can be set by URL at runtime, unlike the fixed
            // images at indices 3 and 4.
            this.icon = (GLoader) base.GetChildAt(2);
            this.firGear = (GImage) base.GetChildAt(3);
            this.secGear = (GImage) base.GetChildAt(4);
            // Transitions are matched by their order, not their name, so reordering them in the
            // package swaps these two fields.
            this.alert = base.GetTransitionAt(0);
            this.loadingTra = base.GetTransitionAt(1);
        }
    }
}
