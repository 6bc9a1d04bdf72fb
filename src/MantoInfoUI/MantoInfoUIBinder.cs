/*
 * Registers MantoInfoNode and ProductCellNode. Run it before either is created from MantoInfoUI.
 */
using FairyGUI;

namespace MantoInfoUI
{
	public class MantoInfoUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(MantoInfoNode.URL, typeof(MantoInfoNode));
			UIObjectFactory.SetPackageItemExtension(ProductCellNode.URL, typeof(ProductCellNode));
		}
	}
}
