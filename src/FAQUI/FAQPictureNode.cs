/*
 * Typed wrapper for a FAQUI component whose child at index 1 is bound as a PictureNode. That cast
 * succeeds only if BindAll registered the PictureNode URL before this component was created.
 */
namespace FAQUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FAQPictureNode : GComponent
    {
        public PictureNode pictureNode;
        public const string URL = "ui://grerymk0fj7fv";

        public static FAQPictureNode CreateInstance()
        {
            return (FAQPictureNode) UIPackage.CreateObject("FAQUI", "FAQPictureNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.pictureNode = (PictureNode) base.GetChildAt(1);
        }
    }
}
