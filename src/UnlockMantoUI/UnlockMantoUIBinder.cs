using FairyGUI;

// FairyGUI UIPackage ID = ohybhit5

namespace UnlockMantoUI
{
	public class UnlockMantoUIBinder
	{
		/// <summary>
		/// Registers the mine unlock package's nodes; the child nodes must be registered before the
		/// nodes that hold them are created, or the casts in ConstructFromXML fail.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(UnlockMantoNode.URL, typeof(UnlockMantoNode));
			UIObjectFactory.SetPackageItemExtension(UnlockPropNode.URL, typeof(UnlockPropNode));
			UIObjectFactory.SetPackageItemExtension(UpgradeMantoNode.URL, typeof(UpgradeMantoNode));
			UIObjectFactory.SetPackageItemExtension(GetUnlockPropNode.URL, typeof(GetUnlockPropNode));
			UIObjectFactory.SetPackageItemExtension(UnlockMantoMainNode.URL, typeof(UnlockMantoMainNode));
			UIObjectFactory.SetPackageItemExtension(TaptoNode.URL, typeof(TaptoNode));
			UIObjectFactory.SetPackageItemExtension(GetUnlockRewarNode.URL, typeof(GetUnlockRewarNode));
		}
	}
}
