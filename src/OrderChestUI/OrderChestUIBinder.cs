using FairyGUI;

namespace OrderChestUI
{
	public class OrderChestUIBinder
	{
		/// <summary>
		/// Registers three OrderChestUI classes for their URLs. Run this before any of them is
		/// created, nested children included.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(OrderChestNode.URL, typeof(OrderChestNode));
			UIObjectFactory.SetPackageItemExtension(OrdersChestRewardContentNode.URL, typeof(OrdersChestRewardContentNode));
			UIObjectFactory.SetPackageItemExtension(OrdersChestRewardNode.URL, typeof(OrdersChestRewardNode));
		}
	}
}
