/*
 * Shows one purchasable gift pack. Reload fills the controllers, labels and reward list from a
 * GiftPackData, and starts FairyGUI timers that call back into Reload: RefreshTimeLabel runs every
 * second and RefreshUI runs once when the refresh countdown ends. The buy button asks the server
 * whether the pack can still be bought and locks the window. The "CheckCanBuyPackResult"
 * notification then starts the store purchase for this pack, and "BuyProductResult" reloads the
 * cell and unlocks the window. Dispose removes both timers and both notification registrations.
 */
namespace BoostUI{
	using FairyGUI;
	using FairyGUI.Utils;
	using GameLib.NotificationCenter;
	using GameLib.View;
	using GameHTTP;
	using UnityEngine;
	using UnityEngine.Purchasing;
	using System;
	using System.Collections.Generic;

	public class RefreshablePackCellNode : GComponent
	{
		public BoostWindow window;
        private GiftPackData _data;
        private List<ObjectKeyCount> _rewardList;

        private DateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Page indices of the refreshType controller.
        /// </summary>
        private const int timeRefresh = 0;
        private const int levelRefresh = 1;
        private const int starterPack = 2;
        private const int speedUpProps = 3;

        /// <summary>
        /// Page indices of the packType controller.
        /// </summary>
        private const int upgradePack = 0;
        private const int equipmentPack = 1;

        /// <summary>
        /// Page indices of the status controller.
        /// </summary>
        private const int buyable = 0;
        private const int sellout = 1;
        private const int expired = 2;


        /// <summary>
        /// Page indices of the timeDescStatus controller.
        /// </summary>
        private const int refresh=0;
        private const int effect=1;
		public Controller refreshType;
		public Controller packType;
		public Controller status;
		public Controller timeDescStatus;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GTextField timeRefreshLabel;
		public GTextField levelRefreshLabel;
		public GList rewardList;
		public GList equipPackList;
		public GTextField limitLabel;
		public GGroup limitGroup;
		public BuyPackBtn buyBtn;
		public const string URL = "ui://i66vpns0n4uq3v";

		public RefreshablePackCellNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// Awake wires handlers on the child fields, so it must run after the base construction
			// has bound them.
			Awake();
		}

		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			rewardList.itemRenderer = ListItemRenderer;
			equipPackList.itemRenderer = EquipTabItemRenderer;
			buyBtn.onClick.Add(BuyProductEvent);
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

			// Every cell receives this notification, so it is filtered by giftPackId and only the
			// cell whose pack was checked reacts. _data must already be set by Reload. For the
			// matching cell, the window is made touchable again whether or not the server allowed
			// the purchase.
			NotificationCenter.Default.Register("CheckCanBuyPackResult", this, (msg) => {
				var webSocketRequest = msg.Source as WebSocketRequest;
				var giftPackId = webSocketRequest.Params.intValue("giftPackId");
				if (giftPackId != _data.Id)
					return;
				var response = msg.UserInfo as WebSocketMessage;
				if (response.ErrorCode == ServerErrorCode.Success)
				{
					var dic = response.Data.toDictionary(null);
					var canBuy = dic.boolValue("canBuy");
					if (canBuy)
					{
						SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(_data.Config.ProductData.ProductIdentifier);
					}
				}
				window.touchable = true;
			});

