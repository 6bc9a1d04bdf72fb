/*
 * Registers each FAQUI package item URL with the class FairyGUI should instantiate for it. This
 * makes both CreateObject calls and nested children come back as these typed wrappers.
 */
namespace FAQUI
{
    using FairyGUI;

    public class FAQUIBinder
    {
        /// <summary>
        /// Must run before any FAQUI object is created; otherwise the factory builds plain base
        /// types and the CreateInstance casts fail.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0fj7fv", typeof(FAQPictureNode));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0gh7n8", typeof(FAQLabelNode));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0gh7ne", typeof(FAQHowToMainNode));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0gh7nf", typeof(FAQHowCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0gh7ng", typeof(FAQHowToNode));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0gh7nu", typeof(FAQHowBtn));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0spgb12", typeof(PictureNode));
            UIObjectFactory.SetPackageItemExtension("ui://grerymk0tpkj0", typeof(FAQMainNode));
        }
    }
}
