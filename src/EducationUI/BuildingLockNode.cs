/*
 * Lock overlay pairing a plain GButton at child 0 with a BuildingIconNode alert at child 1. The
 * second cast needs BuildingIconNode registered for its package item before this node is created.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BuildingLockNode : GComponent
    {
        public GButton fuseLockBtn;
        public BuildingIconNode fuseLockAlertNode;
        public const string URL = "ui://i5c3g3lste2yadijp";

        public static BuildingLockNode CreateInstance()
        {
            return (BuildingLockNode) UIPackage.CreateObject("EducationUI", "BuildingLockNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.fuseLockBtn = (GButton) base.GetChildAt(0);
            this.fuseLockAlertNode = (BuildingIconNode) base.GetChildAt(1);
        }
    }
}
