/*
 * Small component that binds controller 0 as status and its first child, a GGraph, as tempNode.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareListExtraNode : GComponent
    {
        public Controller status;
        public GGraph tempNode;
        public const string URL = "ui://i5c3g3lse7qs62";

        public static BattlePrepareListExtraNode CreateInstance()
        {
            return (BattlePrepareListExtraNode) UIPackage.CreateObject("EducationUI", "BattlePrepareListExtraNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // The cast fails with InvalidCastException if index 0 holds anything other than a
            // graph.
            this.tempNode = (GGraph) base.GetChildAt(0);
        }
    }
}
