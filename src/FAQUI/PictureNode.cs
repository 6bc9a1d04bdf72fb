/*
 * Typed wrapper for a FAQUI picture component. Once the base class has built the children from
 * XML, it takes one controller, the image loader and four groups, all by index.
 */
namespace FAQUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class PictureNode : GComponent
    {
        public Controller pictureStatus;
        public GGroup group1;
        public GGroup group2;
        public GGroup group3;
        public GGroup group7;
        public GLoader picture;
        public const string URL = "ui://grerymk0spgb12";

        public static PictureNode CreateInstance()
        {
            return (PictureNode) UIPackage.CreateObject("FAQUI", "PictureNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Only controller 0 is bound. The groups sit at child indices 6, 13, 17 and 0x1b,
            // which is 27.
            this.pictureStatus = base.GetControllerAt(0);
            this.picture = (GLoader) base.GetChildAt(0);
            this.group1 = (GGroup) base.GetChildAt(6);
            this.group2 = (GGroup) base.GetChildAt(13);
            this.group3 = (GGroup) base.GetChildAt(17);
            this.group7 = (GGroup) base.GetChildAt(0x1b);
        }
    }
}
