/*
 * Top-level shop window that binds the close button at child 2 and the framed content at child 3,
 * giving the nesting ShopNode to ShopListNodeBg to ShopListNode that callers reach through
 * shopListNode.shopList.
 */
namespace ShopUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class ShopNode : GComponent
    {
        public GButton closeButton;
        public ShopListNodeBg shopListNode;
        public const string URL = "ui://xm3lzsavstute";

        public static ShopNode CreateInstance()
        {
            return (ShopNode)UIPackage.CreateObject("ShopUI", "ShopNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.closeButton = (GButton)this.GetChildAt(2);
            this.shopListNode = (ShopListNodeBg)this.GetChildAt(3);
        }
    }
}
