/*
 * Registers the wrapper class for each FacebookUI package item URL, so objects created from the
 * package come out as those classes with their fields bound.
 */
using FairyGUI;

namespace FacebookUI
{
  public class FacebookUIBinder
  {
    /// <summary>
    /// Must run before any FacebookUI item is created; FacebookSearchNode's casts of its children
    /// rely on the FacebookSearchBar and FacebookSelectedAllBtn entries here.
    /// </summary>
    public static void BindAll()
    {
      UIObjectFactory.SetPackageItemExtension("ui://5lqhrxircryj0", typeof(FacebookInviteNode));
      UIObjectFactory.SetPackageItemExtension("ui://5lqhrxircryj1", typeof(FacebookGoldBoostNode));
      UIObjectFactory.SetPackageItemExtension(FacebookSelectedBtn.URL, typeof(FacebookSelectedBtn));
      UIObjectFactory.SetPackageItemExtension("ui://5lqhrxircryj17", typeof(FacebookGoldBoostCellNode));
      UIObjectFactory.SetPackageItemExtension("ui://5lqhrxircryj2", typeof(FacebookInviteCellNode));
      UIObjectFactory.SetPackageItemExtension(FacebookSelectedAllBtn.URL, typeof(FacebookSelectedAllBtn));
      UIObjectFactory.SetPackageItemExtension(FacebookSearchNode.URL, typeof(FacebookSearchNode));
      UIObjectFactory.SetPackageItemExtension(FacebookGoldBoostInfoNode.URL, typeof(FacebookGoldBoostInfoNode));
      UIObjectFactory.SetPackageItemExtension(FacebookSearchBar.URL, typeof(FacebookSearchBar));
    }
  }
}
