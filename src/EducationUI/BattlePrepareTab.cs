/*
 * Battle preparation tab panel holding two controllers, teamTab and status. It binds six children
 * in order: a background graph, two tab buttons, a group and two nested components. Every child
 * from 0 to 5 is bound, so any reordering in the package shifts all fields.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareTab : GComponent
    {
        public Controller teamTab;
        public Controller status;
        public GGraph bgNode;
        public GButton heroTap;
        public GButton propsTap;
        public GGroup tabGroup;
        public GComponent playPropsNode;
        public GComponent info;
        public const string URL = "ui://i5c3g3lsvd2dadijb";

        public static BattlePrepareTab CreateInstance()
        {
            return (BattlePrepareTab) UIPackage.CreateObject("EducationUI", "BattlePrepareTab");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.teamTab = base.GetControllerAt(0);
            this.status = base.GetControllerAt(1);
            this.bgNode = (GGraph) base.GetChildAt(0);
            this.heroTap = (GButton) base.GetChildAt(1);
            this.propsTap = (GButton) base.GetChildAt(2);
            this.tabGroup = (GGroup) base.GetChildAt(3);
            // playPropsNode and info stay plain GComponent, so their contents are reached through
            // their own children or controllers.
            this.playPropsNode = (GComponent) base.GetChildAt(4);
            this.info = (GComponent) base.GetChildAt(5);
        }
    }
}
