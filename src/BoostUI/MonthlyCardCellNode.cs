/*
 * Shows one VIP monthly-card offer and counts down the days the player still owns. Reload picks
 * the VIP data and shop product for the given card id, fills the price, VIP points and total
 * reward, and starts a one-second timer that refreshes the remaining-days label. The buy button
 * starts the store purchase for the loaded card, and the gift button opens a gift window for it.
 * Both buttons and the timer depend on a prior Reload with a known id.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using Spine.Unity;
using UnityEngine.Purchasing;
using GamePurchasing;

namespace BoostUI
{
	public class MonthlyCardCellNode : GComponent
	{

		private int _vipId;
		private VipData _vipData;
		public Controller type;
		public Controller platform;
		public GButton buyVipBtn;
		public GButton buyGiftBtn;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GGroup vipGroup;
		public GTextField titleLabel1;
		public GTextField titleLabel2;
		public GTextField titleLabel3;
		public GGroup titleGroup;
		public GLoader resourceIcon;
		public GTextField dollarLabel1;
		public GTextField dollarLabel2;
		public GTextField dollarLabel3;
		public GGroup dollarCountGroup;
		public GGroup titleAllGroup;
		public GTextField cardNameLabel;
		public VipCardDescNode descNode;
		public GTextField remainDaysLabel;

		public const string URL = "ui://i66vpns0itsl39";

		public MonthlyCardCellNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// By this point the base call has bound the fields through ConstructFromXML, so the
			// buttons and controller can be used.
			this.Awake();
		}

		public override void Dispose()
		{
			this.OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			this.buyVipBtn.onClick.Add(this.BuyBtnEvent);
			// The platform page is set to "Android" on every construction, whatever device the
			// game is running on.
			this.platform.selectedPage = "Android";
			this.buyGiftBtn.onClick.Add(this.BuyGiftBtnEvent);
		}

		private void OnDestroy()
		{
			// Stops the day counter so it no longer reads _vipData or writes the label after
			// disposal.
			Timers.inst.Remove(this.ReloadDays);
		}

		public void Reload(int vipId)
		{
			int productId = 0;
			if (vipId == (int)VipIdType.VipId1) {
				_vipData = DataHandler<VipDataHandler>.Instance.GetVipData();
				productId = (int)ShopProductIdType.VIP1;
				this.type.selectedPage = "vip1";
			} else if (vipId == (int)VipIdType.VipId3) {
				_vipData = DataHandler<VipDataHandler>.Instance.GetVip3Data();
				productId = (int)ShopProductIdType.VIP3;
				this.type.selectedPage = "vip3";
			} else {
				// An unknown id leaves the cell unchanged, including _vipId, _vipData and any
				// running timer.
				return;
			}

			this._vipId = vipId;
			ReloadDays();
			Timers.inst.Add(1f, -1, ReloadDays);

			ShopProductConfig productData = DataHandler<ShopDataHandler>.Instance.GetConfigData(productId);
			Product product = SingletonData<IAPManager>.Instance.GetProduct(productData.ProductIdentifier);
			this.buyVipBtn.title = product.isNull() ? string.Format(Common.LocalizedStringForKey("$ {0}", true), productData.Price) : product.metadata.localizedPriceString;
			VipHaveScoreData scoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
			int vippoint = Mathf.CeilToInt(productData.Price) * scoreData.ConfigData.UnitScore;
			this.vipPointLabel.text = string.Format(Common.LocalizedStringForKey("+{0}", true), vippoint.toMPString());
			long rewardCount = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(this._vipData.ConfigData.RewardId).Count;
			// Duration is in seconds, so a duration of 2592000 gives 30 days.
			int day = this._vipData.ConfigData.Duration / 86400;
			long dailyrewardCount = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(this._vipData.ConfigData.DailyRewardId).Count;
			long dailyCount = dailyrewardCount * day;
			// The total is the one-time reward plus the daily reward over the whole card: 300 +
			// 100 × 30 = 3300.
			long totalCount = dailyCount + rewardCount;
			this.dollarLabel1.text = totalCount.toMPString();
			this.dollarLabel2.text = totalCount.toMPString();
			this.dollarLabel3.text = totalCount.toMPString();
			this.descNode.cardContentLabel.text = string.Format(Common.LocalizedStringForKey("MonthlyCardCellNodeTipsKey", true), rewardCount.toMPString(), dailyrewardCount.toMPString(), day, dailyCount.toMPString());
			// French uses a smaller gift-button font than every other language.
			if (Common.GetCurrentLanguage () == "fr") {
				buyGiftBtn.titleFontSize = 50;
			} else {
				buyGiftBtn.titleFontSize = 70;
			}
		}

		private void ReloadDays(object param = null)
		{
			int remainTime = this._vipData.RemainTime;
			if (remainTime > 0) {
				// Whole days are rounded down and then one is added, so 1 second shows 1 day,
				// 90000 seconds shows 2, and exactly 86400 seconds also shows 2.
				int days = remainTime / 86400 + 1;
				this.remainDaysLabel.text = string.Format(Common.LocalizedStringForKey("OWN: {0} DAYS", true),days);
			} else {
				this.remainDaysLabel.text = string.Format(Common.LocalizedStringForKey("OWN: {0} DAYS", true),0);
			}
		}

		private void BuyBtnEvent()
		{
			// The product is looked up from the loaded VIP config, so this needs a Reload with a
			// known id to have set _vipData first.
			ShopProductConfig productData = DataHandler<ShopDataHandler>.Instance.GetConfigData(this._vipData.ConfigData.ProductId);
			SingletonData<IAPManager>.Instance.PurchaseProduct(productData.ProductIdentifier);
		}

		private void BuyGiftBtnEvent()
		{
			int giftId = 0;
			// Each known card id maps to a fixed gift id passed to the gift window; any other id
			// opens nothing.
			if (_vipId == (int)VipIdType.VipId1) {
				giftId = 2;
			} else if (_vipId == (int)VipIdType.VipId3) {
				giftId = 4;
			} else {
				return;
			}
			VipGiftWindow window = new VipGiftWindow (giftId);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		public static MonthlyCardCellNode CreateInstance()
		{
			return (MonthlyCardCellNode)UIPackage.CreateObject("BoostUI", "MonthlyCardCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Fields are bound by controller and child index in the package layout; children 0 and
			// 1 are not bound.
			this.type = this.GetControllerAt(0);
			this.platform = this.GetControllerAt(1);
			this.buyVipBtn = (GButton)this.GetChildAt(2);
			this.buyGiftBtn = (GButton)this.GetChildAt(3);
			this.vipLabel = (GTextField)this.GetChildAt(4);
			this.vipPointLabel = (GTextField)this.GetChildAt(5);
			this.vipGroup = (GGroup)this.GetChildAt(6);
			this.titleLabel1 = (GTextField)this.GetChildAt(7);
			this.titleLabel2 = (GTextField)this.GetChildAt(8);
			this.titleLabel3 = (GTextField)this.GetChildAt(9);
			this.titleGroup = (GGroup)this.GetChildAt(10);
			this.resourceIcon = (GLoader)this.GetChildAt(11);
			this.dollarLabel1 = (GTextField)this.GetChildAt(12);
			this.dollarLabel2 = (GTextField)this.GetChildAt(13);
			this.dollarLabel3 = (GTextField)this.GetChildAt(14);
			this.dollarCountGroup = (GGroup)this.GetChildAt(15);
			this.titleAllGroup = (GGroup)this.GetChildAt(16);
			this.cardNameLabel = (GTextField)this.GetChildAt(17);
			this.descNode = (VipCardDescNode)this.GetChildAt(18);
			this.remainDaysLabel = (GTextField)this.GetChildAt(19);
		}
	}
}
