/*
 * Background frame that wraps the shop content and exposes child 1 as a ShopListNode; that cast
 * holds only once ShopUIBinder has mapped ShopListNode's URL.
 */
namespace ShopUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class ShopListNodeBg : GComponent
    {
        public ShopListNode shopList;
        public const string URL = "ui://xm3lzsavcu7kf";

        public static ShopListNodeBg CreateInstance()
        {
            return (ShopListNodeBg)UIPackage.CreateObject("ShopUI", "ShopListNodeBg");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.shopList = (ShopListNode)this.GetChildAt(1);
        }
    }
}
