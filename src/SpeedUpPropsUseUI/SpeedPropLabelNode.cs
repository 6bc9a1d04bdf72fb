/*
 * Holds three text fields taken in order from children 0, 1 and 2 after the base build, so label1
 * to label3 follow the layout's child order. Reordering those children in the package swaps which
 * field points at which text.
 */
namespace SpeedUpPropsUseUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SpeedPropLabelNode : GComponent
    {
        public GTextField label1;
        public GTextField label2;
        public GTextField label3;
        public const string URL = "ui://j8ry2sphv2u36";

        public static SpeedPropLabelNode CreateInstance()
        {
            return (SpeedPropLabelNode)UIPackage.CreateObject("SpeedUpPropsUseUI", "SpeedPropLabelNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.label1 = (GTextField)this.GetChildAt(0);
            this.label2 = (GTextField)this.GetChildAt(1);
            this.label3 = (GTextField)this.GetChildAt(2);
        }
    }
}
