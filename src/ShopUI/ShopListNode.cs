/*
 * Shop content wrapper that exposes two product buttons, four lists and a time label, all bound by
 * child index after the base build. The bound indices are 11 to 15, 17 and 20, so children 0 to
 * 10, 16, 18 and 19 stay unbound, and a layout change before any bound child shifts its position.
 */
namespace ShopUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class ShopListNode : GComponent
    {
        public BuyProductsBtn juniorBtn;
        public BuyProductsBtn seniorBtn;
        public GList ticketList;
        public GList dollarsList;
        public GList goldList;
        public GTextField timeLabel;
        public GList speedUpPropsList;
        public const string URL = "ui://xm3lzsavcu7kg";

        public static ShopListNode CreateInstance()
        {
            return (ShopListNode)UIPackage.CreateObject("ShopUI", "ShopListNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // These casts need ShopUIBinder to have registered BuyProductsBtn for the item used at
            // children 11 and 12.
            this.juniorBtn = (BuyProductsBtn)this.GetChildAt(11);
            this.seniorBtn = (BuyProductsBtn)this.GetChildAt(12);
            this.ticketList = (GList)this.GetChildAt(13);
            this.dollarsList = (GList)this.GetChildAt(14);
            this.goldList = (GList)this.GetChildAt(15);
            this.timeLabel = (GTextField)this.GetChildAt(17);
            this.speedUpPropsList = (GList)this.GetChildAt(20);
        }
    }
}
