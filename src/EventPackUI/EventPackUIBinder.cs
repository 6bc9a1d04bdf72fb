/*
 * Associates EventPackUI item URLs with their wrapper classes so that the package creates those
 * types, which EventPackNode's cast of its child 0 and each CreateInstance cast depend on.
 */
using FairyGUI;

namespace EventPackUI
{
  public class EventPackUIBinder
  {
    /// <summary>
    /// Has to run before any item of this package is instantiated.
    /// </summary>
    public static void BindAll()
    {
      UIObjectFactory.SetPackageItemExtension("ui://1ldub7q9fevn11", typeof(HalloweenRewardNode));
      UIObjectFactory.SetPackageItemExtension(EventTabBtn.URL, typeof(EventTabBtn));
      UIObjectFactory.SetPackageItemExtension("ui://1ldub7q9fevnh", typeof(EventPackContentNode));
      UIObjectFactory.SetPackageItemExtension("ui://1ldub7q9fevnz", typeof(HalloweenDecorationPackCellNode));
      UIObjectFactory.SetPackageItemExtension(EventPackNode.URL, typeof(EventPackNode));
      UIObjectFactory.SetPackageItemExtension(BuyPackBtn.URL, typeof(BuyPackBtn));
      UIObjectFactory.SetPackageItemExtension("ui://1ldub7q9kliba", typeof(StarterPackNode));
      UIObjectFactory.SetPackageItemExtension(PlaceHolderNode.URL, typeof(PlaceHolderNode));
    }
  }
}
