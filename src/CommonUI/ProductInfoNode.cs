/*
 * Label from the CommonUI package whose child at index 0, an image, is kept in bg once the base
 * label has been constructed from XML.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ProductInfoNode : GLabel
    {
        public GImage bg;
        public const string URL = "ui://qplaitbvhipwtab3";

        public static ProductInfoNode CreateInstance()
        {
            return (ProductInfoNode) UIPackage.CreateObject("CommonUI", "ProductInfoNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
        }
    }
}