			// Matches on the store ProductId. It reloads from the same _data instance, so the cell
			// shows whatever BuyCount that object holds at that moment.
			NotificationCenter.Default.Register("BuyProductResult", this, msg => {
				var config = msg.UserInfo as ShopProductConfig;
				if (config == null || config.ProductId != _data.Config.ProductData.ProductId)
					return;
				Reload(_data);
				window.touchable = true;
			});
		}

		private void OnDestroy()
		{
			FairyGUI.Timers.inst.Remove(RefreshTimeLabel);
			FairyGUI.Timers.inst.Remove(RefreshUI);
			NotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this, null);
			NotificationCenter.Default.RemoveRegister("BuyProductResult", this, null);
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}
		
		public void Reload(GiftPackData data)
		{	
			// Drops the per-second label timer first, so that repeated Reload calls do not stack
			// timers.
			FairyGUI.Timers.inst.Remove(RefreshTimeLabel);
			_data = data;
			//限时礼包刷新倒计时
			if( data.Config.EffectTime>0 && data.RemainTime >= 0 && data.BuyCount<data.Config.BuyLimit){
				timeDescStatus.selectedIndex = effect;
			}
			else if(data.Config.RefreshTime > 0)
			{
				timeDescStatus.selectedIndex = refresh;
				FairyGUI.Timers.inst.Add(_data.RemainRefreshTime, 1, RefreshUI);
			}
			// The pack's Type string picks the refreshType page. Level packs show their unlock
			// level, and starter packs show no countdown. Every other type starts a label update
			// that repeats every second indefinitely (repeat count 0).
			if (_data.Config.Type == "levelGrowth"||_data.Config.Type == "levelGold")
			{
				refreshType.selectedIndex = levelRefresh;
				levelRefreshLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), _data.Config.UnlockLevel);
			}
			else if (_data.Config.Type == "starterPack")
			{
				refreshType.selectedIndex = starterPack;
			}
			else if(_data.Config.Type == "speedUpPropsPack")
			{
				refreshType.selectedIndex = speedUpProps;
				RefreshTimeLabel();
				FairyGUI.Timers.inst.Add(1f, 0, RefreshTimeLabel);
			}
			else
			{
				refreshType.selectedIndex = timeRefresh;
				RefreshTimeLabel();
				FairyGUI.Timers.inst.Add(1f, 0, RefreshTimeLabel);
			}
			BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "ReloadPackUI: giftPackId: {0} productId: {1}, product.LevelRewardId: {2}", _data.Id, _data.Config.ProductData.ProductId, _data.Config.ProductData.LevelRewardId);
			var giftPackConfig = DataHandler<GiftPackDataHandler>.Instance.GetCacheConfig(_data.Id);
			var product = giftPackConfig.ProductData;
			var unitScore = DataHandler<VipDataHandler>.Instance.GetVipScoreData().ConfigData.UnitScore;
			// The price is rounded up before scaling. For example, a price of 4.99 becomes 5, and
			// with a UnitScore of 100 that gives 500 points.
			var vipPoint = Mathf.CeilToInt(product.Price) * unitScore;
			vipPointLabel.text = string.Format(Common.LocalizedStringForKey("+{0}"), vipPoint.toMPString());
			// Both lists are emptied, then only the list matching packType gets items, so every
			// reload re-renders its rows from the new _rewardList.
			rewardList.numItems = 0;
			equipPackList.numItems = 0;
			_rewardList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(product.LevelRewardId);
			if(_data.Config.Type=="cowboyEquipment")
            {
				packType.selectedIndex=equipmentPack;
				equipPackList.numItems = _rewardList.Count;
			}
            else
            {
				packType.selectedIndex=upgradePack;
				rewardList.numItems = _rewardList.Count;
				// Only 2 or 3 rewards change the gap. Other counts leave the gap as it was last
				// set.
				if(_rewardList.Count == 2)
                {
					rewardList.columnGap=160;
				}
				if(_rewardList.Count == 3)
                {
					rewardList.columnGap=60;
				}
			}
			// Sold out is checked first, so a sold-out pack never shows as expired. A buyable pack
			// shows the store's localized price when the IAP manager has the product, else "$ "
			// plus the configured price.
			if (_data.BuyCount >= _data.Config.BuyLimit)
			{
				status.selectedIndex = sellout;
			}
			else if(_data.Config.EffectTime>0 && _data.RemainTime<0)
			{
				status.selectedIndex = expired;
			}
			else
			{
				status.selectedIndex = buyable;
				var p = SingletonData<GamePurchasing.IAPManager>.Instance.GetProduct(product.ProductIdentifier);
				buyBtn.title = p.isNull() ? string.Format(Common.LocalizedStringForKey("$ {0}"), product.Price) : p.metadata.localizedPriceString;
			}
			// The counter shows remaining over limit. For example, a limit of 3 with 1 bought
			// reads 2/3. It is only visible when the limit is above 1.
			limitGroup.visible = _data.Config.BuyLimit > 1;
			limitLabel.text = string.Format(Common.LocalizedStringForKey("limit: {0}/{1}"), _data.Config.BuyLimit - _data.BuyCount, _data.Config.BuyLimit);
        }

        /// <summary>
        /// Both renderers index the shared _rewardList that Reload set just before changing
        /// numItems.
        /// </summary>
        private void ListItemRenderer(int index, GObject obj)
		{
			CommonUI.ObjectIconNode5 node = obj as CommonUI.ObjectIconNode5;
			node.reload(_rewardList[index]);
		}
		private void EquipTabItemRenderer(int index, GObject obj)
		{
			CommonUI.ObjectIconNode6 node = obj as CommonUI.ObjectIconNode6;
			node.reload(_rewardList[index]);
		}

		/// <summary>
		/// The check call returns an error code at once. On success, the window stays untouchable
		/// until the CheckCanBuyPackResult handler re-enables it.
		/// </summary>
		private void BuyProductEvent()
		{
			var errorCode = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(_data.Id);
			if (errorCode != ServerErrorCode.Success)
			{
				PopupManager.ProcessErrorCode(errorCode);
			}
			else
				window.touchable = false;	
		}

		/// <summary>
		/// While the limited-time window is open, the label shows RemainTime. Once it has run out
		/// while the cell is still on the effect page, the cell switches to the refresh page and
		/// reloads once so its status is worked out again. After that it shows RemainRefreshTime.
		/// </summary>
		private void RefreshTimeLabel(object param = null)
		{
			if(_data.Config.EffectTime > 0 && _data.RemainTime >= 0 )
			{
				timeRefreshLabel.text = _dateTimeFormatter.GetFormatString(_data.RemainTime);
			}
			else
			{
				if (timeDescStatus.selectedIndex == effect)
				{
					timeDescStatus.selectedIndex = refresh;
					Reload(_data);
				}
				timeRefreshLabel.text = _dateTimeFormatter.GetFormatString(_data.RemainRefreshTime);
			}
		}

		private void RefreshUI(object param = null)
		{
			Reload(_data);
		}

		/// <summary>
		/// Sends an "iap" request on the "Test" channel with the product id. Its handler applies
		/// the returned changed objects, posts "Success", and then posts BuyProductResult with the
		/// shop config so that matching cells reload.
		/// </summary>
		public void TestClaimReward(int productId)
        {
			var channel = "Test";
			var protocol = "iap";
			var request = WebSocketRequest.CreateRequest(channel, protocol, TestIapHandler);
			request.SetParams("productId", productId);
			request.RequestStart();
		}
		void TestIapHandler(HTTPRequest request, HTTPMessage response)
        {
			if (response.ErrorCode == ServerErrorCode.Success)
			{
				var data = response.Data.toDictionary(null);
				var changeObj = data.dictionaryValue("changeObject");
				ConfigHandler<ModuleManager>.Instance.SetObjects(changeObj);
				SingletonData<PopupManager>.Instance.PostNotification("Success");

				//设定变化奖励数据
				ConfigHandler<ModuleManager>.Instance.SetObjects(changeObj);

				//抛出购买物品购买通知
				var productId = request.Params.intValue("productId");
				var result = DataHandler<ShopDataHandler>.Instance.GetConfigData(productId);
				NotificationCenter.Default.Post("BuyProductResult", response, result);
			}
		}

		public static RefreshablePackCellNode CreateInstance()
		{
			return (RefreshablePackCellNode)UIPackage.CreateObject("BoostUI", nameof(RefreshablePackCellNode));
		}

		/// <summary>
		/// Binds children by position in the package layout. The indices must match the built
		/// resource, and the positions that are skipped are children this class does not use.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			refreshType = GetControllerAt(0);
			packType = GetControllerAt(1);
			status = GetControllerAt(2);
			timeDescStatus = GetControllerAt(3);
			vipLabel = (GTextField)GetChildAt(1);
			vipPointLabel = (GTextField)GetChildAt(2);
			timeRefreshLabel = (GTextField)GetChildAt(6);
			levelRefreshLabel = (GTextField)GetChildAt(7);
			rewardList = (GList)GetChildAt(9);
			equipPackList = (GList)GetChildAt(10);
			limitLabel = (GTextField)GetChildAt(12);
			limitGroup = (GGroup)GetChildAt(13);
			buyBtn = (BuyPackBtn)GetChildAt(15);
		}
    }
}
