/*
 * Item node built on GLabel that binds controller 0 as status, an image at child 1 and a count
 * text at child 3. The GLabel base keeps its own title and icon properties.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class ComplexItemNode : GLabel
    {
        public Controller status;
        public GImage bg;
        public GTextField countLabel;
        public const string URL = "ui://i5c3g3lsjjhdadiip";

        public static ComplexItemNode CreateInstance()
        {
            return (ComplexItemNode) UIPackage.CreateObject("EducationUI", "ComplexItemNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.bg = (GImage) base.GetChildAt(1);
            // Children 0 and 2 are not bound.
            this.countLabel = (GTextField) base.GetChildAt(3);
        }
    }
}
