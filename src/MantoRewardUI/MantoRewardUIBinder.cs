/*
 * Registers seven MantoRewardUI classes against their item URLs. BindAll must run before any of
 * these items, or a parent containing them, is created.
 */
using FairyGUI;

namespace MantoRewardUI
{
	public class MantoRewardUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(MantoRewardMainNode.URL, typeof(MantoRewardMainNode));
			// This and the DescLabelNode line pass literal URL strings rather than a URL constant
			// from the class.
			UIObjectFactory.SetPackageItemExtension("ui://m035lfwasgs13", typeof(MantoRewardCellNode));
			UIObjectFactory.SetPackageItemExtension(MantoRewardProgressBar.URL, typeof(MantoRewardProgressBar));
			UIObjectFactory.SetPackageItemExtension(MantoRewardBtn.URL, typeof(MantoRewardBtn));
			UIObjectFactory.SetPackageItemExtension(MantoRewardDescNode.URL, typeof(MantoRewardDescNode));
			UIObjectFactory.SetPackageItemExtension("ui://m035lfwasgs17", typeof(DescLabelNode));
			UIObjectFactory.SetPackageItemExtension(MantoRewardNode.URL, typeof(MantoRewardNode));
		}
	}
}
