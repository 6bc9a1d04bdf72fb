/*
 * Typed wrapper for the raid purchase-count panel that exposes a resource icon, count and cost
 * labels, minus, plus, buy and close buttons, and an animation container. Fields are bound by
 * child index after the base build, and the CreateInstance cast needs RaidUIBinder.BindAll to have
 * run first.
 */
namespace RaidUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class PurchaseRaidTimesNode : GComponent
    {
        public GLoader resourceIcon;
        public GTextField buyCountLabel;
        public GTextField costLabel;
        public GButton minusBtn;
        public GButton plusBtn;
        public GButton buyBtn;
        public GButton closeButton;
        public GComponent aniNode;
        public const string URL = "ui://o99nyc71e3g12";

        public static PurchaseRaidTimesNode CreateInstance()
        {
            return (PurchaseRaidTimesNode)UIPackage.CreateObject("RaidUI", "PurchaseRaidTimesNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 to 3, 5 and 6 are left unbound, so the bindings start at index 4 and then
            // jump to 7; each index must match the layout's child order or the cast throws.
            this.resourceIcon = (GLoader)this.GetChildAt(4);
            this.buyCountLabel = (GTextField)this.GetChildAt(7);
            this.costLabel = (GTextField)this.GetChildAt(8);
            this.minusBtn = (GButton)this.GetChildAt(9);
            this.plusBtn = (GButton)this.GetChildAt(10);
            this.buyBtn = (GButton)this.GetChildAt(11);
            this.closeButton = (GButton)this.GetChildAt(12);
            this.aniNode = (GComponent)this.GetChildAt(13);
        }
    }
}
