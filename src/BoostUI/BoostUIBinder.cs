/*
 * Registers eighteen BoostUI package URLs against their wrapper classes so FairyGUI builds those
 * classes for them. Several wrappers cast their children to other types in this list, so the whole
 * set has to be registered before any of them is created. For example, CdKeyEnterNode and
 * VipGiftNode cast children to GetVipBtn, and VipGiftNode casts one to VipGiftContentNode.
 */
namespace BoostUI
{
	public class BoostUIBinder
	{
		public BoostUIBinder()
		{
		}
		
		/// <summary>
		/// Run this before creating any BoostUI object. A URL that is still unmapped when its
		/// object is built yields a base GComponent or GButton, and the cast in CreateInstance then
		/// throws.
		/// </summary>
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0anle45", typeof(SubScriptionInfoNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0f4r83x", typeof(BuyPackBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0hnlk49", typeof(VipCardDescNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0i58nq", typeof(BoostNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0itsl36", typeof(BoostWindowTabBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0itsl39", typeof(MonthlyCardCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0kwbx3w", typeof(PlaceHolderNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0l9z347", typeof(SubScriptionLabelInfoNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0liy91o", typeof(CowboyUpgradePackCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0liy91q", typeof(DecorationPackCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0n4uq3v", typeof(RefreshablePackCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0ou5y1e", typeof(CdKeyHistoryCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0sa7t1l", typeof(VipGiftNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0sa7t1m", typeof(VipGiftContentNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0sa7t1n", typeof(VipGiftContentListNode));
			// GetVipBtn is nested inside CdKeyEnterNode and VipGiftNode, so this line is needed
			// for their child casts to succeed.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0vzvg2q", typeof(GetVipBtn));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0vzvg2r", typeof(CdKeyEnterNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://i66vpns0w6593z", typeof(SubscriptionCellNode));
		}
	}
}
