/*
 * Registers three decoration package items with their classes so the factory builds those types;
 * call BindAll before creating any of them.
 */
namespace SetDecorationUI
{
    using FairyGUI;

    public class SetDecorationUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://69ohh5h67yzp3", typeof(SetDecorationMantoCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://69ohh5h6mo5g2", typeof(SetDecorationNode));
            UIObjectFactory.SetPackageItemExtension(PlaceHolderNode.URL, typeof(PlaceHolderNode));
        }
    }
}
