/*
 * Registers NetworkLoadingNode for its item URL. Call this before creating that item.
 */
using FairyGUI;

namespace NetworkLoadingUI
{
	public class NetworkLoadingUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://q0j8thlf9s0s1", typeof(NetworkLoadingNode));
		}
	}
}
