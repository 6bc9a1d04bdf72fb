/*
 * Component whose single bound child, a GGraph at index 0, is exposed as graph. The cast throws
 * InvalidCastException if that child is any other type.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BottomExtraNode : GComponent
    {
        public GGraph graph;
        public const string URL = "ui://i5c3g3lsnxpeadidf";

        public static BottomExtraNode CreateInstance()
        {
            return (BottomExtraNode) UIPackage.CreateObject("EducationUI", "BottomExtraNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.graph = (GGraph) base.GetChildAt(0);
        }
    }
}
