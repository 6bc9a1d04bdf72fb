/*
 * Registers three LoadingUI item URLs, so items created from that package come back as these
 * classes.
 */
using FairyGUI;

namespace LoadingUI
{
	public class LoadingUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(LoadingRewardNode.URL, typeof(LoadingRewardNode));
			UIObjectFactory.SetPackageItemExtension(ConnectButton.URL, typeof(ConnectButton));
			UIObjectFactory.SetPackageItemExtension("ui://qzw832sig7oo0", typeof(LoadingNode));
		}
	}
}
