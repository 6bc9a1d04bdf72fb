using FairyGUI;

namespace OfflineRewardUI
{
	/// <summary>
	/// Registers six OfflineRewardUI classes, four by their URL constants and two by literal URLs.
	/// Run this before creating any of them or their parents.
	/// </summary>
	public class OfflineRewardUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(OfflineRewardContentNode.URL, typeof(OfflineRewardContentNode));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardNode.URL, typeof(OfflineRewardNode));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardDescNode.URL, typeof(OfflineRewardDescNode));
			UIObjectFactory.SetPackageItemExtension(OfflineRewardAdButton.URL, typeof(OfflineRewardAdButton));
			UIObjectFactory.SetPackageItemExtension("ui://3ziko0axniczx", typeof(OfflineIdleRewardNode));
			UIObjectFactory.SetPackageItemExtension("ui://3ziko0axqgcau", typeof(OfflineAdventureRewardNode));
		}
	}
}
