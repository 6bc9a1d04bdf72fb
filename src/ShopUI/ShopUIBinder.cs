/*
 * Registers five shop items with their classes; all must be mapped before ShopNode is created,
 * because its nested casts through ShopListNodeBg and ShopListNode and its product buttons rely on
 * them.
 */
namespace ShopUI
{
    using FairyGUI;

    public class ShopUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(ShopListNodeBg.URL, typeof(ShopListNodeBg));
            UIObjectFactory.SetPackageItemExtension(ShopListNode.URL, typeof(ShopListNode));
            UIObjectFactory.SetPackageItemExtension("ui://xm3lzsavh2sul", typeof(BuyProductsBtn));
            UIObjectFactory.SetPackageItemExtension("ui://xm3lzsavnq4dz", typeof(BuyGiftBtn));
            UIObjectFactory.SetPackageItemExtension(ShopNode.URL, typeof(ShopNode));
        }
    }
}
