/*
 * Wrapper for the speedup fuse ticket pack panel that binds all ten of its children, 0 through 9,
 * in layout order: a mask graph, three images, three text fields, one more image and two buttons.
 * Because every index is bound, inserting any child in the package shifts every later field, and
 * the casts below then throw or bind the wrong item.
 */
namespace SpeedupFuseUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SpeedupFuseTicketPackNode : GComponent
    {
        public GGraph mask;
        public GImage bg;
        public GImage arrowNode;
        public GImage labelBackGround;
        public GTextField askLabel;
        public GTextField descLabel;
        public GTextField secDescLabel;
        public GImage speedNode;
        public GButton firIconNode;
        public GButton secIconNode;
        public const string URL = "ui://eobc73uyxeft0";

        public static SpeedupFuseTicketPackNode CreateInstance()
        {
            return (SpeedupFuseTicketPackNode)UIPackage.CreateObject("SpeedupFuseUI", "SpeedupFuseTicketPackNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.mask = (GGraph)this.GetChildAt(0);
            this.bg = (GImage)this.GetChildAt(1);
            this.arrowNode = (GImage)this.GetChildAt(2);
            this.labelBackGround = (GImage)this.GetChildAt(3);
            this.askLabel = (GTextField)this.GetChildAt(4);
            this.descLabel = (GTextField)this.GetChildAt(5);
            this.secDescLabel = (GTextField)this.GetChildAt(6);
            this.speedNode = (GImage)this.GetChildAt(7);
            this.firIconNode = (GButton)this.GetChildAt(8);
            this.secIconNode = (GButton)this.GetChildAt(9);
        }
    }
}
