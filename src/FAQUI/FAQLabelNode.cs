/*
 * Typed wrapper for a FAQUI component with two text fields, bound by child index when FairyGUI
 * builds it from package XML.
 */
namespace FAQUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FAQLabelNode : GComponent
    {
        public GTextField bgLabel;
        public GTextField titleLabel;
        public const string URL = "ui://grerymk0gh7n8";

        public static FAQLabelNode CreateInstance()
        {
            return (FAQLabelNode) UIPackage.CreateObject("FAQUI", "FAQLabelNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // These casts throw if the package changes its child order or child types.
            this.bgLabel = (GTextField) base.GetChildAt(0);
            this.titleLabel = (GTextField) base.GetChildAt(1);
        }
    }
}
