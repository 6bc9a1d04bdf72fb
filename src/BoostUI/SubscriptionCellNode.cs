/*
 * Shows the weekly subscription offer. Reload picks the buy or sold-out page from the remaining
 * subscription time and fills the price, the VIP points and the rate description. While the
 * subscription is active, a one-shot timer reloads the cell when the time runs out. The buy button
 * purchases the product named by the VIP config. The restore button either restores purchases
 * through the IAP manager or shows an alert.
 */
namespace BoostUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	using GameLib.NotificationCenter;
	using GameLib.View;
	using UnityEngine;
	using UnityEngine.Purchasing;

	public class SubscriptionCellNode : GComponent
	{
		/// <summary>
		/// Page indices of the status controller.
		/// </summary>
		private const int free = 0;
		private const int buy = 1;
		private const int sellout = 2;

		private VipData _vipData;

		public const string URL = "ui://i66vpns0w6593z";
		public Controller status;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GGroup vipGroup;
		public GTextField descLabel;
		public SubScriptionLabelInfoNode infoNode;
		public GButton infoBtn;
		public GButton freeBtn;
		public GButton restoreBtn;
		public GButton buyBtn;

		public SubscriptionCellNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			buyBtn.onClick.Add(BuyBtnEvent);
			restoreBtn.onClick.Add(RestoreBtnEvent);
			freeBtn.onClick.Add(FreeBtnEvent);
			infoBtn.onClick.Add(InfoBtnEvent);
		}

		private void OnDestroy()
		{
			FairyGUI.Timers.inst.Remove(ReloadTimer);
		}

		public void Reload()
		{
			FairyGUI.Timers.inst.Remove(ReloadTimer);
			_vipData = DataHandler<VipDataHandler>.Instance.GetVip4Data();
			// A remaining time of zero or less counts as not subscribed. Otherwise, a one-shot
			// timer fires after RemainTime seconds and calls Reload again, so the cell flips back
			// to the buy page by itself.
			if (_vipData.RemainTime <= 0)
			{
				status.selectedIndex = buy;
			}
			else
			{
				status.selectedIndex = sellout;
				FairyGUI.Timers.inst.Add(_vipData.RemainTime, 1, ReloadTimer);
			}
			var shopConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(5);
			var product = SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(shopConfig.ProductIdentifier);
			// Falls back to "$ " plus the configured price when the store has no product, and then
			// appends the localized "/week" suffix.
			var buyPrice = product.isNull() ? string.Format(Common.LocalizedStringForKey("$ {0}"), shopConfig.Price) : product.metadata.localizedPriceString;
			var week = Common.LocalizedStringForKey("/week");
			buyBtn.title = buyPrice + week;

			var unitScore = DataHandler<VipDataHandler>.Instance.GetVipScoreData().ConfigData.UnitScore;
			// The same points rule as the gift packs uses: the price rounded up, times UnitScore.
			var vipPoint = Mathf.CeilToInt(shopConfig.Price) * unitScore;
			vipPointLabel.text = string.Format(Common.LocalizedStringForKey("+{0}"), vipPoint.toMPString());

			// A rate is shown as a percentage bonus. For example, an OreRate of 1.5 gives "+50".
			descLabel.text = string.Format(Common.LocalizedStringForKey("subscriptiondesc"), "+" + (_vipData.ConfigData.OreRate - 1) * 100);
		}

		private void ReloadTimer(object param = null)
		{
			Reload();
		}

		private void BuyBtnEvent()
		{
			// Does nothing until Reload has fetched _vipData. The product comes from the VIP
			// config's ProductId, not from the shop id used for the price.
			if (_vipData.isNull())
				return;
			var shopConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(_vipData.ConfigData.ProductId);
			SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(shopConfig.ProductIdentifier);
		}

		private void RestoreBtnEvent()
		{
			// When the IAP manager reports that restore is needed, purchases are restored and the
			// callback only logs. Otherwise, an alert with the "unsubscribedtips" text is shown.
			if (SingletonData<GamePurchasing.IAPManager>.Instance.NeedRestoreButton())
			{
				SingletonData<GamePurchasing.IAPManager>.Instance.RestorePurchasedProducts(OnRestoredSubscription);
			}
			else
			{
				CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("unsubscribedtips"));
				SingletonData<PopupManager>.Instance.ShowWindow(window);
			}
		}

		private void FreeBtnEvent()
		{
        }

        private void InfoBtnEvent()
        {
        }
		private void OnRestoredSubscription(bool success)
		{
			Debug.Log("OnRestoredSubscription");
        }

		public static SubscriptionCellNode CreateInstance()
		{
			return (SubscriptionCellNode)UIPackage.CreateObject("BoostUI", nameof(SubscriptionCellNode));
		}

		/// <summary>
		/// Binds children by their fixed layout positions, and infoNode is the label component
		/// shown inside this cell.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			vipLabel = (GTextField)GetChildAt(2);
			vipPointLabel = (GTextField)GetChildAt(3);
			vipGroup = (GGroup)GetChildAt(4);
			descLabel = (GTextField)GetChildAt(6);
			infoNode = (SubScriptionLabelInfoNode)GetChildAt(7);
			infoBtn = (GButton)GetChildAt(10);
			freeBtn = (GButton)GetChildAt(11);
			restoreBtn = (GButton)GetChildAt(12);
			buyBtn = (GButton)GetChildAt(13);
		}
    }
}
