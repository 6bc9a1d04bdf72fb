/*
 * Registers the classes to create for EquipmentForgeUI package items, keyed by their URLs, so that
 * created items come out as the typed wrappers.
 */
using FairyGUI;

namespace EquipmentForgeUI
{
  public class EquipmentForgeUIBinder
  {
    /// <summary>
    /// Call this before creating any item of this package; an unregistered item is built as its
    /// base type and the casts in CreateInstance would fail. Entries with literal URLs register
    /// exactly as those using URL constants.
    /// </summary>
    public static void BindAll()
    {
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunl8x15", typeof(EquipmentInfoNode));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunl8x16", typeof(ForgeTipsNode));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunmgwbk", typeof(ForgeExpBar));
      UIObjectFactory.SetPackageItemExtension(ForgeTabNode.URL, typeof(ForgeTabNode));
      UIObjectFactory.SetPackageItemExtension(ForegePromoteButton.URL, typeof(ForegePromoteButton));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunmgwbu", typeof(ForgeEquipmentCellNode));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunmtfv4", typeof(ForgeDescNode));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunna1hx", typeof(ForgePromoteNode));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunna1hy", typeof(ForgeUpgradeNode));
      UIObjectFactory.SetPackageItemExtension(ForgeAttributeNode.URL, typeof(ForgeAttributeNode));
      UIObjectFactory.SetPackageItemExtension("ui://2yjnquunu7wk0", typeof(ForgeNode));
    }
  }
}
