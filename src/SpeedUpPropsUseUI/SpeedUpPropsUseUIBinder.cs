/*
 * Registers the five items of the use-prop package with their classes. UseSpeedUpPropMainNode
 * casts its first child to UseSpeedUpPropNode, so this method must run before the main node is
 * created.
 */
namespace SpeedUpPropsUseUI
{
    using FairyGUI;

    public class SpeedUpPropsUseUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UseSpeedUpPropMainNode.URL, typeof(UseSpeedUpPropMainNode));
            UIObjectFactory.SetPackageItemExtension(UseSpeedUpPropNode.URL, typeof(UseSpeedUpPropNode));
            UIObjectFactory.SetPackageItemExtension(UsePropStarNode.URL, typeof(UsePropStarNode));
            UIObjectFactory.SetPackageItemExtension(SpeedPropLabelNode.URL, typeof(SpeedPropLabelNode));
            UIObjectFactory.SetPackageItemExtension("ui://j8ry2sphv2u37", typeof(SpeedStarNode));
        }
    }
}
