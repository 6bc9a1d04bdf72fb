/*
 * Maps four package item URLs to custom classes in FairyGUI's object factory, so that creating
 * those items builds instances of these classes. BindAll must run before any of these items is
 * created.
 */
using FairyGUI;

namespace SpinRewardUI
{
	public class SpinRewardUIBinder
	{
		public SpinRewardUIBinder()
		{
		}

		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://sewfrsh9k5i58", typeof(SpinRewardCellNode));
			UIObjectFactory.SetPackageItemExtension("ui://sewfrsh9k5i5a", typeof(SpinRewardContentNode));
			UIObjectFactory.SetPackageItemExtension("ui://sewfrsh9k5i5b", typeof(SpinBtn));
			UIObjectFactory.SetPackageItemExtension("ui://sewfrsh9k5i5c", typeof(SpinRewardNode));
		}
	}
}
