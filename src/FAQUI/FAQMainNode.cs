/*
 * Typed wrapper for the main FAQ component. After the base class builds the children from package
 * XML, fields are bound to them by position. tipsLabel comes back as a FAQLabelNode only because
 * FAQUIBinder.BindAll registered that type.
 */
namespace FAQUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FAQMainNode : GComponent
    {
        public GButton closeButton;
        public FAQLabelNode tipsLabel;
        public GImage bg;
        public GList list;
        public GLabel popupTitle;
        public const string URL = "ui://grerymk0tpkj0";

        public static FAQMainNode CreateInstance()
        {
            return (FAQMainNode) UIPackage.CreateObject("FAQUI", "FAQMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Child 0 is left unbound, so binding starts at index 1.
            this.bg = (GImage) base.GetChildAt(1);
            this.popupTitle = (GLabel) base.GetChildAt(2);
            this.closeButton = (GButton) base.GetChildAt(3);
            this.tipsLabel = (FAQLabelNode) base.GetChildAt(4);
            this.list = (GList) base.GetChildAt(5);
        }
    }
}
