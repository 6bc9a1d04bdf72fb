/*
 * Rating dialog wrapper that exposes a background, a close button, a rate button and a star list,
 * bound from children 0, 1, 3 and 6 after the base build. Children 2, 4 and 5 are skipped, so the
 * bound indices must keep pointing at the same items.
 */
namespace RateUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RateNode : GComponent
    {
        public GLabel bg;
        public GButton closeButton;
        public GButton rateBtn;
        public GList starList;
        public const string URL = "ui://95to1girvsb92";

        public static RateNode CreateInstance()
        {
            return (RateNode)UIPackage.CreateObject("RateUI", "RateNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.bg = (GLabel)this.GetChildAt(0);
            this.closeButton = (GButton)this.GetChildAt(1);
            this.rateBtn = (GButton)this.GetChildAt(3);
            this.starList = (GList)this.GetChildAt(6);
        }
    }
}
