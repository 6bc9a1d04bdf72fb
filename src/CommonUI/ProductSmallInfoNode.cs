/*
 * Label from the CommonUI package, built like ProductInfoNode but from its own package item. After
 * base construction, the image at child index 0 is kept in bg.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ProductSmallInfoNode : GLabel
    {
        public GImage bg;
        public const string URL = "ui://qplaitbvg88otac9";

        public static ProductSmallInfoNode CreateInstance()
        {
            return (ProductSmallInfoNode) UIPackage.CreateObject("CommonUI", "ProductSmallInfoNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
        }
    }
}
