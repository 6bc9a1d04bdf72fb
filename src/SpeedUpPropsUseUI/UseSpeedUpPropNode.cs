/*
 * Inner content of the use-prop dialog that exposes a controller named hadFaq, a background
 * component, a title, two buttons and a list. Controllers and children are bound by index after
 * the base build, and child 2 is unbound, so the buttons and list sit at indices 3, 4 and 5.
 */
namespace SpeedUpPropsUseUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UseSpeedUpPropNode : GComponent
    {
        public Controller hadFaq;
        public GComponent bg;
        public GTextField titleLabel;
        public GButton getMoreBtn;
        public GButton usePropBtn;
        public GList list;
        public const string URL = "ui://j8ry2sphv2u31";

        public static UseSpeedUpPropNode CreateInstance()
        {
            return (UseSpeedUpPropNode)UIPackage.CreateObject("SpeedUpPropsUseUI", "UseSpeedUpPropNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.hadFaq = this.GetControllerAt(0);
            this.bg = (GComponent)this.GetChildAt(0);
            this.titleLabel = (GTextField)this.GetChildAt(1);
            this.getMoreBtn = (GButton)this.GetChildAt(3);
            this.usePropBtn = (GButton)this.GetChildAt(4);
            this.list = (GList)this.GetChildAt(5);
        }
    }
}
