/*
 * Maps the rating dialog and star URLs to their classes; call BindAll before creating either one.
 */
namespace RateUI
{
    using FairyGUI;

    public class RateUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(RateNode.URL, typeof(RateNode));
            UIObjectFactory.SetPackageItemExtension(RateStarNode.URL, typeof(RateStarNode));
        }
    }
}
