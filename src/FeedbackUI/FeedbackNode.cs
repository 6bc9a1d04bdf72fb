/*
 * Typed wrapper for the feedback component. It binds two text fields and two buttons from the end
 * of its child list after the base class builds it from XML.
 */
namespace FeedbackUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FeedbackNode : GComponent
    {
        public GButton closeButton;
        public GButton communityBtn;
        public GTextField idLabel;
        public GTextField versionLabel;
        public const string URL = "ui://vh9b59v0frgu3";

        public static FeedbackNode CreateInstance()
        {
            return (FeedbackNode) UIPackage.CreateObject("FeedbackUI", "FeedbackNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 through 0x14 (20) stay unbound; these four occupy indices 21 to 24.
            this.versionLabel = (GTextField) base.GetChildAt(0x15);
            this.idLabel = (GTextField) base.GetChildAt(0x16);
            this.closeButton = (GButton) base.GetChildAt(0x17);
            this.communityBtn = (GButton) base.GetChildAt(0x18);
        }
    }
}
