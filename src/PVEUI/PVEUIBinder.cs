using FairyGUI;

namespace PVEUI
{
	/// <summary>
	/// Maps ten PVEUI item URLs to their classes. PVEIntroduceNode is registered by its URL
	/// constant and the other nine by literal URLs.
	/// </summary>
	public class PVEUIBinder
	{
		public static void BindAll()
		{
			// The order of registration does not matter, but every call must finish before any
			// PVEUI item is created. Otherwise that item, or a parent containing it, comes back as
			// a plain component and its typed cast fails.
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w97zxj29", typeof(PveOutPutRewardNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9c4e61m", typeof(PVEStageCowboyInfoNode));
			UIObjectFactory.SetPackageItemExtension(PVEIntroduceNode.URL, typeof(PVEIntroduceNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9hhza0", typeof(PVEAdventureNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9hhzal", typeof(PVEStageNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9hhzam", typeof(PVEStageCellNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9hhzan", typeof(PVEResNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9ixudr", typeof(PVEStageOutPutNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9knm9u", typeof(PVEMapNode));
			UIObjectFactory.SetPackageItemExtension("ui://m8hjm7w9wms119", typeof(PVEMapCellNode));
		}
	}
}
